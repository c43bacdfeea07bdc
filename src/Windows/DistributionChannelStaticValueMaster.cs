/*
 * Lists, saves and deletes distribution channel static values by calling three stored procedures,
 * one per operation. Each operation builds its command from either the passed transaction
 * manager's database or a fresh one from the program's connection constant. When a manager is
 * given, its transaction has to be open, and the command executes within it; otherwise the command
 * runs on its own. The id, category, name and active flag held in the fields are what save sends
 * and what delete identifies by. Save and delete report the procedure's @ReturnValue output, or 0
 * if none comes back.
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
    /// One instance stands for one distribution channel value; populate works independently of the
    /// instance's fields.
    /// </summary>
    public class DistributionChannelStaticValueMaster
    {
        #region Members

        /// <summary>
        /// Positive values identify an existing row for save; values of 0 or below make save omit
        /// the id parameter.
        /// </summary>
        private int mDistributionChannelStaticValueId;
        private int mDistributionChannelStaticCategoryId;
        /// <summary>
        /// Sent as a DbType.String parameter without trimming or length checks here.
        /// </summary>
        private string mDistributionChannelName;
        private bool mDistributionChannelIsActive;
        #endregion

        #region Property Accessors

        /// <summary>
        /// Type:Int
        /// </summary>
        public int DistributionChannelStaticValueId
        {
            get { return mDistributionChannelStaticValueId; }
            set { mDistributionChannelStaticValueId = value;}
        }
        /// <summary>
        /// Type:Int
        /// </summary>
        public int DistributionChannelStaticCategoryId
        {
            get { return mDistributionChannelStaticCategoryId; }
            set { mDistributionChannelStaticCategoryId = value; }
        }
        /// <summary>
        /// Type:string
        /// </summary>
        public string DistributionChannelName
        {
            get { return mDistributionChannelName; }
            set { mDistributionChannelName = value; }
        }
        /// <summary>
        /// Type:bool
        /// </summary>
        public bool DistributionChannelIsActive
        {
            get { return mDistributionChannelIsActive; }
            set { mDistributionChannelIsActive = value; }
        }
         #endregion

        #region Public Methodss
        public DataTable PopulateStaticValuesForDistributionChannel(TransactionManager transactionManager,bool IsFromGrid)
        {
            try
            {
                DataTable dataTable;
                // Choosing the manager's database lets this read see uncommitted changes made
                // earlier in the same transaction.
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                var dbCommand = database.GetStoredProcCommand("spPopulateStaticValuesForDistributionChannel");
                database.AddInParameter(dbCommand, "@PopulateOnGrid", DbType.Boolean, IsFromGrid);

                if (transactionManager != null)
                {
                    // Throws before execution when the manager exists but its transaction is
                    // closed; the catch below rethrows it unchanged.
                    if (!transactionManager.IsOpen)
                        throw new DataException("Transaction must be open before executing a query.");
                    dataTable = database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
                }
                else
                {
                    // Without a manager the command runs outside any transaction on the newly
                    // created database.
                    dataTable = database.ExecuteDataSet(dbCommand).Tables[0];
                }
                return dataTable;
            }
            catch (Exception e)
            {
                // Rethrows the same exception object, so callers see the original type rather than
                // a wrapped one.
                throw e;
            }
        }

        /// <summary>
        /// Sends category, name and active flag every time, plus the id only when it is positive,
        /// then returns the procedure's output value.
        /// </summary>
        public int SaveStaticValuesForDistributionChannel(TransactionManager transactionManager)
        {
            int returnResult = 0;
            try
            {
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                var dbCommand = database.GetStoredProcCommand("spSaveStaticValuesForDistributionChannel");

                // Example: id 5 adds @DistributionChannelStaticValueId = 5; id 0 sends only the
                // other three inputs.
                if (mDistributionChannelStaticValueId > 0)
                {
                    database.AddInParameter(dbCommand, "@DistributionChannelStaticValueId", DbType.Int32, mDistributionChannelStaticValueId);
                }
                database.AddInParameter(dbCommand, "@DistributionChannelStaticCategoryId", DbType.Int32, mDistributionChannelStaticCategoryId);
                database.AddInParameter(dbCommand, "@DistributionChannelName", DbType.String, mDistributionChannelName);
                database.AddInParameter(dbCommand, "@DistributionChannelIsActive", DbType.Boolean, mDistributionChannelIsActive);

                // Declared with size 0 as an Int32 output; its value is available only after
                // ExecuteNonQuery completes.
                database.AddOutParameter(dbCommand, "@ReturnValue", DbType.Int32, 0);
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                        throw new DataException("Transaction must be open before executing a query.");
                    database.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);
                    // Both null and DBNull leave the result at its starting 0, so 0 is also the
                    // value seen when the procedure returns nothing.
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
                // Wraps any failure, closed transaction included, in a plain Exception whose
                // message carries the inner exception's text.
                var err = string.Format("Failed to Insert DistributionChannel Details in the database.\nReason: {0}", e.Message);
                throw new Exception(err, e);
            }
        }

        /// <summary>
        /// Deletes by the current id alone; category, name and active flag are not sent.
        /// </summary>
        public int DeleteStaticValuesForDistributionChannel(TransactionManager transactionManager)
        {
            int returnResult = 0;
            try
            {
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                var dbCommand = database.GetStoredProcCommand("spDeleteStaticValuesForDistributionChannel");
                // Added unconditionally, unlike save, so 0 or a negative id still reaches the
                // procedure.
                database.AddInParameter(dbCommand, "@DistributionChannelStaticValueId", DbType.Int32,mDistributionChannelStaticValueId);

                database.AddOutParameter(dbCommand, "@ReturnValue", DbType.Int32, 0);
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                        throw new DataException("Transaction must be open before executing a query.");
                    database.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);
                    // Reads the output the same way as save: a non-null, non-DBNull value is cast
                    // to int, anything else leaves 0.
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
