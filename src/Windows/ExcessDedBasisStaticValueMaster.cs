/*
 * Holds one Excess/Deductible Basis static value (id, category id, name and active flag) and moves
 * it to and from the database through three stored procedures. Each method takes its Database from
 * a supplied TransactionManager, or builds one from the configured connection name when none is
 * given. With a manager, the transaction must already be open, and the command runs inside it. The
 * populate method returns the first table of the result set. Save and delete send this instance's
 * properties, then read an integer output parameter, so callers set the properties before calling
 * them.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.SqlServer.Server;
using HoleInOneCommon.Utils;


namespace HoleInOneCommon.DataObjects.Windows
{
    public class ExcessDedBasisStaticValueMaster
    {
        #region Members

        /// <summary>
        /// Row identifier; the save method sends it only when it is greater than zero, while the
        /// delete method always sends it.
        /// </summary>
        private int m_ExcessDedBasisStaticValueId;
        private int m_ExcessDedBasisStaticCategoryId;
        private string m_ExcessDedBasisName;
        private bool m_ExcessDedBasisIsActive;

        #endregion Members

        #region Properties

        public int ExcessDedBasisStaticValueId
        {
            get { return m_ExcessDedBasisStaticValueId; }
            set { m_ExcessDedBasisStaticValueId = value; }
        }

        public int ExcessDedBasisStaticCategoryId
        {
            get { return m_ExcessDedBasisStaticCategoryId; }

            set { m_ExcessDedBasisStaticCategoryId = value; }
        }

        public string ExcessDedBasisName
        {
            get { return m_ExcessDedBasisName; }

            set { m_ExcessDedBasisName = value; }
        }

        public bool ExcessDedBasisIsActive
        {
            get { return m_ExcessDedBasisIsActive; }

            set { m_ExcessDedBasisIsActive = value; }
        }

        #endregion Properties


        #region Methods

        #region Static Methods For Excess/Deductible Basis

        #region PopulateStaticValuesForExcessDedBasis
        /// <summary>
        /// Populate a data table with the Excess/Deductible Basis static values.
        /// </summary>
        /// <param name="transactionManager"></param>
        /// <param name="IsFromGrid"></param>
        /// <returns>DataTable</returns>
        public DataTable PopulateStaticValuesForExcessDedBasis(TransactionManager transactionManager, bool IsFromGrid)
        {
            try
            {
                DataTable result = null;
                // Reusing the manager's Database keeps the command on the same connection as the
                // open transaction; without a manager, a separate Database is created from the
                // connection name constant.
                Database database = (transactionManager != null) ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand cmd = database.GetStoredProcCommand("spPopulateStaticValuesForExcessDedBasis");
                // The flag goes to the procedure as @PopulateOnGrid, so one procedure serves both
                // the grid and the non-grid caller.
                database.AddInParameter(cmd, "@PopulateOnGrid", DbType.Boolean, IsFromGrid);
                if (transactionManager != null)
                {
                    // The check runs after the command is built but before it executes, so a
                    // closed manager raises a DataException and nothing reaches the database.
                    if (!transactionManager.IsOpen)
                        throw (new System.Data.DataException("Transaction must be open before executing a query."));

                    // Only the first table of the returned DataSet is kept; any further tables the
                    // procedure returns are dropped.
                    result = database.ExecuteDataSet(cmd, transactionManager.TransactionObject).Tables[0];

                }
                else
                {
                    result = database.ExecuteDataSet(cmd).Tables[0];
                }


                return result;
            }
            catch (Exception mainExp)
            {
                throw mainExp;
            }

        }

        #endregion PopulateStaticValuesForExcessDedBasis

        #region SaveStaticValuesForExcessDedBasis

        /// <summary>
        /// Saves an Excess/Deductible Basis static value into the database using the values 
        /// of this instance.
        /// </summary>
        public int SaveStaticValuesForExcessDedBasis(TransactionManager transactionManager)
        {
            // Stays 0 unless the output parameter comes back holding a value, so a 0 result can
            // mean the procedure set nothing.
            int result = 0;
            try
            {
                Database database = (transactionManager != null) ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand command = database.GetStoredProcCommand("spSaveStaticValuesForExcessDedBasis");

                // A new object with id 0 leaves @ExcessDedBasisStaticValueId off the command
                // entirely; for example, id 5 sends 5, while id 0 or -1 sends no id parameter.
                if (ExcessDedBasisStaticValueId > 0)
                {
                    database.AddInParameter(command, "@ExcessDedBasisStaticValueId", DbType.Int32, ExcessDedBasisStaticValueId);
                }

                database.AddInParameter(command, "@ExcessDedBasisStaticCategoryId", DbType.Int32, ExcessDedBasisStaticCategoryId);
                database.AddInParameter(command, "@ExcessDedBasisName", DbType.String, ExcessDedBasisName);
                database.AddInParameter(command, "@ExcessDedBasisIsActive", DbType.Boolean, ExcessDedBasisIsActive);

                // Declared before execution so the procedure can write its result into it; the
                // value is read back only after ExecuteNonQuery returns.
                database.AddOutParameter(command, "@ReturnValue", DbType.Int32, 0);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                        throw (new System.Data.DataException("Transaction must be open before executing a query."));

                    database.ExecuteNonQuery(command, transactionManager.TransactionObject);

                    // Both null and DBNull are tested first because the unboxing cast to int would
                    // throw on either of them.
                    if (command.Parameters["@ReturnValue"].Value != null && command.Parameters["@ReturnValue"].Value != System.DBNull.Value)
                        result = (int)command.Parameters["@ReturnValue"].Value;
                }
                else
                {
                    // Without a transaction, the command runs on its own, so the save is not
                    // grouped with any other work.
                    database.ExecuteNonQuery(command);

                    if (command.Parameters["@ReturnValue"].Value != null && command.Parameters["@ReturnValue"].Value != System.DBNull.Value)
                        result = (int)command.Parameters["@ReturnValue"].Value;
                }

                return result;
            }
            catch (Exception mainExp)
            {
                // Every failure, including the closed-transaction DataException, is wrapped with
                // the original kept as the inner exception and its message embedded in the new
                // text.
                string exceptionMessage = string.Format("Failed to Insert Excess/Deductible Basis in the database.\nReason: {0}", mainExp.Message);
                throw (new Exception(exceptionMessage, mainExp));
            }
        }

        #endregion SaveStaticValuesForExcessDedBasis

        #region DeleteStaticValuesForExcessDedBasis

        /// <summary>
        /// Delete Excess Basis Static Value from the Database.
        /// </summary>
        public int DeleteStaticValuesForExcessDedBasis(TransactionManager transactionManager)
        {
            int result = 0;
            try
            {
                Database database = (transactionManager != null) ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand command = database.GetStoredProcCommand("spDeleteStaticValuesForExcessDedBasis");

                // Only the id is sent, so the category, name and active flag have no effect on
                // which row the procedure deletes.
                database.AddInParameter(command, "@ExcessDedBasisStaticValueId", DbType.Int32, this.ExcessDedBasisStaticValueId);

                // Same output parameter as in the save method, read back after execution in either
                // branch.
                database.AddOutParameter(command, "@ReturnValue", DbType.Int32, 0);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                        throw (new System.Data.DataException("Transaction must be open before executing a query."));

                    database.ExecuteNonQuery(command, transactionManager.TransactionObject);

                    // Same null and DBNull guard as in the save method; the result stays 0 when
                    // the procedure returns no value.
                    if (command.Parameters["@ReturnValue"].Value != null && command.Parameters["@ReturnValue"].Value != System.DBNull.Value)
                        result = (int)command.Parameters["@ReturnValue"].Value;
                }
                else
                {
                    database.ExecuteNonQuery(command);

                    if (command.Parameters["@ReturnValue"].Value != null && command.Parameters["@ReturnValue"].Value != System.DBNull.Value)
                        result = (int)command.Parameters["@ReturnValue"].Value;
                }


                return result;
            }
            catch (Exception mainExp)
            {
                throw (mainExp);
            }

        }

        #endregion DeleteStaticValuesForExcessDedBasis

        #endregion Static Methods For Excess/Deductible Basis

        #endregion Methods
    }
}
