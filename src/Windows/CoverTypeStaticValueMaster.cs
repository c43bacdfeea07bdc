/*
 * Reads, saves and deletes cover type static values through stored procedures. The object's four
 * fields are both the input for save and delete and the shape of one row. Each method picks its
 * database the same way: the supplied transaction manager's database when one is given, otherwise
 * a new one from the configured connection name. With a manager, the transaction must already be
 * open and the command runs inside its transaction object, so several calls can share one unit of
 * work. Populate returns a table, while save and delete return the procedure's integer output,
 * which falls back to 0.
 */
#region Using Directives

using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using HoleInOneCommon.Utils;

#endregion

namespace HoleInOneCommon.DataObjects.Windows
{
    /// <summary>
    /// Callers set the properties before calling save or delete; populate ignores them and depends
    /// only on its arguments.
    /// </summary>
    public class CoverTypeStaticValueMaster
    {
        #region Members

        /// <summary>
        /// Zero or negative means the value has no stored id: save then leaves the id parameter off
        /// the command, while delete still sends it unchanged.
        /// </summary>
        private int mCoverTypeStaticValueId;
        private int mCoverTypeStaticCategoryId;
        private string mCoverTypeName;
        private bool mCoverTypeIsActive;
        #endregion

        #region Property Accessors

        /// <summary>
        /// Type:Int
        /// </summary>
        public int CoverTypeStaticValueId
        {
            get { return mCoverTypeStaticValueId; }
            set { mCoverTypeStaticValueId = value;}
        }
        /// <summary>
        /// Type:Int
        /// </summary>
        public int CoverTypeStaticCategoryId
        {
            get { return mCoverTypeStaticCategoryId; }
            set { mCoverTypeStaticCategoryId = value; }
        }
        /// <summary>
        /// Type:string
        /// </summary>
        public string CoverTypeName
        {
            get { return mCoverTypeName; }
            set { mCoverTypeName = value; }
        }
        /// <summary>
        /// Type:bool
        /// </summary>
        public bool CoverTypeIsActive
        {
            get { return mCoverTypeIsActive; }
            set { mCoverTypeIsActive = value; }
        }
         #endregion

        #region Public Methodss
        public DataTable PopulateStaticValuesForCoverType(TransactionManager transactionManager, bool IsFromGrid, int levelId)
        {
            try
            {
                DataTable dataTable;
                // A non-null manager supplies the database so the command can join its
                // transaction; null means a standalone database built from the program's
                // connection constant.
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                var dbCommand = database.GetStoredProcCommand("spPopulateStaticValuesForCoverType");
                database.AddInParameter(dbCommand, "@PopulateOnGrid", DbType.Boolean, IsFromGrid);
                // Sent as Int16, so levelId has to fit in -32768 to 32767 for the parameter
                // conversion to succeed.
                database.AddInParameter(dbCommand, "@levelId", DbType.Int16, levelId);
                if (transactionManager != null)
                {
                    // The open check runs after the command is built but before any execution, so
                    // a closed transaction never reaches the database.
                    if (!transactionManager.IsOpen)
                        throw new DataException("Transaction must be open before executing a query.");
                    dataTable = database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
                }
                else
                {
                    dataTable = database.ExecuteDataSet(dbCommand).Tables[0];
                }
                return dataTable;
            }
            catch (Exception e)
            {
                // Rethrows the caught exception object as is, without the extra message the save
                // method adds.
                throw e;
            }
        }

        public int SaveStaticValuesForCoverType(TransactionManager transactionManager)
        {
            int returnResult = 0;
            try
            {
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                var dbCommand = database.GetStoredProcCommand("spSaveStaticValuesForCoverType");

                // Example: an id of 12 is sent as @CoverTypeStaticValueId, while 0 or -1 leaves
                // that parameter out entirely.
                if (mCoverTypeStaticValueId > 0)
                {
                    database.AddInParameter(dbCommand, "@CoverTypeStaticValueId", DbType.Int32, mCoverTypeStaticValueId);
                }
                database.AddInParameter(dbCommand, "@CoverTypeStaticCategoryId", DbType.Int32, mCoverTypeStaticCategoryId);
                database.AddInParameter(dbCommand, "@CoverTypeName", DbType.String, mCoverTypeName);
                database.AddInParameter(dbCommand, "@CoverTypeIsActive", DbType.Boolean, mCoverTypeIsActive);

                // The output parameter is registered before execution, and its value is read back
                // from the command's parameter collection afterwards.
                database.AddOutParameter(dbCommand, "@ReturnValue", DbType.Int32, 0);
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                        throw new DataException("Transaction must be open before executing a query.");
                    database.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);
                    // The cast to int expects a boxed 32-bit integer; any other non-null type
                    // throws and is wrapped by the catch below.
                    if (dbCommand.Parameters["@ReturnValue"].Value != null && dbCommand.Parameters["@ReturnValue"].Value != DBNull.Value)
                        returnResult = (int)dbCommand.Parameters["@ReturnValue"].Value;
                }
                else
                {
                    database.ExecuteNonQuery(dbCommand);
                    if (dbCommand.Parameters["@ReturnValue"].Value != null && dbCommand.Parameters["@ReturnValue"].Value != DBNull.Value)
                        returnResult = (int)dbCommand.Parameters["@ReturnValue"].Value;
                }
                return returnResult;


            }
            catch (Exception e)
            {
                // Every failure here, including the closed-transaction DataException, is rewrapped
                // with this message, and the original is kept as the inner exception.
                var err = string.Format("Failed to Insert Cover Type Details in the database.\nReason: {0}", e.Message);
                throw new Exception(err, e);
            }
        }

        /// <summary>
        /// Sends the current id in every case, so an object still holding id 0 passes 0 to the
        /// delete procedure; the result follows the same null-to-0 rule as save.
        /// </summary>
        public int DeleteStaticValuesForCoverType(TransactionManager transactionManager)
        {
            int returnResult = 0;
            try
            {
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                var dbCommand = database.GetStoredProcCommand("spDeleteStaticValuesForCoverType");
                database.AddInParameter(dbCommand, "@CoverTypeStaticValueId", DbType.Int32,mCoverTypeStaticValueId);

                database.AddOutParameter(dbCommand, "@ReturnValue", DbType.Int32, 0);
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                        throw new DataException("Transaction must be open before executing a query.");
                    database.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);
                    if (dbCommand.Parameters["@ReturnValue"].Value != null && dbCommand.Parameters["@ReturnValue"].Value != DBNull.Value)
                        returnResult = (int)dbCommand.Parameters["@ReturnValue"].Value;
                }
                else
                {
                    database.ExecuteNonQuery(dbCommand);
                    if (dbCommand.Parameters["@ReturnValue"].Value != null && dbCommand.Parameters["@ReturnValue"].Value != DBNull.Value)
                        returnResult = (int)dbCommand.Parameters["@ReturnValue"].Value;
                }
                return returnResult;


            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion
    }
}
