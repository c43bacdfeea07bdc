/*
 * Holds the identifiers of one quotation and of the user it is assigned to, and reads or writes
 * quotation data through stored procedures. Each method gets its database either from a supplied
 * TransactionManager or from the factory, using the program's connection name. When a manager is
 * given, it must already be open or a DataException is raised before any query runs. The three
 * read methods send no parameters and return what their procedure produces. The save method sends
 * the instance's properties as parameters and reads back an output code, so callers set
 * QuotationId, QuotationNo, userIdGuid and UserName before calling it.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Common;
using HoleInOneCommon.Utils;

namespace HoleInOneCommon.DataObjects.Windows
{
    public class Quotation
    {
        #region Variables Declaration
        int qid;
        int createdby;
        int lasteditedby;
        string quotationNo;
        /// <summary>
        /// Exposed through UserId, but the save sends userGuid rather than this integer.
        /// </summary>
        int userId;
        string userName;
        Guid userGuid;
        #endregion


        #region Properties
        public int QuotationId
        {
            get { return qid; }
            set { qid = value; }
        }

        public int CreatedBy
        {
            get { return createdby; }
            set { createdby = value; }
        }

        public int LastEditedBy
        {
            get { return lasteditedby; }
            set { lasteditedby = value; }
        }

        public string QuotationNo { get { return quotationNo; } set { quotationNo = value; } }
        public int UserId { get { return userId; } set { userId = value; } }
        public string UserName { get { return userName; } set { userName = value; } }
        public Guid userIdGuid { get { return userGuid; } set { userGuid = value; } }

        #endregion

        #region Methods

        /// <summary>
        /// Runs spPopulateQuotationDetails with no parameters and returns every result set it
        /// produces as one DataSet.
        /// </summary>
        public DataSet PopulateQuotationDetails(TransactionManager transactionManager)
        {
            DbConnection connection = null;
            try
            {
                DataSet returnValue;
                // With a manager, the query runs on that manager's database inside its
                // transaction; without one, a Database is created for this call from the
                // configured connection name.
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);

                DbCommand dbCommand = database.GetStoredProcCommand("spPopulateQuotationDetails");

                if (transactionManager != null)
                {
                    // The open check comes after the command is built but before it runs, so a
                    // closed manager means nothing is sent to the server.
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }

                    returnValue = database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                }
                else
                {
                    returnValue = database.ExecuteDataSet(dbCommand);
                }

                return returnValue;
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                if (connection != null)
                {
                    connection.Close();
                    connection = null;
                }
            }
        }
        /// <summary>
        /// Follows the same flow as PopulateQuotationDetails, but runs spPopulateLiveQuotations and
        /// returns only its first table.
        /// </summary>
        public DataTable PopulateLiveQuotationDetails(TransactionManager transactionManager)
        {
            DbConnection connection = null;
            try
            {
                DataTable returnValue;
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);

                DbCommand dbCommand = database.GetStoredProcCommand("spPopulateLiveQuotations");

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }

                    // Indexing Tables[0] needs the procedure to return at least one result set; if
                    // the DataSet comes back empty, this line throws.
                    returnValue = database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
                }
                else
                {
                    returnValue = database.ExecuteDataSet(dbCommand).Tables[0];
                }

                return returnValue;
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                if (connection != null)
                {
                    connection.Close();
                    connection = null;
                }
            }
        }




        /// <summary>
        /// Runs spPopulateQuotationAssignment and returns all its result sets, following the same
        /// transaction rules as the other read methods.
        /// </summary>
        public DataSet PopulateQuotationAssignmentDetails(TransactionManager transactionManager)
        {
            DbConnection connection = null;
            try
            {
                DataSet returnValue;
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);

                DbCommand dbCommand = database.GetStoredProcCommand("spPopulateQuotationAssignment");

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }

                    returnValue = database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                }
                else
                {
                    returnValue = database.ExecuteDataSet(dbCommand);
                }

                return returnValue;
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                if (connection != null)
                {
                    connection.Close();
                    connection = null;
                }
            }
        }

        public int SaveQuoteAssignmentDetails(TransactionManager transactionManager)
        {
            // Stays -1 whenever @Result comes back null or DBNull, so callers can tell that no
            // code was returned.
            int returnValue = -1;

            try
            {
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);

                DbCommand dbCommand = database.GetStoredProcCommand("spSaveQuoteAssignment");

                database.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, QuotationId);
                database.AddInParameter(dbCommand, "@QuotationNo", DbType.String, QuotationNo);
                database.AddInParameter(dbCommand, "@UserId", DbType.Guid, userIdGuid);
                database.AddInParameter(dbCommand, "@UserName", DbType.String, UserName);
                // The referral date comes from the local clock at the moment the command is built,
                // not from any property.
                database.AddInParameter(dbCommand, "@RefferedDate", DbType.DateTime, DateTime.Now);
                // Declared as a 4-byte Int32 output so the procedure's code can be read after
                // execution.
                database.AddOutParameter(dbCommand, "@Result", DbType.Int32, 4);


                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }

                    database.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);

                    // Output parameters are filled only once ExecuteNonQuery finishes, so this
                    // read must follow it; for example, a procedure that sets @Result to 1 makes
                    // the method return 1.
                    if (dbCommand.Parameters["@Result"].Value != null && dbCommand.Parameters["@Result"].Value != System.DBNull.Value)
                    {
                        returnValue = (int)dbCommand.Parameters["@Result"].Value;
                    }
                }
                else
                {
                    database.ExecuteNonQuery(dbCommand);

                    if (dbCommand.Parameters["@Result"].Value != null && dbCommand.Parameters["@Result"].Value != System.DBNull.Value)
                    {
                        returnValue = (int)dbCommand.Parameters["@Result"].Value;
                    }
                }

                return returnValue;
            }
            catch (Exception exc)
            {
                // Any failure, including the closed-transaction DataException, is wrapped with
                // this message, and the original is kept as the inner exception.
                string errorMessage = string.Format("Failed to Save Quotation Assignment Details in the database.\nReason: {0}", exc.Message);

                throw new Exception(errorMessage, exc);
            }
        }


        #endregion
    }

}
