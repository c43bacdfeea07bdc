/*
 * Reads and writes the quote, venue, hole, certificate, sign-delivery and upgrade-sign data for
 * one quotation through stored procedures. Every input comes from fields of this object, such as
 * quotationId, searchEmailID, eventQuestionObj, holeInOneObj and objPaymentCustomer, so callers
 * must set those before calling a method. Each method gets its database from the given transaction
 * manager so the call joins that transaction, or builds a new one from the HoleInOneDbConnection
 * setting when the manager is null. With a manager, the transaction must already be open or a
 * DataException is raised before the procedure runs. Readers return the first result table, or the
 * whole set for the payment screen, while writers discard whatever the procedure returns. Most
 * methods wrap a failure in a new Exception whose message names the step and whose inner exception
 * is the original error.
 */
using System;
using HoleInOneCommon.Utils;

namespace HoleInOneCommon.DataObjects
{
    public partial class QuestionTransaction
    {
        /// <summary>
        /// Looks up a user's GUID from the email held in searchEmailID and returns Guid.Empty when
        /// the procedure leaves its output parameter unset or null, so an unknown email shows up as
        /// Guid.Empty and not as an exception.
        /// </summary>
        public Guid GetUserGUIDFromEmailId(TransactionManager transactionManager)
        {
            // Stays Guid.Empty unless the output parameter comes back holding a real value; this
            // is the not-found result callers must test for.
            Guid userGUID = Guid.Empty;
            try
            {
                // A supplied manager brings its own Database, so the command runs inside that
                // transaction; with null, a fresh Database is created from the configured
                // connection name and the call stands alone.
                Microsoft.Practices.EnterpriseLibrary.Data.Database db = transactionManager != null ? transactionManager.Database : Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("spGetUserGUIDFromEmailId");
                db.AddInParameter(cmd, "@EmailId", System.Data.DbType.String, searchEmailID);
                // The GUID comes back through this output parameter, read from cmd.Parameters
                // after execution, not from a result set; the size of 100 is passed as given.
                db.AddOutParameter(cmd, "@UserId", System.Data.DbType.Guid, 100);
                if (transactionManager != null)
                {
                    // This check runs inside the try, and the catch below rethrows it unchanged,
                    // so callers see the DataException itself.
                    if (!transactionManager.IsOpen)
                    {
                        throw new System.Data.DataException("Transaction must be open before executing a query.");
                    }
                    // ExecuteNonQuery is enough because the output parameter is the only result
                    // this method reads.
                    db.ExecuteNonQuery(cmd, transactionManager.TransactionObject);
                    // Both null and DBNull are tested because a SQL NULL output arrives as
                    // DBNull.Value, and casting DBNull to Guid would throw InvalidCastException.
                    if (cmd.Parameters["@UserId"].Value != null && cmd.Parameters["@UserId"].Value != System.DBNull.Value)
                    {
                        userGUID = (Guid)cmd.Parameters["@UserId"].Value;
                    }
                }
                else
                {
                    // Without a manager the library opens and closes its own connection for this
                    // one call.
                    db.ExecuteNonQuery(cmd);

                    if (cmd.Parameters["@UserId"].Value != null && cmd.Parameters["@UserId"].Value != System.DBNull.Value)
                    {
                        userGUID = (Guid)cmd.Parameters["@UserId"].Value;
                    }
                }
                return userGUID;
            }
            catch (Exception)
            {
                // A bare throw keeps the original exception type and stack trace, unlike the other
                // methods here, which wrap failures in a new Exception.
                throw;
            }
        }

        /// <summary>
        /// Sets the rejection flag on the quotation held in quotationId; nothing is returned and
        /// any rows the procedure produces are ignored.
        /// </summary>
        public void UpdateQuotationRejectFlag(TransactionManager transactionManager)
        {
            try
            {
                Microsoft.Practices.EnterpriseLibrary.Data.Database db = transactionManager != null ? transactionManager.Database : Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("spUpdateQuoteRejectionFlag");
                // Only quotationId is sent, and whatever value it holds is passed unchecked, so it
                // must be set before this call.
                db.AddInParameter(cmd, "@QuotationId", System.Data.DbType.Int32, quotationId);
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new System.Data.DataException("Transaction must be open before executing a query.");
                    }
                    // ExecuteDataSet is used for a write here; its DataSet is dropped, so only the
                    // procedure's effect in the database counts.
                    db.ExecuteDataSet(cmd, transactionManager.TransactionObject);
                   
                }
                else
                {
                    db.ExecuteDataSet(cmd);
                }

            }
            catch (Exception exc)
            {
                // The original exception is kept as InnerException, so callers can still reach the
                // database error or the closed-transaction DataException behind this message.
                string sMessage = string.Format("Failed to update quotation rejection flag.\nReason: {0}", exc.Message);
                throw new Exception(sMessage, exc);
            }
        }


        /// <summary>
        /// Gets the data set for view quotes.
        /// </summary>
        /// <returns>DataSet for View Quotes.</returns>
        public System.Data.DataTable getViewQuoteDetails(TransactionManager transactionManager)
        {

            // Stays null only until execution; on success the method always returns a table,
            // possibly with zero rows, and on failure it throws.
            System.Data.DataTable dt = null;
            try
            {
                Microsoft.Practices.EnterpriseLibrary.Data.Database db = transactionManager != null ? transactionManager.Database : Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("spGetViewQuoteDetails");
                // Named parameters bind by exact name, so @quatationId must stay spelled as
                // written; other procedures in this class use @QuotationId.
                db.AddInParameter(cmd, "@quatationId", System.Data.DbType.Int32, quotationId);
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new System.Data.DataException("Transaction must be open before executing a query.");
                    }
                    // Tables[0] expects at least one result set; if the procedure returns none,
                    // the indexer throws and the catch turns it into the view-quote failure
                    // message.
                    dt = db.ExecuteDataSet(cmd, transactionManager.TransactionObject).Tables[0];
                    
                }
                else
                {
                    dt = db.ExecuteDataSet(cmd).Tables[0];
                }

                // A quotation with no matching data yields an empty table, not null, so callers
                // should check Rows.Count.
                return dt;
            }
            catch (Exception exc)
            {
                string sMessage = string.Format("Failed to load view quote details from database.\nReason: {0}", exc.Message);
                throw new Exception(sMessage, exc);
            }
        }

        /// <summary>
        /// Gets the data set for venue.
        /// </summary>
        /// <returns>DataSet for Venue.</returns>
        public System.Data.DataTable getVenueDetails(TransactionManager transactionManager)
        {

            // Follows the same read pattern as the view-quote lookup but calls the venue
            // procedure, again with the @quatationId spelling.
            System.Data.DataTable dt = null;
            try
            {
                Microsoft.Practices.EnterpriseLibrary.Data.Database db = transactionManager != null ? transactionManager.Database : Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("spGetVenueDetails");
                db.AddInParameter(cmd, "@quatationId", System.Data.DbType.Int32, quotationId);
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new System.Data.DataException("Transaction must be open before executing a query.");
                    }
                    // Only the first result set is returned; any further tables the procedure
                    // emits are dropped.
                    dt = db.ExecuteDataSet(cmd, transactionManager.TransactionObject).Tables[0];
                 
                }
                else
                {
                    dt = db.ExecuteDataSet(cmd).Tables[0];
                }

                return dt;
            }
            catch (Exception exc)
            {
                // Wrapping keeps the original error as the inner exception, so a missing table or
                // a closed transaction can still be told apart.
                string sMessage = string.Format("Failed to load venue details from database.\nReason: {0}", exc.Message);
                throw new Exception(sMessage, exc);
            }
        }


        /// <summary>
        /// Gets the data set for Ancillary prizes.
        /// </summary>
        /// <returns>DataSet for Ancillary.</returns>
        public System.Data.DataTable getAncillaryPrizeDetails(TransactionManager transactionManager)
        {

            // Unlike its neighbours this method has no try/catch, so a closed transaction surfaces
            // as the raw DataException, and database or missing-table errors reach the caller
            // without a wrapping message.
            System.Data.DataTable dt = null;
            Microsoft.Practices.EnterpriseLibrary.Data.Database db = transactionManager != null ? transactionManager.Database : Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
            System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("spGetAncillaryPrizeDescription");
            // This procedure takes @QuotationId in this casing, unlike the @quatationId readers
            // above.
            db.AddInParameter(cmd, "@QuotationId", System.Data.DbType.Int32, quotationId);
            if (transactionManager != null)
            {
                if (!transactionManager.IsOpen)
                {
                    throw new System.Data.DataException("Transaction must be open before executing a query.");
                }
                // With no result set, Tables[0] throws straight to the caller because nothing here
                // catches it.
                dt = db.ExecuteDataSet(cmd, transactionManager.TransactionObject).Tables[0];
               
            }
            else
            {
                dt = db.ExecuteDataSet(cmd).Tables[0];
            }

            // Returns the first table of ancillary prize descriptions for the quotation, which may
            // hold zero rows.
            return dt;
        }

        /// <summary>
        /// Gets the data set for hole and length details.
        /// </summary>
        /// <returns>DataSet for Hole and Length Details.</returns>
        public System.Data.DataTable getHoleAndLengthDetails(TransactionManager transactionManager)
        {

            // Reads the hole numbers and lengths for the quotation in the same way as the other
            // single-table readers.
            System.Data.DataTable dt = null;
            try
            {
                Microsoft.Practices.EnterpriseLibrary.Data.Database db = transactionManager != null ? transactionManager.Database : Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("spGetHoleAndLengthDetails");
                db.AddInParameter(cmd, "@quatationId", System.Data.DbType.Int32, quotationId);
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new System.Data.DataException("Transaction must be open before executing a query.");
                    }
                    // Inside a transaction this read can see rows written earlier in the same
                    // transaction, such as those from
                    // UpdateAdditionalQuestionsDetailsByQuatationId.
                    dt = db.ExecuteDataSet(cmd, transactionManager.TransactionObject).Tables[0];
                 
                }
                else
                {
                    dt = db.ExecuteDataSet(cmd).Tables[0];
                }

                return dt;
            }
            catch (Exception exc)
            {
                // Any failure, including an empty result-set list, reaches the caller as this
                // wrapped exception.
                string sMessage = string.Format("Failed to load Hole and length details from database.\nReason: {0}", exc.Message);
                throw new Exception(sMessage, exc);
            }
        }

        /// <summary>
        /// Gets the data set for payment screen details.
        /// </summary>
        /// <returns>DataSet for payment screen.</returns>
        public System.Data.DataSet getPaymentScreenDetails(TransactionManager transactionManager)
        {

            // This empty DataSet is replaced by the one from ExecuteDataSet on success, and the
            // method throws on failure, so callers never receive this first instance.
            System.Data.DataSet ds = new System.Data.DataSet();
            try
            {
                Microsoft.Practices.EnterpriseLibrary.Data.Database db = transactionManager != null ? transactionManager.Database : Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("spGetPaymentScreenDetails");
                // Same @quatationId spelling as the other screen readers; the name must match the
                // procedure's parameter exactly.
                db.AddInParameter(cmd, "@quatationId", System.Data.DbType.Int32, quotationId);
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new System.Data.DataException("Transaction must be open before executing a query.");
                    }
                    // The whole DataSet is returned, not Tables[0], so the payment screen can read
                    // several result sets in the order the procedure emits them; the table count
                    // is not checked here.
                    ds = db.ExecuteDataSet(cmd, transactionManager.TransactionObject);
                  
                }
                else
                {
                    ds = db.ExecuteDataSet(cmd);
                }

                return ds;
            }
            catch (Exception exc)
            {
                // The original error stays available as the inner exception of the wrapped one.
                string sMessage = string.Format("Failed to payment screen details from database.\nReason: {0}", exc.Message);
                throw new Exception(sMessage, exc);
            }
        }

        /// <summary>
        /// Update Additional Question Details
        /// </summary>
        /// <returns>void</returns>
        public void UpdateAdditionalQuestionsDetailsByQuatationId(TransactionManager transactionManager)
        {
            // Writes event, venue and per-hole details in one procedure call; eventQuestionObj and
            // holeInOneObj must both be set, or reading their fields throws
            // NullReferenceException, which the catch then wraps.
            try
            {
                Microsoft.Practices.EnterpriseLibrary.Data.Database db = transactionManager != null ? transactionManager.Database : Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("spUpdateAdditionalQuestionsDetails");
                // The quotation id is read from this object while every other value comes from the
                // two child objects.
                db.AddInParameter(cmd, "@QuotationId", System.Data.DbType.Int32, this.quotationId);
                db.AddInParameter(cmd, "@EventName", System.Data.DbType.String, eventQuestionObj.eventName);
                db.AddInParameter(cmd, "@VenueName", System.Data.DbType.String, eventQuestionObj.venueName);
                db.AddInParameter(cmd, "@Address1", System.Data.DbType.String, eventQuestionObj.venueAddress1);
                db.AddInParameter(cmd, "@Address2", System.Data.DbType.String, eventQuestionObj.venueAddress2);
                db.AddInParameter(cmd, "@Address3", System.Data.DbType.String, eventQuestionObj.venueAddress3);
                db.AddInParameter(cmd, "@City", System.Data.DbType.String, eventQuestionObj.venueCity);
                db.AddInParameter(cmd, "@Country", System.Data.DbType.String, eventQuestionObj.venueCounty);
                db.AddInParameter(cmd, "@PostCode", System.Data.DbType.String, eventQuestionObj.venuePostcode);
                // The venue country goes as an integer id, separate from the text address fields
                // above it.
                db.AddInParameter(cmd, "@VenueCountryId", System.Data.DbType.Int32, eventQuestionObj.venueCountryId);

                // Five hole slots are always sent, each with number, length, ancillary prize id
                // and prize value, giving twenty hole parameters whether or not every slot was
                // filled.
                db.AddInParameter(cmd, "@HoleNumber1", System.Data.DbType.Int32, holeInOneObj.Hole1HoleNumber);
                db.AddInParameter(cmd, "@HoleNumber2", System.Data.DbType.Int32, holeInOneObj.Hole2HoleNumber);
                db.AddInParameter(cmd, "@HoleNumber3", System.Data.DbType.Int32, holeInOneObj.Hole3HoleNumber);
                db.AddInParameter(cmd, "@HoleNumber4", System.Data.DbType.Int32, holeInOneObj.Hole4HoleNumber);
                db.AddInParameter(cmd, "@HoleNumber5", System.Data.DbType.Int32, holeInOneObj.Hole5HoleNumber);

                // Lengths are bound as Int32, so the object's values for each slot must fit a
                // 32-bit integer.
                db.AddInParameter(cmd, "@HoleLength1", System.Data.DbType.Int32, holeInOneObj.Hole1HoleLenght);
                db.AddInParameter(cmd, "@HoleLength2", System.Data.DbType.Int32, holeInOneObj.Hole2HoleLenght);
                db.AddInParameter(cmd, "@HoleLength3", System.Data.DbType.Int32, holeInOneObj.Hole3HoleLenght);
                db.AddInParameter(cmd, "@HoleLength4", System.Data.DbType.Int32, holeInOneObj.Hole4HoleLenght);
                db.AddInParameter(cmd, "@HoleLength5", System.Data.DbType.Int32, holeInOneObj.Hole5HoleLenght);

                // One ancillary prize id per hole slot, matched by position to the hole numbers
                // above.
                db.AddInParameter(cmd, "@Hole1AncillaryPrizeId", System.Data.DbType.Int32, holeInOneObj.Hole1AncillaryPrizeId);
                db.AddInParameter(cmd, "@Hole2AncillaryPrizeId", System.Data.DbType.Int32, holeInOneObj.Hole2AncillaryPrizeId);
                db.AddInParameter(cmd, "@Hole3AncillaryPrizeId", System.Data.DbType.Int32, holeInOneObj.Hole3AncillaryPrizeId);
                db.AddInParameter(cmd, "@Hole4AncillaryPrizeId", System.Data.DbType.Int32, holeInOneObj.Hole4AncillaryPrizeId);
                db.AddInParameter(cmd, "@Hole5AncillaryPrizeId", System.Data.DbType.Int32, holeInOneObj.Hole5AncillaryPrizeId);

                // Prize values are bound as strings, so whatever text the object holds reaches the
                // procedure unparsed.
                db.AddInParameter(cmd, "@Hole1AncillaryPrizeValue", System.Data.DbType.String, holeInOneObj.Hole1PrizeValue);
                db.AddInParameter(cmd, "@Hole2AncillaryPrizeValue", System.Data.DbType.String, holeInOneObj.Hole2PrizeValue);
                db.AddInParameter(cmd, "@Hole3AncillaryPrizeValue", System.Data.DbType.String, holeInOneObj.Hole3PrizeValue);
                db.AddInParameter(cmd, "@Hole4AncillaryPrizeValue", System.Data.DbType.String, holeInOneObj.Hole4PrizeValue);
                db.AddInParameter(cmd, "@Hole5AncillaryPrizeValue", System.Data.DbType.String, holeInOneObj.Hole5PrizeValue);
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new System.Data.DataException("Transaction must be open before executing a query.");
                    }
                    // The returned DataSet is discarded; the update's effect is visible only in
                    // the database, within the transaction when one is given.
                    db.ExecuteDataSet(cmd, transactionManager.TransactionObject);
              
                }
                else
                {
                    db.ExecuteDataSet(cmd);
                }

            }
            catch (Exception exc)
            {
                // The wrapped message covers every failure in this method, from a null child
                // object to a procedure error.
                string sMessage = string.Format("Failed to update Additionals questions details.\nReason: {0}", exc.Message);
                throw new Exception(sMessage, exc);
            }
        }

        /// <summary>
        /// Gets the data set for sign delivery details.
        /// </summary>
        /// <returns>DataSet for sign delivery details.</returns>
        public System.Data.DataTable getSignDeliveryDetails(TransactionManager transactionManager)
        {

            // Reads the sign delivery details for the quotation and returns the first result
            // table.
            System.Data.DataTable dt = null;
            try
            {
                Microsoft.Practices.EnterpriseLibrary.Data.Database db = transactionManager != null ? transactionManager.Database : Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("spGetSignDeliveryDetails");
                db.AddInParameter(cmd, "@quatationId", System.Data.DbType.Int32, quotationId);
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new System.Data.DataException("Transaction must be open before executing a query.");
                    }
                    // An empty result-set list throws on Tables[0] and is reported through the
                    // wrapped exception below.
                    dt = db.ExecuteDataSet(cmd, transactionManager.TransactionObject).Tables[0];
                  
                }
                else
                {
                    dt = db.ExecuteDataSet(cmd).Tables[0];
                }

                return dt;
            }
            catch (Exception exc)
            {
                // The caller receives the original error as InnerException of this one.
                string sMessage = string.Format("Failed to load sign delivery details from database.\nReason: {0}", exc.Message);
                throw new Exception(sMessage, exc);
            }
        }



        /// <summary>
        /// GetCertificateDetailsByQuotationId method gets the certificate details based on given quotation Id
        /// </summary>
        /// <returns>Returns certificate details</returns>
        public System.Data.DataTable GetCertificateDetailsByQuotationId(TransactionManager transactionManager)
        {


            // Returns the first table of certificate details for the quotation held in
            // quotationId.
            System.Data.DataTable dt = null;
            try
            {
                Microsoft.Practices.EnterpriseLibrary.Data.Database db = transactionManager != null ? transactionManager.Database : Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("spGetCertificateDetailsByQuotationId");
                // This procedure takes @QuotationId in this casing, not the @quatationId spelling
                // used by the screen readers.
                db.AddInParameter(cmd, "@QuotationId", System.Data.DbType.Int32, quotationId);
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new System.Data.DataException("Transaction must be open before executing a query.");
                    }
                    // Only the first result set is kept; a procedure returning no sets makes this
                    // line throw and the catch wrap it.
                    dt = db.ExecuteDataSet(cmd, transactionManager.TransactionObject).Tables[0];
                    
                }
                else
                {
                    dt = db.ExecuteDataSet(cmd).Tables[0];
                }

                return dt;
            }
            catch (Exception exc)
            {
                string sMessage = string.Format("Failed to load sign delivery details from database.\nReason: {0}", exc.Message);
                throw new Exception(sMessage, exc);
            }
        }


        /// <summary>
        /// SignDeliveryDetails method saves the sign delivery address 
        /// </summary>
        /// <returns>void</returns>
        public void SignDeliveryDetails(TransactionManager transactionManager)
        {
            // Saves the delivery address and insured details from objPaymentCustomer against this
            // quotation; objPaymentCustomer must be set first, or a NullReferenceException is
            // wrapped by the catch.
            try
            {
                Microsoft.Practices.EnterpriseLibrary.Data.Database db = transactionManager != null ? transactionManager.Database : Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("spSignDeliveryDetails");
                db.AddInParameter(cmd, "@QuotationId", System.Data.DbType.Int32, this.quotationId);
                // Named parameters bind by exact name, so @ComapnyName must stay as written to
                // match the procedure.
                db.AddInParameter(cmd, "@ComapnyName", System.Data.DbType.String, objPaymentCustomer.CompanyName);
                db.AddInParameter(cmd, "@Address1", System.Data.DbType.String, objPaymentCustomer.Address1);
                db.AddInParameter(cmd, "@Address2", System.Data.DbType.String, objPaymentCustomer.Address2);
                db.AddInParameter(cmd, "@Address3", System.Data.DbType.String, objPaymentCustomer.Address3);
                db.AddInParameter(cmd, "@City", System.Data.DbType.String, objPaymentCustomer.City);
                db.AddInParameter(cmd, "@Country", System.Data.DbType.String, objPaymentCustomer.County);
                db.AddInParameter(cmd, "@PostCode", System.Data.DbType.String, objPaymentCustomer.PostCode);
                // Here @OtherCountry carries the integer CountryId, while
                // UpdateSignDeliveryDetails binds the same name to the string otherSignCountry;
                // each call must match its own procedure's parameter type.
                db.AddInParameter(cmd, "@OtherCountry", System.Data.DbType.Int32, objPaymentCustomer.CountryId);

                // Business type and FSA status are bound as 16-bit integers, so their values must
                // fit that range.
                db.AddInParameter(cmd, "@InsuredBusinessTypes", System.Data.DbType.Int16, objPaymentCustomer.InsuredBusinessType);
                db.AddInParameter(cmd, "@InsuredFSAStatus", System.Data.DbType.Int16, objPaymentCustomer.InsuredFSAStatus);
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new System.Data.DataException("Transaction must be open before executing a query.");
                    }
                    // No result is read back; the save's success is shown only by the absence of
                    // an exception.
                    db.ExecuteDataSet(cmd, transactionManager.TransactionObject);
                 
                }
                else
                {
                    db.ExecuteDataSet(cmd);
                }

            }
            catch (Exception exc)
            {
                // The wrapped exception keeps the original database error as its inner exception.
                string sMessage = string.Format("Failed to Save sign delivery details.\nReason: {0}", exc.Message);
                throw new Exception(sMessage, exc);
            }
        }

        /// <summary>
        /// UpdateSignDeliveryDetails method updates the sign delivery address 
        /// </summary>
        /// <returns>void</returns>
        public void UpdateSignDeliveryDetails(TransactionManager transactionManager)
        {
            // Updates the sign delivery address and also sends contact name, telephone and the
            // completion flag, unlike the save above, which sends insured details instead.
            try
            {
                Microsoft.Practices.EnterpriseLibrary.Data.Database db = transactionManager != null ? transactionManager.Database : Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("spUpdateSignDeliveryDetails");
                db.AddInParameter(cmd, "@QuotationId", System.Data.DbType.Int32, this.quotationId);
                db.AddInParameter(cmd, "@ComapnyName", System.Data.DbType.String, objPaymentCustomer.CompanyName);
                db.AddInParameter(cmd, "@Address1", System.Data.DbType.String, objPaymentCustomer.Address1);
                db.AddInParameter(cmd, "@Address2", System.Data.DbType.String, objPaymentCustomer.Address2);
                db.AddInParameter(cmd, "@Address3", System.Data.DbType.String, objPaymentCustomer.Address3);
                db.AddInParameter(cmd, "@City", System.Data.DbType.String, objPaymentCustomer.City);
                db.AddInParameter(cmd, "@Country", System.Data.DbType.String, objPaymentCustomer.County);
                db.AddInParameter(cmd, "@PostCode", System.Data.DbType.String, objPaymentCustomer.PostCode);
                // @OtherCountry is bound as a string here, unlike the integer binding in
                // SignDeliveryDetails.
                db.AddInParameter(cmd, "@OtherCountry", System.Data.DbType.String, objPaymentCustomer.otherSignCountry);
                db.AddInParameter(cmd, "@ContactName", System.Data.DbType.String, objPaymentCustomer.contactName);
                db.AddInParameter(cmd, "@ContactTelephone", System.Data.DbType.String, objPaymentCustomer.contactTelephone);
                // IsSignOrderCompleted is read from this object, not from objPaymentCustomer, so
                // both must be prepared before the call.
                db.AddInParameter(cmd, "@IsSignOrderCompleted", System.Data.DbType.Boolean, this.IsSignOrderCompleted);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new System.Data.DataException("Transaction must be open before executing a query.");
                    }
                    // The returned DataSet is ignored; only the update in the database matters.
                    db.ExecuteDataSet(cmd, transactionManager.TransactionObject);
             
                }
                else
                {
                    db.ExecuteDataSet(cmd);
                }

            }
            catch (Exception exc)
            {
                // Failures reach the caller wrapped, with the original exception preserved inside.
                string sMessage = string.Format("Failed to update sign delivery details.\nReason: {0}", exc.Message);
                throw new Exception(sMessage, exc);
            }
        }

        /// <summary>
        /// Records whether the sign upgrade was chosen, with its cost and sign pack version, all
        /// taken from properties of this object.
        /// </summary>
        public void UpdateUpgradeSignFlagByQuotationId(TransactionManager transactionManager)
        {
            try
            {
                Microsoft.Practices.EnterpriseLibrary.Data.Database db = transactionManager != null ? transactionManager.Database : Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("spUpdateUpgradeSignFlag");
                db.AddInParameter(cmd, "@QuotationId", System.Data.DbType.Int32, this.quotationId);
                db.AddInParameter(cmd, "@IsUpgrade", System.Data.DbType.Boolean, this.IsUpgradeSignChecked);
                // SignCost is sent as Decimal, so the amount keeps exact decimal precision rather
                // than floating-point rounding.
                db.AddInParameter(cmd, "@SignCost", System.Data.DbType.Decimal, this.SignCost);
                // The sign pack version id goes with the flag and cost in the same call, so all
                // three are written together.
                db.AddInParameter(cmd, "@SignPackVersionId", System.Data.DbType.Int32, this.SignPackageVersionId);
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new System.Data.DataException("Transaction must be open before executing a query.");
                    }
                    // Runs inside the given transaction when one is supplied, so it commits or
                    // rolls back with the caller's other writes.
                    db.ExecuteDataSet(cmd, transactionManager.TransactionObject);
                 
                }
                else
                {
                    db.ExecuteDataSet(cmd);
                }
            }
            catch (Exception exc)
            {
                // The wrapped message keeps the original failure as InnerException.
                string sMessage = string.Format("Failed to update upgrade sign flag.\nReason: {0}", exc.Message);
                throw new Exception(sMessage, exc);
            }
        }

        /// <summary>
        /// Returns the first result table of the hole-in-one procedure, or null when the procedure
        /// returns no result set, unlike the readers above, which throw in that case.
        /// </summary>
        public System.Data.DataTable GetHoleInOneDetails(TransactionManager transactionManager)
        {
            System.Data.Common.DbConnection con = null;
            // Stays null when the result has no tables, and that null is what the method returns.
            System.Data.DataTable holeInOneTable = null;
            try
            {

                Microsoft.Practices.EnterpriseLibrary.Data.Database db = transactionManager != null ? transactionManager.Database : Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("spGetHoleInOneDetails");
                db.AddInParameter(cmd, "@QuotationId", System.Data.DbType.Int32, quotationId);
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new System.Data.DataException("Transaction must be open before executing a query.");
                    }
                    // A table count of zero skips the assignment and leaves holeInOneTable null,
                    // so callers must test for null before reading rows.
                    if (db.ExecuteDataSet(cmd, transactionManager.TransactionObject).Tables.Count > 0)
                    {
                        holeInOneTable = db.ExecuteDataSet(cmd, transactionManager.TransactionObject).Tables[0];
                    }
                  
                }
                else
                {
                    if (db.ExecuteDataSet(cmd).Tables.Count > 0)
                    {
                        holeInOneTable = db.ExecuteDataSet(cmd).Tables[0];
                    }
                }

                // Either a table, possibly with zero rows, or null for no result set.
                return holeInOneTable;
            }
            catch (Exception exc)
            {
                // throw exc rethrows the same exception object without wrapping, so callers see
                // its original type and message, but its stack trace restarts at this line.
                throw exc;
            }
            finally
            {
                if (con != null)
                {
                    con.Close();
                    con = null;
                }
            }
        }

        /// <summary>
        /// Gets the data table with the upgrade flag.
        /// </summary>
        /// <returns>DataTable with the upgrade flag.</returns>
        public System.Data.DataTable getIsUpgradeFlag(TransactionManager transactionManager)
        {

            // Reads the upgrade flag for the quotation and returns the first table; the caller
            // reads the flag value from that table's rows.
            System.Data.DataTable dt = null;
            try
            {
                Microsoft.Practices.EnterpriseLibrary.Data.Database db = transactionManager != null ? transactionManager.Database : Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("spGetIsUpgradeFlag");
                // This procedure takes @QuotationId in this casing.
                db.AddInParameter(cmd, "@QuotationId", System.Data.DbType.Int32, quotationId);
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new System.Data.DataException("Transaction must be open before executing a query.");
                    }
                    // With no result set, Tables[0] throws and the catch below wraps the error.
                    dt = db.ExecuteDataSet(cmd, transactionManager.TransactionObject).Tables[0];
               

                }
                else
                {
                    dt = db.ExecuteDataSet(cmd).Tables[0];
                }

                // An empty table is returned rather than null when no row matches the quotation.
                return dt;
            }
            catch (Exception exc)
            {
                string sMessage = string.Format("Failed to load venue details from database.\nReason: {0}", exc.Message);
                throw new Exception(sMessage, exc);
            }
        }

        /// <summary>
        /// Saves the upgrade sign order for this quotation: prize text, sponsor name, image path,
        /// logo and image file names, upgrade-pack flag and creation date, all from this object's
        /// properties.
        /// </summary>
        public void SaveUpgradeSignOrder(TransactionManager transactionManager)
        {
            try
            {
                Microsoft.Practices.EnterpriseLibrary.Data.Database db = transactionManager != null ? transactionManager.Database : Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("spSaveUpgradeSignOrder");
                db.AddInParameter(cmd, "@QuotationId", System.Data.DbType.Int32, this.quotationId);
                db.AddInParameter(cmd, "@PrizeDescription", System.Data.DbType.String, this.UpgradeSignPrizeDescription);
                db.AddInParameter(cmd, "@SponsorsName", System.Data.DbType.String, this.UpgradeSignSponsorsName);
                // Only the path and file names are stored; the image files themselves are not read
                // or written here.
                db.AddInParameter(cmd, "@SponsorsImagePath", System.Data.DbType.String, this.UpgradeSignSponsorsImagesPath);
                db.AddInParameter(cmd, "@SponsorsLogoFileName", System.Data.DbType.String, this.UpgradeSignSponsorsLogoFileName);
                db.AddInParameter(cmd, "@SponsorsImageFileName", System.Data.DbType.String, this.UpgradeSignSponsorsImageFileName);
                db.AddInParameter(cmd, "@IsUpgradeSignPack", System.Data.DbType.Boolean, this.IsUpgradeSignPack);
                // UpgradeSignCreatedDate is sent as it stands; this method does not stamp the
                // current time, so the caller must set it.
                db.AddInParameter(cmd, "@CreatedDate", System.Data.DbType.DateTime, this.UpgradeSignCreatedDate);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new System.Data.DataException("Transaction must be open before executing a query.");
                    }
                    // The returned DataSet is dropped; success shows only as the absence of an
                    // exception.
                    db.ExecuteDataSet(cmd, transactionManager.TransactionObject);
                  
                }
                else
                {
                    db.ExecuteDataSet(cmd);
                }

            }
            catch (Exception exc)
            {
                // Any failure, including a closed transaction, arrives as this wrapped exception
                // with the original inside.
                string sMessage = string.Format("Failed to Save upgrade sign order details.\nReason: {0}", exc.Message);
                throw new Exception(sMessage, exc);
            }
        }
    }
}
