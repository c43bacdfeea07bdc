/*
 * Loads, saves and deletes equipment type static values through stored procedures, mapping the
 * object's fields onto parameters whose names use an EquipmentTypeDesc prefix. Every method
 * resolves its database from the given transaction manager if there is one, or creates one from
 * the program's connection constant. A supplied manager must have an open transaction, and the
 * command then runs inside that transaction, letting callers group these calls with other work.
 * Populate hands back the first result table; save and delete hand back the integer @ReturnValue
 * output, or 0 when it is absent.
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
    /// Holds one equipment type value; save and delete read the fields, while populate uses only
    /// its arguments.
    /// </summary>
    public class EquipmentType
    {
        #region Members

        private int mEquipmentTypeStaticValueId;
        private int mEquipmentTypeStaticCategoryId;
        private string mEquipmentTypeName;
        private bool mEquipmentTypeIsActive;
        #endregion

        #region Property Accessors

        /// <summary>
        /// Type:Int
        /// </summary>
        public int EquipmentTypeStaticValueId
        {
            get { return mEquipmentTypeStaticValueId; }
            set { mEquipmentTypeStaticValueId = value;}
        }
        /// <summary>
        /// Type:Int
        /// </summary>
        public int EquipmentTypeStaticCategoryId
        {
            get { return mEquipmentTypeStaticCategoryId; }
            set { mEquipmentTypeStaticCategoryId = value; }
        }
        /// <summary>
        /// Type:string
        /// </summary>
        public string EquipmentTypeName
        {
            get { return mEquipmentTypeName; }
            set { mEquipmentTypeName = value; }
        }
        /// <summary>
        /// Type:bool
        /// </summary>
        public bool EquipmentTypeIsActive
        {
            get { return mEquipmentTypeIsActive; }
            set { mEquipmentTypeIsActive = value; }
        }
         #endregion

        #region Public Methodss
        /// <summary>
        /// Takes only the grid flag as input and returns Tables[0] of the data set the procedure
        /// produces.
        /// </summary>
        public DataTable PopulateStaticValuesForEquipmentType(TransactionManager transactionManager,bool IsFromGrid)
        {
            try
            {
                DataTable dataTable;
                // The same database choice is repeated in each method, so every command either
                // joins the caller's transaction or runs alone.
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                var dbCommand = database.GetStoredProcCommand("spPopulateStaticValuesForEquipmentType");
                database.AddInParameter(dbCommand, "@PopulateOnGrid", DbType.Boolean, IsFromGrid);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                        throw new DataException("Transaction must be open before executing a query.");
                    // Runs inside the manager's transaction object, so the read shares that
                    // transaction's connection and uncommitted changes.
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
                // The original exception is rethrown without being wrapped.
                throw e;
            }
        }

        public int SaveStaticValuesForEquipmentType(TransactionManager transactionManager)
        {
            int returnResult = 0;
            try
            {
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                var dbCommand = database.GetStoredProcCommand("spSaveStaticValuesForEquipmentType");

                // Example: id 9 sends @EquipmentTypeDescStaticValueId = 9 along with the other
                // inputs; id 0 sends only category, name and active flag.
                if (mEquipmentTypeStaticValueId > 0)
                {
                    database.AddInParameter(dbCommand, "@EquipmentTypeDescStaticValueId", DbType.Int32, mEquipmentTypeStaticValueId);
                }
                database.AddInParameter(dbCommand, "@EquipmentTypeDescStaticCategoryId", DbType.Int32, mEquipmentTypeStaticCategoryId);
                database.AddInParameter(dbCommand, "@EquipmentTypeDescName", DbType.String, mEquipmentTypeName);
                database.AddInParameter(dbCommand, "@EquipmentTypeDescIsActive", DbType.Boolean, mEquipmentTypeIsActive);

                // Registered before execution so the procedure can fill it; read back only after
                // ExecuteNonQuery returns.
                database.AddOutParameter(dbCommand, "@ReturnValue", DbType.Int32, 0);
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                        throw new DataException("Transaction must be open before executing a query.");
                    database.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);
                    // Casts straight to int, so the output has to come back as a boxed Int32 when
                    // it is not null or DBNull.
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
                // Any failure, including the closed-transaction check, is wrapped with this
                // message and the original attached as inner exception.
                var err = string.Format("Failed to Insert Equipment Type Details in the database.\nReason: {0}", e.Message);
                throw new Exception(err, e);
            }
        }

        /// <summary>
        /// Deletes by the current id only and returns the procedure's output, defaulting to 0.
        /// </summary>
        public int DeleteStaticValuesEquipmentType(TransactionManager transactionManager)
        {
            int returnResult = 0;
            try
            {
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                var dbCommand = database.GetStoredProcCommand("spDeleteStaticValuesForEquipmentType");
                // Sent in every case, so an object with id 0 still passes 0 to the delete
                // procedure.
                database.AddInParameter(dbCommand, "@EquipmentTypeDescStaticValueId", DbType.Int32,mEquipmentTypeStaticValueId);

                database.AddOutParameter(dbCommand, "@ReturnValue", DbType.Int32, 0);
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                        throw new DataException("Transaction must be open before executing a query.");
                    database.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);
                    // Leaves the result at 0 when the output is null or DBNull, matching the save
                    // method's rule.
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
