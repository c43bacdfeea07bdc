/*
 * Reads quotation and questionnaire data for this QuestionTransaction object by calling stored
 * procedures through the Enterprise Library Data block, and runs one update that sets a
 * quotation's expiry flag. Each method takes its inputs from members of this object, such as
 * quotationId, quotationNo, certificateNo, specialConditionId and isExpired, so a caller must set
 * those before calling. When given a TransactionManager, a method uses that manager's Database and
 * requires the manager to be open. When given null, it builds a Database from the
 * HoleInOneDbConnection setting and runs outside any caller transaction. Most lookups return the
 * first result table of their procedure, or null when the procedure returns no tables;
 * GetQuotationDetailsByNo also copies an output flag into IsPolicyPurchased.
 */
using System;
using System.Linq;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using HoleInOneCommon.Utils;

namespace HoleInOneCommon.DataObjects
{
    public partial class QuestionTransaction
    {
        #region GetQuestions

        #region fields

        #endregion fields

        #region Methods

        /// <summary>
        /// Looks up a quotation by both quotationNo and quotationId and returns the first result
        /// table, or null when none comes back. It also sets IsPolicyPurchased from the procedure's
        /// output parameter, so a caller that needs the purchase flag must use this method rather
        /// than GetQuotationDetailsById.
        /// </summary>
        public DataTable GetQuotationDetailsByNo(TransactionManager transactionManager)
        {
            DbConnection dbConnection = null;
            // Stays null unless the procedure yields at least one table, so callers must handle a
            // null return.
            DataTable dt = null;
            try
            {

                Database dbase;
                // With a transaction manager, the command runs against that manager's Database and
                // takes part in the caller's transaction. Otherwise a new Database is created from
                // the named connection setting.
                if (transactionManager != null)
                {
                    dbase = transactionManager.Database;
                }
                else
                {
                    // CreateDatabase resolves the connection by name from the application's
                    // configuration. A missing or misnamed entry therefore fails here, inside the
                    // try block.
                    dbase = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                }

                // GetStoredProcCommand builds a command of type StoredProcedure, and the
                // parameters added next are bound to it by name.
                DbCommand dbCommand = dbase.GetStoredProcCommand("spGetQuotationDetails");
                // Both the number and the id are sent, and the database decides which one it
                // matches on. Both members of this object should therefore hold values for the
                // same quotation.
                dbase.AddInParameter(dbCommand, "@QuotationNo", DbType.String, quotationNo);
                dbase.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, quotationId);
                // Registers @IsPolicyPurchased as an output parameter, so the procedure can return
                // the flag alongside its result table.
                dbase.AddOutParameter(dbCommand, "@IsPolicyPurchased", DbType.Boolean, 2);

                if (transactionManager != null)
                {
                    // The open check comes after the command is built but before anything
                    // executes. A closed transaction therefore fails with DataException and no
                    // database work is done.
                    if (!transactionManager.IsOpen)
                    {
                        throw (new DataException("Transaction must be open before executing a query."));
                    }

                    if (dbase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables.Count > 0)
                    {
                        dt = dbase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
                    }
                }
                else
                {
                    if (dbase.ExecuteDataSet(dbCommand).Tables.Count > 0)
                    {
                        dt = dbase.ExecuteDataSet(dbCommand).Tables[0];
                    }
                }

                // Output values are only available after execution, so this read must stay below
                // the ExecuteDataSet calls. When the procedure leaves the flag unset, the value is
                // DBNull and IsPolicyPurchased keeps its earlier value instead of being reset to
                // false.
                if (dbase.GetParameterValue(dbCommand, "@IsPolicyPurchased") != DBNull.Value)
                {
                    IsPolicyPurchased = Convert.ToBoolean(dbase.GetParameterValue(dbCommand, "@IsPolicyPurchased"));
                }

                return dt;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (dbConnection != null)
                {
                    dbConnection.Close();
                    dbConnection = null;
                }
            }
        }

        /// <summary>
        /// Looks up a quotation by quotationId alone and returns the first result table, or null if
        /// the procedure returns no tables. Unlike GetQuotationDetailsByNo, it reads no output
        /// parameter, so IsPolicyPurchased is left unchanged.
        /// </summary>
        public DataTable GetQuotationDetailsById(TransactionManager transactionManager)
        {
            DbConnection dbConnection = null;
            DataTable dt = null;
            try
            {
                Database dbase;
                if (transactionManager != null)
                {
                    dbase = transactionManager.Database;
                }
                else
                {
                    dbase = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                }

                DbCommand dbCommand = dbase.GetStoredProcCommand("spGetQuotationDetailsById");
                // Only quotationId is bound here and quotationNo is not sent, so this lookup works
                // when only the numeric id is known.
                dbase.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, quotationId);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw (new DataException("Transaction must be open before executing a query."));
                    }

                    // ExecuteDataSet with the transaction object runs on that transaction's
                    // connection. The query therefore sees rows the same transaction has written
                    // but not yet committed.
                    if (dbase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables.Count > 0)
                    {
                        dt = dbase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
                    }
                }
                else
                {
                    if (dbase.ExecuteDataSet(dbCommand).Tables.Count > 0)
                    {
                        dt = dbase.ExecuteDataSet(dbCommand).Tables[0];
                    }
                }
                return dt;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (dbConnection != null)
                {
                    dbConnection.Close();
                    dbConnection = null;
                }
            }
        }

        /// <summary>
        /// Get General Question Details
        /// </summary>
        public DataTable GetGeneralQuestionDetails(TransactionManager transactionManager)
        {
            // Returns the general question answers for the quotation named by quotationId and
            // quotationNo, taking the first result table, or null when the procedure yields no
            // tables.
            DbConnection dbConnection = null;
            DataTable dt = null;
            try
            {
                Database dbase;
                if (transactionManager != null)
                {
                    dbase = transactionManager.Database;
                }
                else
                {
                    dbase = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                }

                DbCommand dbCommand = dbase.GetStoredProcCommand("spGetGeneralQuestionDetails");
                dbase.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, quotationId);
                // Both keys come from this object at call time. If either is left unset, the
                // procedure receives whatever default value that member holds.
                dbase.AddInParameter(dbCommand, "@QuotationNo", DbType.String, quotationNo);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw (new DataException("Transaction must be open before executing a query."));
                    }

                    // In the transaction branch a closed manager has already thrown, so reaching
                    // this point means the command runs inside the caller's open transaction.
                    if (dbase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables.Count > 0)
                    {
                        dt = dbase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
                    }
                }
                else
                {
                    if (dbase.ExecuteDataSet(dbCommand).Tables.Count > 0)
                    {
                        dt = dbase.ExecuteDataSet(dbCommand).Tables[0];
                    }
                }
                return dt;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (dbConnection != null)
                {
                    dbConnection.Close();
                    dbConnection = null;
                }
            }
        }

        /// <summary>
        /// Get Entry Quote Details
        /// </summary>
        public DataTable GetEntryQuoteDetails(TransactionManager transactionManager)
        {
            // Returns the entry details for quotationId. There is no table-count check here: if
            // the procedure returns no result set, Tables[0] throws and the catch below turns that
            // into a general Exception, so this method does not return null for a missing table.
            DataTable dt = null;
            try
            {
                Database dbase;
                if (transactionManager != null)
                {
                    dbase = transactionManager.Database;
                }
                else
                {
                    dbase = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                }

                DbCommand dbCommand = dbase.GetStoredProcCommand("spGetEntryDetails");
                // The parameter name @quatationId is passed exactly as written. It must match the
                // procedure's declared parameter, or the call fails at run time.
                dbase.AddInParameter(dbCommand, "@quatationId", DbType.Int32, quotationId);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw (new DataException("Transaction must be open before executing a query."));
                    }
                    dt = dbase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
                }
                else
                {
                    dt = dbase.ExecuteDataSet(dbCommand).Tables[0];
                }
                return dt;
            }
            catch (Exception ex)
            {
                // Every failure in the method is wrapped here, including the DataException for a
                // closed transaction. The new message carries the original message text and keeps
                // the original as InnerException, so callers see one Exception type from this
                // method.
                string exceptionDetails = string.Format("Failed to load view quote details from database.\nReason: {0}", ex.Message);

                //Throw the exception back with more generic & librarian specific message.
                throw new Exception(exceptionDetails, ex);
            }

        }

        /// <summary>
        /// Get Firework Details
        /// </summary>
        public DataTable GetFireworkQuotationDetails(TransactionManager transactionManager)
        {
            // Returns firework quotation details by sending quotationId, quotationNo and
            // certificateNo together. It returns the first result table, or null when there is
            // none.
            DbConnection dbConnection = null;
            DataTable dt = null;
            try
            {
                Database dbase;
                if (transactionManager != null)
                {
                    dbase = transactionManager.Database;
                }
                else
                {
                    dbase = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                }

                DbCommand dbCommand = dbase.GetStoredProcCommand("spGetFireworkQuotationDetails");
                dbase.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, quotationId);
                dbase.AddInParameter(dbCommand, "@QuotationNo", DbType.String, quotationNo);
                // certificateNo is read from this object along with the two quotation keys.
                // Whatever value it holds at call time is what the procedure receives.
                dbase.AddInParameter(dbCommand, "@CertificateNo", DbType.String, certificateNo);


                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw (new DataException("Transaction must be open before executing a query."));
                    }

                    if (dbase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables.Count > 0)
                    {
                        dt = dbase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
                    }
                }
                else
                {
                    if (dbase.ExecuteDataSet(dbCommand).Tables.Count > 0)
                    {
                        dt = dbase.ExecuteDataSet(dbCommand).Tables[0];
                    }
                }
                return dt;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (dbConnection != null)
                {
                    dbConnection.Close();
                    dbConnection = null;
                }
            }
        }

        /// <summary>
        /// Get General Question Details by quotation Id
        /// </summary>
        public DataTable GetGeneralQuestionDetailsByQuotationId(TransactionManager transactionManager)
        {
            // Returns general question details keyed by quotationId alone, as the first result
            // table.
            DbConnection dbConnection = null;
            DataTable dt = null;
            try
            {
                Database dbase;
                if (transactionManager != null)
                {
                    dbase = transactionManager.Database;
                }
                else
                {
                    dbase = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                }

                DbCommand dbCommand = dbase.GetStoredProcCommand("spGetGeneralQuestionDetailsByQuotationId");
                dbase.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, quotationId);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw (new DataException("Transaction must be open before executing a query."));
                    }

                    if (dbase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables.Count > 0)
                    {
                        dt = dbase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
                    }
                }
                else
                {
                    // In this branch the result is indexed without a table-count check. When the
                    // procedure returns no result set, the call throws instead of returning null
                    // as the transaction branch does.
                    dt = dbase.ExecuteDataSet(dbCommand).Tables[0];
                }
                return dt;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (dbConnection != null)
                {
                    dbConnection.Close();
                    dbConnection = null;
                }
            }
        }

        /// <summary>
        /// Get Event Question Details
        /// </summary>
        public DataTable GetEventQuestionDetails(TransactionManager transactionManager)
        {
            // Returns the event question answers for quotationId as the first result table, or
            // null when the procedure returns none.
            DbConnection dbConnection = null;
            DataTable dt = null;
            try
            {
                Database dbase;

                // A null transactionManager selects the stand-alone path below; any other value
                // must be an open manager, or the check further down throws.
                if (transactionManager != null)
                {
                    dbase = transactionManager.Database;
                }
                else
                {
                    dbase = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                }

                DbCommand dbCommand = dbase.GetStoredProcCommand("spGetEventQuestionDetails");
                dbase.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, quotationId);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw (new DataException("Transaction must be open before executing a query."));
                    }

                    if (dbase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables.Count > 0)
                    {
                        dt = dbase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
                    }
                }
                else
                {
                    if (dbase.ExecuteDataSet(dbCommand).Tables.Count > 0)
                    {
                        dt = dbase.ExecuteDataSet(dbCommand).Tables[0];
                    }
                }
                return dt;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (dbConnection != null)
                {
                    dbConnection.Close();
                    dbConnection = null;
                }
            }
        }

        /// <summary>
        /// Get Public Liability Question Details
        /// </summary>
        public DataTable GetPublicLiabilityQuestionDetails(TransactionManager transactionManager)
        {
            // Returns the public liability question answers for quotationId as the first result
            // table, or null when the procedure yields no tables.
            DbConnection dbConnection = null;
            DataTable dt = null;
            try
            {
                Database dbase;

                if (transactionManager != null)
                {
                    dbase = transactionManager.Database;
                }
                else
                {
                    dbase = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                }

                DbCommand dbCommand = dbase.GetStoredProcCommand("spGetPublicLiabilityQuestionDetails");
                dbase.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, quotationId);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw (new DataException("Transaction must be open before executing a query."));
                    }

                    // Only table zero is kept. Any further result sets the procedure produces are
                    // dropped together with the DataSet.
                    if (dbase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables.Count > 0)
                    {
                        dt = dbase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
                    }
                }
                else
                {
                    if (dbase.ExecuteDataSet(dbCommand).Tables.Count > 0)
                    {
                        dt = dbase.ExecuteDataSet(dbCommand).Tables[0];
                    }
                }
                return dt;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (dbConnection != null)
                {
                    dbConnection.Close();
                    dbConnection = null;
                }
            }
        }

        /// <summary>
        /// Get Firework Question Details
        /// </summary>
        public DataTable GetFireworkQuestionDetails(TransactionManager transactionManager)
        {
            // Returns the firework question answers for quotationId. It calls a different
            // procedure from GetFireworkQuotationDetails and sends only the id, not quotationNo or
            // certificateNo.
            DbConnection dbConnection = null;
            DataTable dt = null;
            try
            {
                Database dbase;

                if (transactionManager != null)
                {
                    dbase = transactionManager.Database;
                }
                else
                {
                    dbase = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                }

                DbCommand dbCommand = dbase.GetStoredProcCommand("spGetFireworkQuestionDetails");
                dbase.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, quotationId);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw (new DataException("Transaction must be open before executing a query."));
                    }

                    if (dbase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables.Count > 0)
                    {
                        dt = dbase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
                    }
                }
                else
                {
                    if (dbase.ExecuteDataSet(dbCommand).Tables.Count > 0)
                    {
                        dt = dbase.ExecuteDataSet(dbCommand).Tables[0];
                    }
                }
                return dt;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (dbConnection != null)
                {
                    dbConnection.Close();
                    dbConnection = null;
                }
            }
        }

        /// <summary>
        /// Get Employer Liability Question Details
        /// </summary>
        public DataTable GetEmployerLiabilityQuestionDetails(TransactionManager transactionManager)
        {
            // Returns the employer liability question answers for quotationId, as the first result
            // table or null. The procedure name spells Employers with an s, so a search on the
            // method name will not find it.
            DbConnection dbConnection = null;
            DataTable dt = null;
            try
            {
                Database dbase;

                if (transactionManager != null)
                {
                    dbase = transactionManager.Database;
                }
                else
                {
                    dbase = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                }

                DbCommand dbCommand = dbase.GetStoredProcCommand("spGetEmployersLiabilityQuestionDetails");
                dbase.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, quotationId);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw (new DataException("Transaction must be open before executing a query."));
                    }

                    if (dbase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables.Count > 0)
                    {
                        dt = dbase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
                    }
                }
                else
                {
                    if (dbase.ExecuteDataSet(dbCommand).Tables.Count > 0)
                    {
                        dt = dbase.ExecuteDataSet(dbCommand).Tables[0];
                    }
                }
                return dt;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (dbConnection != null)
                {
                    dbConnection.Close();
                    dbConnection = null;
                }
            }
        }

        /// <summary>
        /// Get Cancellation Question Details
        /// </summary>
        public DataTable GetCancellationQuestionDetails(TransactionManager transactionManager)
        {
            // Returns the cancellation question answers for quotationId through
            // spGetCancellationLiabilityQuestionDetails, as the first result table or null.
            DbConnection dbConnection = null;
            DataTable dt = null;
            try
            {
                Database dbase;

                if (transactionManager != null)
                {
                    dbase = transactionManager.Database;
                }
                else
                {
                    dbase = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                }

                DbCommand dbCommand = dbase.GetStoredProcCommand("spGetCancellationLiabilityQuestionDetails");
                dbase.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, quotationId);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw (new DataException("Transaction must be open before executing a query."));
                    }

                    if (dbase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables.Count > 0)
                    {
                        dt = dbase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
                    }
                }
                else
                {
                    if (dbase.ExecuteDataSet(dbCommand).Tables.Count > 0)
                    {
                        dt = dbase.ExecuteDataSet(dbCommand).Tables[0];
                    }
                }
                return dt;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (dbConnection != null)
                {
                    dbConnection.Close();
                    dbConnection = null;
                }
            }
        }

        /// <summary>
        /// Get Propery Question Details
        /// </summary>
        public DataTable GetPropertyQuestionDetails(TransactionManager transactionManager)
        {
            // Returns the property question answers for quotationId through
            // spGetPropertyLiabilityQuestionDetails, as the first result table or null.
            DbConnection dbConnection = null;
            DataTable dt = null;
            try
            {
                Database dbase;

                if (transactionManager != null)
                {
                    dbase = transactionManager.Database;
                }
                else
                {
                    dbase = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                }

                DbCommand dbCommand = dbase.GetStoredProcCommand("spGetPropertyLiabilityQuestionDetails");
                dbase.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, quotationId);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw (new DataException("Transaction must be open before executing a query."));
                    }

                    if (dbase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables.Count > 0)
                    {
                        dt = dbase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
                    }
                }
                else
                {
                    if (dbase.ExecuteDataSet(dbCommand).Tables.Count > 0)
                    {
                        dt = dbase.ExecuteDataSet(dbCommand).Tables[0];
                    }
                }
                return dt;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (dbConnection != null)
                {
                    dbConnection.Close();
                    dbConnection = null;
                }
            }
        }

        /// <summary>
        /// Get Summary Question Details
        /// </summary>
        public DataTable GetSummaryQuestionDetails(TransactionManager transactionManager)
        {
            // Returns the summary question answers for quotationId as the first result table, or
            // null when none is returned.
            DbConnection dbConnection = null;
            DataTable dt = null;
            try
            {
                Database dbase;

                if (transactionManager != null)
                {
                    dbase = transactionManager.Database;
                }
                else
                {
                    dbase = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                }

                DbCommand dbCommand = dbase.GetStoredProcCommand("spGetSummaryQuestionDetails");
                dbase.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, quotationId);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw (new DataException("Transaction must be open before executing a query."));
                    }

                    if (dbase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables.Count > 0)
                    {
                        dt = dbase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
                    }
                }
                else
                {
                    if (dbase.ExecuteDataSet(dbCommand).Tables.Count > 0)
                    {
                        dt = dbase.ExecuteDataSet(dbCommand).Tables[0];
                    }
                }
                return dt;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (dbConnection != null)
                {
                    dbConnection.Close();
                    dbConnection = null;
                }
            }
        }

        /// <summary>
        /// Get Non Appearance Details
        /// </summary>
        public DataTable GetNonAppearanceDetails(TransactionManager transactionManager)
        {
            // Returns the non-appearance question answers for quotationId through
            // spGetNonAppearanceQuestionDetails, as the first result table or null.
            DbConnection dbConnection = null;
            DataTable dt = null;
            try
            {
                Database dbase;

                if (transactionManager != null)
                {
                    dbase = transactionManager.Database;
                }
                else
                {
                    dbase = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                }

                DbCommand dbCommand = dbase.GetStoredProcCommand("spGetNonAppearanceQuestionDetails");
                dbase.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, quotationId);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw (new DataException("Transaction must be open before executing a query."));
                    }

                    if (dbase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables.Count > 0)
                    {
                        dt = dbase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
                    }
                }
                else
                {
                    if (dbase.ExecuteDataSet(dbCommand).Tables.Count > 0)
                    {
                        dt = dbase.ExecuteDataSet(dbCommand).Tables[0];
                    }
                }
                return dt;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (dbConnection != null)
                {
                    dbConnection.Close();
                    dbConnection = null;
                }
            }
        }
        #endregion Methods

        #endregion

        #region SpecialConditions

        /// <summary>
        /// Populate Special Conditions
        /// </summary>
        public DataTable PopulateSpecialConditions(TransactionManager transactionManager)
        {
            // Returns the full list of special conditions as the first result table, or null. The
            // procedure takes no parameters, so the result does not depend on any member of this
            // object.
            DbConnection dbConnection = null;
            DataTable dt = null;
            try
            {
                Database dbase;

                if (transactionManager != null)
                {
                    dbase = transactionManager.Database;
                }
                else
                {
                    dbase = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                }

                // No parameters are added, so the same command is built on every call and only the
                // transaction choice varies.
                DbCommand dbCommand = dbase.GetStoredProcCommand("spPopulateSpecialConditions");

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw (new DataException("Transaction must be open before executing a query."));
                    }

                    if (dbase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables.Count > 0)
                    {
                        dt = dbase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
                    }
                }
                else
                {
                    if (dbase.ExecuteDataSet(dbCommand).Tables.Count > 0)
                    {
                        dt = dbase.ExecuteDataSet(dbCommand).Tables[0];
                    }
                }
                return dt;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (dbConnection != null)
                {
                    dbConnection.Close();
                    dbConnection = null;
                }
            }
        }

        #endregion SpecialConditions

        #region Quotation

        public DataTable PopulateQuotationDetailsByQuotationNo(TransactionManager transactionManager)
        {
            // Returns the rows spPopulateQuotationDetails yields for quotationNo as the first
            // result table, or null when none come back. No connection is opened here; the
            // Database object manages the connection inside each ExecuteDataSet call.
            DataTable dt = null;
            try
            {
                Database dbase;
                if (transactionManager != null)
                {
                    dbase = transactionManager.Database;
                }
                else
                {
                    dbase = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                }

                DbCommand dbCommand = dbase.GetStoredProcCommand("spPopulateQuotationDetails");
                // Only the quotation number is sent, so quotationNo must be set on this object
                // before the call. quotationId plays no part in this lookup.
                dbase.AddInParameter(dbCommand, "@QuotationNo", DbType.String, quotationNo);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw (new DataException("Transaction must be open before executing a query."));
                    }

                    if (dbase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables.Count > 0)
                    {
                        dt = dbase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
                    }
                }
                else
                {
                    if (dbase.ExecuteDataSet(dbCommand).Tables.Count > 0)
                    {
                        dt = dbase.ExecuteDataSet(dbCommand).Tables[0];
                    }
                }

                return dt;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns every row spPopulateAllQuotatios yields, as the first result table, or null. No
        /// member of this object is sent.
        /// </summary>
        public DataTable PopulateAllQuotations(TransactionManager transactionManager)
        {
            DataTable dt = null;
            try
            {
                Database dbase;
                if (transactionManager != null)
                {
                    dbase = transactionManager.Database;
                }
                else
                {
                    dbase = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                }

                // The procedure name is passed exactly as written and must match the name in the
                // database, or execution fails and the exception leaves through the catch block.
                DbCommand dbCommand = dbase.GetStoredProcCommand("spPopulateAllQuotatios");

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw (new DataException("Transaction must be open before executing a query."));
                    }

                    if (dbase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables.Count > 0)
                    {
                        dt = dbase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
                    }
                }
                else
                {
                    if (dbase.ExecuteDataSet(dbCommand).Tables.Count > 0)
                    {
                        dt = dbase.ExecuteDataSet(dbCommand).Tables[0];
                    }
                }

                return dt;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns one special condition as text: the value in column index 2 of the first row of
        /// the first table that spPopulateSpecialConditionsById returns for specialConditionId.
        /// </summary>
        public string GetSpecialConditionByID(TransactionManager transactionManager)
        {
            DbConnection dbConnection = null;
            DataTable dt = null;
            try
            {
                Database dbase;
                if (transactionManager != null)
                {
                    dbase = transactionManager.Database;
                }
                else
                {
                    dbase = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                }

                DbCommand dbCommand = dbase.GetStoredProcCommand("spPopulateSpecialConditionsById");
                // specialConditionId is the only input and must be set on this object first;
                // quotation members are not used.
                dbase.AddInParameter(dbCommand, "@SpecialConditionId", DbType.Int32, specialConditionId);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw (new DataException("Transaction must be open before executing a query."));
                    }

                    if (dbase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables.Count > 0)
                    {
                        dt = dbase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
                    }
                }
                else
                {
                    if (dbase.ExecuteDataSet(dbCommand).Tables.Count > 0)
                    {
                        dt = dbase.ExecuteDataSet(dbCommand).Tables[0];
                    }
                }

                // If no table comes back, dt is null and this line throws NullReferenceException.
                // If the table has no rows, indexing row 0 throws IndexOutOfRangeException. Both
                // leave through the catch block, so the method never returns null.
                return dt.Rows[0][2].ToString();

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (dbConnection != null)
                {
                    dbConnection.Close();
                    dbConnection = null;
                }
            }
        }

        /// <summary>
        /// Returns the special-condition rows spGetSpecialConditions yields for quotationId as the
        /// first result table, or null. PopulateSpecialConditions, by contrast, sends no quotation
        /// filter.
        /// </summary>
        public DataTable GetSpecialConditionsByQuotationId(TransactionManager transactionManager)
        {
            DbConnection dbConnection = null;
            DataTable dt = null;
            try
            {
                Database dbase;
                if (transactionManager != null)
                {
                    dbase = transactionManager.Database;
                }
                else
                {
                    dbase = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                }

                DbCommand dbCommand = dbase.GetStoredProcCommand("spGetSpecialConditions");
                // The result depends only on quotationId, so calling this with an unset id sends
                // that member's default value to the procedure.
                dbase.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, quotationId);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw (new DataException("Transaction must be open before executing a query."));
                    }

                    if (dbase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables.Count > 0)
                    {
                        dt = dbase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
                    }
                }
                else
                {
                    if (dbase.ExecuteDataSet(dbCommand).Tables.Count > 0)
                    {
                        dt = dbase.ExecuteDataSet(dbCommand).Tables[0];
                    }
                }

                return dt;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (dbConnection != null)
                {
                    dbConnection.Close();
                    dbConnection = null;
                }
            }
        }

        /// <summary>
        /// Sends quotationNo and the isExpired flag to spUpdateExpiredQuotationDetails and returns
        /// nothing. The command runs through ExecuteDataSet and its result is discarded, so only
        /// the procedure's effect on the database matters.
        /// </summary>
        public void UpdateExpiredQuotationDetails(TransactionManager transactionManager)
        {
            try
            {
                Database dbase;

                if (transactionManager != null)
                {
                    dbase = transactionManager.Database;
                }
                else
                {
                    dbase = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                }

                DbCommand dbCommand = dbase.GetStoredProcCommand("spUpdateExpiredQuotationDetails");
                dbase.AddInParameter(dbCommand, "@QuotationNo", DbType.String, quotationNo);
                // isExpired is sent exactly as this object holds it, so the same call can pass
                // true or false; the method does not force either value.
                dbase.AddInParameter(dbCommand, "@IsExpired", DbType.Boolean, isExpired);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw (new DataException("Transaction must be open before executing a query."));
                    }

                    // When joined to a transaction, the update becomes permanent only when the
                    // caller commits that transaction, and a rollback undoes it.
                    dbase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                }
                else
                {
                    // Without a transaction manager, the update runs on its own outside any
                    // transaction the caller controls, so the caller cannot roll it back
                    // afterwards.
                    dbase.ExecuteDataSet(dbCommand);
                }

            }
            catch (Exception ex)
            {
                // Failures here, including a closed-transaction DataException, are wrapped in one
                // Exception. Its message includes the original message, and the original is kept
                // as InnerException.
                string exceptionDetails = string.Format("Failed to Update Quotation Details in the database.\nReason: {0}", ex.Message);

                //Throw the exception back with more generic & librarian specific message.
                throw new Exception(exceptionDetails, ex);
            }
        }

        #endregion Quotation

    }
}
