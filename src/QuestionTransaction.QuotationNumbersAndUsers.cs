/*
 * Stores and looks up quotation records for QuestionTransaction by running stored procedures
 * through the Enterprise Library Data block. Every method except GetEditedQuotationNumber takes an
 * optional TransactionManager. When one is passed, the method uses its Database and
 * TransactionObject, and the transaction must already be open. Otherwise the method creates its
 * own Database from the HoleInOneDbConnection setting and runs outside any transaction. Inputs are
 * read from the instance's fields and properties, so callers must set them first. Lookups return a
 * first-cell string, a DataTable or an integer flag read from an output parameter; the other
 * methods return nothing.
 */
#region "Assembly and Using Directives"

using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using HoleInOneCommon.Utils;

#endregion


namespace HoleInOneCommon.DataObjects
{
    public partial class QuestionTransaction
    {

        #region "Public Methods"

        /// <summary>
        /// This method updates the quotation details in the database.
        /// </summary>
        /// <param name="transactionManager">Database transaction being fired by the calling class.</param>
        /// <returns>void</returns>
        public void UpdateQuotationDetails(TransactionManager transactionManager)
        {

            // The whole body sits inside the try. Any failure, including the closed-transaction
            // check below, is rethrown as a plain Exception that wraps the original.
            try
            {
                // Taking the Database from the transaction manager keeps this command on the
                // connection of the caller's transaction. Without a manager, a fresh Database is
                // built from the named connection setting and the command commits on its own.
                Database db = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = db.GetStoredProcCommand("spUpdateQuotationDetails");
                // Three inputs are sent: the quotation id and two flags from this instance.
                // IsUnderWriterRefer is read through its property, while quotationId and isCurrent
                // are read from fields.
                db.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, this.quotationId);

				db.AddInParameter(dbCommand, "@IsUnderWriterRefer", DbType.Boolean, this.IsUnderWriterRefer);

				db.AddInParameter(dbCommand, "@IsCurrent", DbType.Boolean, this.isCurrent);


				if (transactionManager != null)
                {
                    // A manager that exists but is not open is rejected before anything runs.
                    // Because this throw is inside the try, the caller receives it wrapped with
                    // the "Failed to Update Quotation Details" message.
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    // The procedure is run through ExecuteDataSet and the returned DataSet is
                    // discarded, so only the procedure's side effects matter here.
                    db.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                }
                else
                {
                    db.ExecuteDataSet(dbCommand);
                }
            }
            catch (Exception ex)
            {
                // The outer message embeds the inner one. For example, a closed transaction yields
                // "Failed to Update Quotation Details in the database.\nReason: Transaction must
                // be open before executing a query.", and the original exception is kept as
                // InnerException.
                string message = String.Format("Failed to Update Quotation Details in the database.\nReason: {0}", ex.Message);
                throw new Exception(message, ex);
            }
        }

        /// <summary>
        /// Sends no parameters and returns the first column of the first row of the first result
        /// table as a string. Whatever number it returns is produced entirely by the stored
        /// procedure, not by this instance's fields.
        /// </summary>
        public string GetQuotationNo(TransactionManager transactionManager)
        {
            DbConnection dbConnection = null;
            DataTable quotationNoTable = null;

            try
            {
                Database db = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
				DbCommand dbCommand = db.GetStoredProcCommand("spGetQuotationNumber");
				

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    // The same procedure runs on the caller's transaction here and on a standalone
                    // connection in the else branch. Both branches keep the first table only when
                    // the DataSet has at least one.
                    DataSet quotationNoSet = db.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                    if (quotationNoSet.Tables.Count > 0)
                        quotationNoTable = quotationNoSet.Tables[0];

                }
                else
                {
                    DataSet quotationNoSet = db.ExecuteDataSet(dbCommand);
                    if (quotationNoSet.Tables.Count > 0)
                        quotationNoTable = quotationNoSet.Tables[0];

                }

                // If the procedure returned no table, quotationNoTable is still null and this line
                // throws. An empty table also throws here because Rows[0] does not exist. A DBNull
                // cell converts to an empty string.
                return quotationNoTable.Rows[0][0].ToString();
            }
            catch (Exception ex)
            {
                // Failures are rethrown as the same exception object, without the wrapping message
                // the update methods add.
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

		public string GetEditedQuotationNumber(string quotationNo)
		{
			string result = string.Empty; // This will be returned if there's no result.
			try
			{
				// Create the database instance
				Database db = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);

				// Create the command object and specify the stored procedure name
				DbCommand dbCommand = db.GetStoredProcCommand("spGetEditedQuotationNumber");

				// Add input parameters
				db.AddInParameter(dbCommand, "@QuotationNo", DbType.String, quotationNo);

				// Add output parameter and specify its size
				db.AddOutParameter(dbCommand, "@NextQuotationNo", DbType.String, 50);

				// Execute the command
				db.ExecuteNonQuery(dbCommand);

				// Retrieve the output parameter's value
				object nextQuotationNo = db.GetParameterValue(dbCommand, "@NextQuotationNo");
				// GetParameterValue yields DBNull.Value rather than null when the procedure leaves
				// the output unset. DBNull.Value passes this check, and its ToString() is an empty
				// string, so both the null and DBNull cases end with result = "".
				if (nextQuotationNo != null)
				{
					result = nextQuotationNo.ToString();
				}
			}
			catch (Exception ex)
			{
				// Any database failure is wrapped with a fixed message and the original exception
				// as inner, so the caller never receives the default empty string for an error.
				throw new Exception("Error executing spGetNextQuotationNumber", ex);
			}

			return result;
		}

		/// <summary>
		/// Requires eventQuestionObj and publicLiabilityQuestionObj to be set, because their
		/// members are read without null checks. A missing object throws inside the try and
		/// surfaces as the wrapped "Failed to Update Quotation Details" exception.
		/// </summary>
		public void SaveSubjectToFirework(TransactionManager transactionManager)
		{

			try
			{
				Database db = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
				DbCommand dbCommand = db.GetStoredProcCommand("spSaveSubjectToListFirework");
				// Eleven inputs are sent: the quotation id, seven venue fields, the public
				// liability value and two firework fields.
				db.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, this.quotationId);
				db.AddInParameter(dbCommand, "@VenueName", DbType.String, this.eventQuestionObj.venueName);
				db.AddInParameter(dbCommand, "@VenueAddress1", DbType.String, this.eventQuestionObj.venueAddress1);
				db.AddInParameter(dbCommand, "@VenueAddress2", DbType.String, this.eventQuestionObj.venueAddress2);
				db.AddInParameter(dbCommand, "@VenueAddress3", DbType.String, this.eventQuestionObj.venueAddress3);
				db.AddInParameter(dbCommand, "@VenueCity", DbType.String, this.eventQuestionObj.venueCity);
				db.AddInParameter(dbCommand, "@VenueCounty", DbType.String, this.eventQuestionObj.venueCounty);
				db.AddInParameter(dbCommand, "@VenuePostcode", DbType.String, this.eventQuestionObj.venuePostcode);
				// The public liability value is sent as a 16-bit integer, so the field's value
				// must fit the Int16 range the procedure expects.
				db.AddInParameter(dbCommand, "@PublicLiabilitySuppliersPL", DbType.Int16, this.publicLiabilityQuestionObj.publicLiabilitySuppliersPL);
				// fireworkAdditionalEventObj is optional. When it is null, both firework
				// parameters are sent as empty strings rather than DBNull.
				db.AddInParameter(dbCommand, "@FireworkCompanyName", DbType.String, this.fireworkAdditionalEventObj != null ? this.fireworkAdditionalEventObj.FireworkCompanyName : "");
				db.AddInParameter(dbCommand, "@InsurancIndemnityLimit", DbType.String, this.fireworkAdditionalEventObj != null ?  this.fireworkAdditionalEventObj.InsurancIndemnityLimit: "");

				if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    // ExecuteNonQuery is used here because nothing is read back.
                    db.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);
                }
                else
                {
                    db.ExecuteNonQuery(dbCommand);
                }
            }
            catch (Exception ex)
            {
                string message = String.Format("Failed to Update Quotation Details in the database.\nReason: {0}", ex.Message);
                throw new Exception(message, ex);
            }
        }

		/// <summary>
		/// Sends exactly the same eleven parameters, with the same null handling, as
		/// SaveSubjectToFirework, but to spSaveSubjectToList. A change to the parameter list in one
		/// method needs matching care in the other if both procedures share a signature.
		/// </summary>
		public void SaveSubjectTo(TransactionManager transactionManager)
		{

			try
			{
				Database db = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
				DbCommand dbCommand = db.GetStoredProcCommand("spSaveSubjectToList");
				db.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, this.quotationId);
				db.AddInParameter(dbCommand, "@VenueName", DbType.String, this.eventQuestionObj.venueName);
				db.AddInParameter(dbCommand, "@VenueAddress1", DbType.String, this.eventQuestionObj.venueAddress1);
				db.AddInParameter(dbCommand, "@VenueAddress2", DbType.String, this.eventQuestionObj.venueAddress2);
				db.AddInParameter(dbCommand, "@VenueAddress3", DbType.String, this.eventQuestionObj.venueAddress3);
				db.AddInParameter(dbCommand, "@VenueCity", DbType.String, this.eventQuestionObj.venueCity);
				db.AddInParameter(dbCommand, "@VenueCounty", DbType.String, this.eventQuestionObj.venueCounty);
				db.AddInParameter(dbCommand, "@VenuePostcode", DbType.String, this.eventQuestionObj.venuePostcode);
				// Like the firework variant, this reads eventQuestionObj and
				// publicLiabilityQuestionObj unconditionally, so both must be set before the call.
				db.AddInParameter(dbCommand, "@PublicLiabilitySuppliersPL", DbType.Int16, this.publicLiabilityQuestionObj.publicLiabilitySuppliersPL);
				db.AddInParameter(dbCommand, "@FireworkCompanyName", DbType.String, this.fireworkAdditionalEventObj != null ?   this.fireworkAdditionalEventObj.FireworkCompanyName : "");
				// A null fireworkAdditionalEventObj sends empty strings for both firework
				// parameters.
				db.AddInParameter(dbCommand, "@InsurancIndemnityLimit", DbType.String, this.fireworkAdditionalEventObj != null ? this.fireworkAdditionalEventObj.InsurancIndemnityLimit : "");

				if (transactionManager != null)
				{
					if (!transactionManager.IsOpen)
					{
						throw new DataException("Transaction must be open before executing a query.");
					}
					db.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);
				}
				else
				{
					db.ExecuteNonQuery(dbCommand);
				}
			}
			catch (Exception ex)
			{
				string message = String.Format("Failed to Update Quotation Details in the database.\nReason: {0}", ex.Message);
				throw new Exception(message, ex);
			}
		}

		/// <summary>
		/// Looks up the quotation number for this.quotationId. It returns the first cell of the
		/// first result table as a string, using the same row and cell handling as GetQuotationNo.
		/// </summary>
		public string GetQuotationNoByQuotationId(TransactionManager transactionManager)
        {
            DbConnection dbConnection = null;
            DataTable quotationNoTable = null;

            try
            {
                Database db = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = db.GetStoredProcCommand("spGetQuotationNoByQuotationId");
				db.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, this.quotationId);

				if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    if (db.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables.Count > 0)
                        quotationNoTable = db.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];

                }
                else
                {
                    // Outside a transaction, Tables[0] is read without checking the table count.
                    // An empty DataSet therefore throws here rather than at the row lookup below.
                    quotationNoTable = db.ExecuteDataSet(dbCommand).Tables[0];
                }

                // Throws when no table was kept or the table has no rows. A DBNull cell becomes an
                // empty string.
                return quotationNoTable.Rows[0][0].ToString();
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

        public int CheckIfQuotationExists(TransactionManager transactionManager)
        {
            // -1 is returned whenever the procedure leaves @Result null or DBNull, so callers can
            // tell "no value" apart from any value the procedure sets.
            int flag = -1;
            try
            {
                Database db = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = db.GetStoredProcCommand("spCheckIfQuotationExists");
                

                db.AddInParameter(dbCommand, "@QuotationNo", DbType.String, this.quotationNo);
               
                db.AddOutParameter(dbCommand, "@Result", DbType.Int32, 4);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    db.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);
                    // The output parameter is read straight from the command after execution. The
                    // value is only cast to int when it is neither null nor DBNull, because
                    // casting DBNull.Value to int would throw.
                    if (dbCommand.Parameters["@Result"].Value != null && dbCommand.Parameters["@Result"].Value != DBNull.Value)
                    {
                        flag = (int)dbCommand.Parameters["@Result"].Value;
                    }
                }
                else
                {
                    db.ExecuteNonQuery(dbCommand);
                    if (dbCommand.Parameters["@Result"].Value != null && dbCommand.Parameters["@Result"].Value != DBNull.Value)
                    {
                        flag = (int)dbCommand.Parameters["@Result"].Value;
                    }
                }

                return flag;
            }
            catch (Exception ex)
            {
                // Failures, including a closed transaction, are wrapped with a message about
                // saving quotation details, keeping the original as InnerException.
                string message = String.Format("Failed to Save Quotation Details in the database.\nReason: {0}", ex.Message);
                throw new Exception(message, ex);
            }
        }

        public int ValidateInsuredEmailID(TransactionManager transactionManager)
        {
            int flag = -1;
            try
            {
                Database db = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = db.GetStoredProcCommand("spValidateInsuredEmailID");
                

                db.AddInParameter(dbCommand, "@EmailId", DbType.String, this.insuredEmailID);
                
                db.AddOutParameter(dbCommand, "@Flag", DbType.Int32, 4);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    db.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);
                    // The cast to int runs only for a real value. A null or DBNull output leaves
                    // flag at -1.
                    if (dbCommand.Parameters["@Flag"].Value != null && dbCommand.Parameters["@Flag"].Value != DBNull.Value)
                    {
                        flag = (int)dbCommand.Parameters["@Flag"].Value;
                    }
                }
                else
                {
                    db.ExecuteNonQuery(dbCommand);
                    if (dbCommand.Parameters["@Flag"].Value != null && dbCommand.Parameters["@Flag"].Value != DBNull.Value)
                    {
                        flag = (int)dbCommand.Parameters["@Flag"].Value;
                    }
                }

                return flag;
            }
            catch (Exception)
            {
                // The bare throw rethrows the original exception with its stack trace, without
                // adding a message.
                throw;
            }
        }

        /// <summary>
        /// Links this.userIdGuid to the value in this.quotationIds. The procedure's result set, if
        /// any, is discarded.
        /// </summary>
        public void InsertUserGUIDIntoQuotation(TransactionManager transactionManager)
        {

            try
            {
                Database db = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = db.GetStoredProcCommand("spInsertUserGUIDIntoQuotation");
                db.AddInParameter(dbCommand, "@UserGUID", DbType.Guid, this.userIdGuid);
                // quotationIds is sent as a string, not an Int32 like the quotationId parameter
                // elsewhere, so the procedure receives whatever text the field holds.
                db.AddInParameter(dbCommand, "@QuotationId", DbType.String, this.quotationIds);
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    db.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                }
                else
                {
                    db.ExecuteDataSet(dbCommand);
                }
            }
            catch (Exception ex)
            {
                string message = String.Format("Failed to Save Event Details in the database.\nReason: {0}", ex.Message);
                throw new Exception(message, ex);
            }
        }

        /// <summary>
        /// Returns the first result table for the given user GUID, role id and email. The table can
        /// be empty; the method does not check for rows.
        /// </summary>
        public DataTable PopulateQuotationDetails(TransactionManager transactionManager)
        {
            DbConnection dbConnection = null;
            try
            {
                Database db = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = db.GetStoredProcCommand("spPopulateQuotationByUserId");
                db.AddInParameter(dbCommand, "@UserIdGuid", DbType.Guid, this.userIdGuid);
                db.AddInParameter(dbCommand, "@RoleId", DbType.Int32, this.roleId);
                db.AddInParameter(dbCommand, "@Email", DbType.String, this.email);
                // The IsLiveQuotes property is sent as an integer rather than a Boolean. For
                // example, true sends @IsLiveQuotes = 1 and false sends 0.
                if (this.IsLiveQuotes)
                {
                    db.AddInParameter(dbCommand, "@IsLiveQuotes", DbType.Int32, 1);
                }
                else
                {
                    db.AddInParameter(dbCommand, "@IsLiveQuotes", DbType.Int32, 0);
                }
                DataTable dataTable;
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    // Tables[0] is read without a count check, so a procedure that returns no
                    // result set throws here, and the exception is rethrown unchanged.
                    dataTable = db.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
                }
                else
                {
                    dataTable = db.ExecuteDataSet(dbCommand).Tables[0];
                }

                return dataTable;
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
        public DataTable PopulateCancelledQuotationDetails(TransactionManager transactionManager)
        {
            DbConnection dbConnection = null;
            try
            {
                Database db = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = db.GetStoredProcCommand("spPopulateCancelledQuotationByUserId");
                db.AddInParameter(dbCommand, "@UserIdGuid", DbType.Guid, this.userIdGuid);
				db.AddInParameter(dbCommand, "@Email", DbType.String, this.email);
				db.AddInParameter(dbCommand, "@IsCancelQuote", DbType.Int32, 1);
				DataTable dataTable;
				if (transactionManager != null)
				{
					if (!transactionManager.IsOpen)
					{
						throw new DataException("Transaction must be open before executing a query.");
					}
					// The first result table is returned as is. A missing result set throws at
					// Tables[0].
					dataTable = db.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
				}
				else
				{
					dataTable = db.ExecuteDataSet(dbCommand).Tables[0];
				}

				return dataTable;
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
        /// Sends no parameters, so the returned table depends only on spPopulateAllPolicys and not
        /// on any field of this instance.
        /// </summary>
        public DataTable PopulateAllPolicies(TransactionManager transactionManager)
        {
            DbConnection dbConnection = null;
            try
            {
                Database db = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = db.GetStoredProcCommand("spPopulateAllPolicys");
               
                DataTable dataTable;
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    // The first table is returned directly, and an empty DataSet throws at
                    // Tables[0] in either branch.
                    dataTable = db.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
                }
                else
                {
                    dataTable = db.ExecuteDataSet(dbCommand).Tables[0];
                }

                return dataTable;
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
        /// Filters by this.userIdGuid alone and returns the first table of the result.
        /// </summary>
        public DataTable PopulatePolicyDetails(TransactionManager transactionManager)
        {
            DbConnection dbConnection = null;
            try
            {
                Database db = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = db.GetStoredProcCommand("spPopulatePolicyByUserId");
                db.AddInParameter(dbCommand, "@UserIdGuid", DbType.Guid, this.userIdGuid);
                DataTable dataTable;
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    dataTable = db.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
                }
                else
                {
                    dataTable = db.ExecuteDataSet(dbCommand).Tables[0];
                }

                return dataTable;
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
        /// Writes the insured company, address lines, city, county and postcode, the employee
        /// reference and two Boolean flags for this.quotationId through the UpdateCoverDetails
        /// procedure.
        /// </summary>
        public void SaveCoverPageDetails(TransactionManager transactionManager)
        {

            try
            {
                Database db = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = db.GetStoredProcCommand("UpdateCoverDetails");
                db.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, this.quotationId);
                db.AddInParameter(dbCommand, "@insuredCompany", DbType.String, this.insuredCompany);
                db.AddInParameter(dbCommand, "@insuredAddress1", DbType.String, this.insuredAddress1);
                db.AddInParameter(dbCommand, "@insuredAddress2", DbType.String, this.insuredAddress2);
                db.AddInParameter(dbCommand, "@insuredAddress3", DbType.String, this.insuredAddress3);
                db.AddInParameter(dbCommand, "@insuredCity", DbType.String, this.insuredCity);
                db.AddInParameter(dbCommand, "@insuredCounty", DbType.String, this.insuredCounty);
                db.AddInParameter(dbCommand, "@insuredPostcode", DbType.String, this.insuredPostcode);

                db.AddInParameter(dbCommand, "@employeeReferenceNumber", DbType.String, this.employeeReferenceNumber);

                // Both flags are sent as Booleans straight from the instance fields, with no
                // conversion.
                db.AddInParameter(dbCommand, "@isCategoryFirework", DbType.Boolean, this.isCategoryFirework);

                db.AddInParameter(dbCommand, "@IsRiskAssessmentProduced", DbType.Boolean, this.isRiskAssessmentProduced);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    // The DataSet returned here is discarded, so only the procedure's writes take
                    // effect.
                    db.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                }
                else
                {
                    db.ExecuteDataSet(dbCommand);
                }
            }
            catch (Exception ex)
            {
                // Failures are wrapped with this method's own message, keeping the original as
                // InnerException.
                string message = String.Format("Failed to Save Covere Page  Details in the database.\nReason: {0}", ex.Message);
                throw new Exception(message, ex);
            }
        }

		/// <summary>
		/// Assigns this userIdGuid to the quotation identified by its quotation number (a string),
		/// not by its numeric id.
		/// </summary>
		public void UpdateQuotationUserId(TransactionManager transactionManager)
		{
			try
			{
				Database db = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
				DbCommand dbCommand = db.GetStoredProcCommand("spUpdateUserGUIDForRegistredUser");
				db.AddInParameter(dbCommand, "@QuotationNo", DbType.String, quotationNo);
				db.AddInParameter(dbCommand, "@UserID", DbType.Guid, userIdGuid);
				


				if (transactionManager != null)
				{
					if (!transactionManager.IsOpen)
					{
						throw new DataException("Transaction must be open before executing a query.");
					}
					// Runs the update on the caller's transaction, or standalone in the else
					// branch. The result is discarded in both cases.
					db.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
				}
				else
				{
					db.ExecuteDataSet(dbCommand);
				}
			}
			catch (Exception ex)
			{
				string message = String.Format("Failed to update quotation details.\nReason: {0}", ex.Message);
				throw new Exception(message, ex);
			}
		}


		/// <summary>
		/// Keyed by this.email instead of a quotation. The procedure receives the email and user
		/// GUID and decides which rows to change.
		/// </summary>
		public void UpdateEmailForAlreadyExistingUser(TransactionManager transactionManager)
		{
			try
			{
				Database db = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
				DbCommand dbCommand = db.GetStoredProcCommand("spUpdateUserIDForUnLogedUser");
				db.AddInParameter(dbCommand, "@Email", DbType.String, email);
				db.AddInParameter(dbCommand, "@UserID", DbType.Guid, userIdGuid);
				


				if (transactionManager != null)
				{
					if (!transactionManager.IsOpen)
					{
						throw new DataException("Transaction must be open before executing a query.");
					}
					db.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
				}
				else
				{
					db.ExecuteDataSet(dbCommand);
				}
			}
			catch (Exception ex)
			{
				string message = String.Format("Failed to update quotation details.\nReason: {0}", ex.Message);
				throw new Exception(message, ex);
			}
		}


		/// <summary>
		/// Keyed by the numeric quotationId. It sends the same user GUID input as
		/// UpdateQuotationUserId but identifies the quotation differently.
		/// </summary>
		public void UpdateQuotationForUnloggedUser(TransactionManager transactionManager)
		{
			try
			{
				Database db = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
				DbCommand dbCommand = db.GetStoredProcCommand("spUpdateUserIDForQuotation");
				db.AddInParameter(dbCommand, "@QuotationID", DbType.Int32, quotationId);
				db.AddInParameter(dbCommand, "@UserID", DbType.Guid, userIdGuid);



				if (transactionManager != null)
				{
					if (!transactionManager.IsOpen)
					{
						throw new DataException("Transaction must be open before executing a query.");
					}
					db.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
				}
				else
				{
					db.ExecuteDataSet(dbCommand);
				}
			}
			catch (Exception ex)
			{
				string message = String.Format("Failed to update quotation details.\nReason: {0}", ex.Message);
				throw new Exception(message, ex);
			}
		}



        public int checkQuotationExistsForLoggedInUser(TransactionManager transactionManager)
        {
            int flag = -1;
            try
            {
                Database db = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = db.GetStoredProcCommand("spCheckQuotationByUserId");
				

				db.AddInParameter(dbCommand, "@UserId", DbType.Guid, this.userIdGuid);
                db.AddInParameter(dbCommand, "@QuotationNo", DbType.String, this.quotationNo);
                db.AddInParameter(dbCommand, "@EmailId", DbType.String, this.searchEmailID);
                db.AddOutParameter(dbCommand, "@Flag", DbType.Int32, 4);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    db.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);
                    // The cast runs only when the output holds a real value, because casting
                    // DBNull.Value to int would throw.
                    if (dbCommand.Parameters["@Flag"].Value != null && dbCommand.Parameters["@Flag"].Value != DBNull.Value)
                    {
                        flag = (int)dbCommand.Parameters["@Flag"].Value;
                    }
                }
                else
                {
                    db.ExecuteNonQuery(dbCommand);
                    if (dbCommand.Parameters["@Flag"].Value != null && dbCommand.Parameters["@Flag"].Value != DBNull.Value)
                    {
                        flag = (int)dbCommand.Parameters["@Flag"].Value;
                    }
                }

                return flag;
            }
            catch (Exception)
            {
                throw;
            }
        }

		public int checkQuotationExistsForUnLoggedUser(TransactionManager transactionManager)
		{
			int flag = -1;
			try
			{
				Database db = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
				DbCommand dbCommand = db.GetStoredProcCommand("spCheckQuotationForUnloggedUser");


				db.AddInParameter(dbCommand, "@EmailId", DbType.String, this.searchEmailID);
				db.AddInParameter(dbCommand, "@QuotationNo", DbType.String, this.quotationNo);
				db.AddOutParameter(dbCommand, "@Flag", DbType.Int32, 4);

				if (transactionManager != null)
				{
					if (!transactionManager.IsOpen)
					{
						throw new DataException("Transaction must be open before executing a query.");
					}
					db.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);
					// The flag is read from the command after execution and keeps its -1 default
					// when no value comes back.
					if (dbCommand.Parameters["@Flag"].Value != null && dbCommand.Parameters["@Flag"].Value != DBNull.Value)
					{
						flag = (int)dbCommand.Parameters["@Flag"].Value;
					}
				}
				else
				{
					db.ExecuteNonQuery(dbCommand);
					if (dbCommand.Parameters["@Flag"].Value != null && dbCommand.Parameters["@Flag"].Value != DBNull.Value)
					{
						flag = (int)dbCommand.Parameters["@Flag"].Value;
					}
				}

				return flag;
			}
			catch (Exception)
			{
				// Rethrows the original exception unchanged, stack trace included.
				throw;
			}
		}



		#endregion




	}
}
