/*
 * Saves quotation flags and quotation details by calling stored procedures, each fed with values
 * held on this QuestionTransaction. Every method follows the same path: choose a Database, build a
 * stored-procedure command, add parameters from the instance's fields, then execute it. A passed
 * TransactionManager supplies the Database and transaction and must already be open; with no
 * manager, a Database is built from the configured connection name and the call runs outside any
 * caller transaction. Any failure, including the closed-manager check, is rethrown as a plain
 * Exception with a method-specific message and the original as InnerException. The two quotation
 * saves return the id from an output parameter, or -1 when none comes back.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using System;
using System.Data;
using System.Data.Common;
using HoleInOneCommon.Utils;

namespace HoleInOneCommon.DataObjects
{
    public partial class QuestionTransaction
    {
        /// <summary>
        /// Backing field for isExpired; no method in this file reads or writes it, so it only
        /// carries whatever callers assign.
        /// </summary>
        private bool? _isExpired;
        /// <summary>
        /// Backing field for eventDate; like _isExpired, none of the save methods here send it to
        /// the database.
        /// </summary>
        private DateTime _eventDate;

        #region Properties
        /// <summary>
        /// isExpired is nullable, so a null value means "not set", distinct from false.
        /// </summary>
        public bool? isExpired
        {
            get { return _isExpired; }
            set { this._isExpired = value; }
        }

        /// <summary>
        /// eventDate is a non-nullable DateTime, so an unset value reads as DateTime.MinValue.
        /// </summary>
        public DateTime eventDate
        {
            get { return _eventDate; }
            set { this._eventDate = value; }
        }

        #endregion

        /// <summary>
        /// Saving CancelQuote value data in the database.
        /// </summary>
        public void SaveCancelQuoteValue(TransactionManager transactionManager)
        {
            // The try also covers choosing the Database, so a failure while creating it surfaces
            // wrapped with this method's message too.
            try
            {
                Database database = null;
                // Using the manager's own Database keeps the command on the same connection as the
                // manager's TransactionObject, which the transactional ExecuteDataSet call below
                // needs.
                if (transactionManager != null)
                {
                    database = transactionManager.Database;
                }
                else
                {
                    // With no manager, a new Database is created from
                    // ProgConstants.HoleInOneDbConnection on each call, and the procedure runs on
                    // its own rather than inside a caller's unit of work.
                    database = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                }

                DbCommand dbCommand = database.GetStoredProcCommand("spSaveCancelQuoteValue");

                // The cancel-quote flag is keyed by the numeric quotationId, whereas the offline
                // payment saves further down key by quotationNo.
                database.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, quotationId);
                database.AddInParameter(dbCommand, "@IsCancelQuote", DbType.Boolean, isCancelQuote);

                if (transactionManager != null)
                {
                    // The open check runs only after the command is built, and the DataException
                    // it throws is caught by the catch below, so callers receive a generic
                    // Exception whose InnerException is this DataException.
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    // ExecuteDataSet is used although the returned DataSet is discarded; any rows
                    // the procedure returns are dropped and only its side effects count.
                    database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                }
                else
                {
                    database.ExecuteDataSet(dbCommand);
                }
            }
            catch (Exception e)
            {
                // Only e.Message goes into the new text; the full original exception, with its
                // stack trace, travels as the inner exception.
                string message = String.Format("Failed to Save SaveCancelQuoteValue Details in the database.\nReason: {0}", e.Message);
                throw new Exception(message, e);
            }
        }

        /// <summary>
        /// Saving offline payment data in the database.
        /// </summary>
        public void SaveOfflinePaymentDetails(TransactionManager transactionManager)
        {
            try
            {
                Database database = null;
                if (transactionManager != null)
                {
                    // Same manager-or-factory choice as SaveCancelQuoteValue, so this save can
                    // join another save's transaction when both get the same manager.
                    database = transactionManager.Database;
                }
                else
                {
                    database = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                }

                DbCommand dbCommand = database.GetStoredProcCommand("spSaveOfflinePaymentCheckboxValue");

                // This procedure locates the quotation by its number string, not by quotationId.
                database.AddInParameter(dbCommand, "@QuotationNo", DbType.String, quotationNo);
                database.AddInParameter(dbCommand, "@IsOfflinePayment", DbType.Boolean, isOfflinePayment);
                // IsUpgradeSignChecked is also sent by SaveOfflineUpgradePaymentDetails, so both
                // procedures receive the same value from this instance.
                database.AddInParameter(dbCommand, "@IsUpgradeSignChecked", DbType.Boolean, IsUpgradeSignChecked);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        // Same closed-transaction guard as above; it is rewrapped by the catch
                        // with this method's message.
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                }
                else
                {
                    database.ExecuteDataSet(dbCommand);
                }
            }
            catch (Exception e)
            {
                string message = String.Format("Failed to Save offline payment checkbox Details in the database.\nReason: {0}", e.Message);
                throw new Exception(message, e);
            }
        }

        /// <summary>
        /// Saving cancel checkbox value in the database.
        /// </summary>
        public void SaveCancelSignOrderDetails(TransactionManager transactionManager)
        {
            try
            {
                Database database = null;
                if (transactionManager != null)
                {
                    database = transactionManager.Database;
                }
                else
                {
                    database = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                }

                // Writes the cancel checkbox flag IsCancel, keyed by quotationId like
                // SaveCancelQuoteValue but through a different procedure and parameter.
                DbCommand dbCommand = database.GetStoredProcCommand("spSaveCancelCheckboxValue");

                database.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, quotationId);
                database.AddInParameter(dbCommand, "@isCancel", DbType.Boolean, IsCancel);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                }
                else
                {
                    database.ExecuteDataSet(dbCommand);
                }
            }
            catch (Exception e)
            {
                // The message wording is the same as in SaveOfflinePaymentDetails; the inner
                // exception's stack trace shows which of the two methods raised it.
                string message = String.Format("Failed to Save offline payment checkbox Details in the database.\nReason: {0}", e.Message);
                throw new Exception(message, e);
            }
        }

        /// <summary>
        /// Saving offlineupgradepayment data in the database.
        /// </summary>
        public void SaveOfflineUpgradePaymentDetails(TransactionManager transactionManager)
        {
            try
            {
                Database database = null;
                if (transactionManager != null)
                {
                    database = transactionManager.Database;
                }
                else
                {
                    database = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                }

                DbCommand dbCommand = database.GetStoredProcCommand("spSaveOfflineUpgradePayment");

                database.AddInParameter(dbCommand, "@QuotationNo", DbType.String, quotationNo);
                database.AddInParameter(dbCommand, "@IsOfflineUpgradePayment", DbType.Boolean, isOfflineUpgradePayment);
                // The approving underwriter goes in as a string alongside the upgrade flag, keyed
                // by quotationNo.
                database.AddInParameter(dbCommand, "@ApprovedUnderwriter", DbType.String, underwriterOfflineUpgradeApproved);
                database.AddInParameter(dbCommand, "@IsUpgradeSignChecked", DbType.Boolean, IsUpgradeSignChecked);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    // Runs inside the manager's transaction, so the write commits or rolls back
                    // with whatever else the caller did on that manager.
                    database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                }
                else
                {
                    database.ExecuteDataSet(dbCommand);
                }
            }
            catch (Exception e)
            {
                string message = String.Format("Failed to Save offline upgrade payment checkbox Details in the database.\nReason: {0}", e.Message);
                throw new Exception(message, e);
            }
        }

        /// <summary>
        /// Saving Quotation Details data in the database.
        /// </summary>
        public int SaveQuotationDetails(TransactionManager transactionManager)
        {
            // The local quotationId hides the class member of the same name, so this method never
            // updates the instance's quotationId; the caller has to store the returned value
            // itself.
            int quotationId = -1;
            try
            {
                Database database = null;
                if (transactionManager != null)
                {
                    database = transactionManager.Database;
                }
                else
                {
                    database = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                }

                // All cover sections are sent in one call: public, employer, property and
                // cancellation liability plus non-appearance, each with its flag and, where
                // present, its group.
                DbCommand dbCommand = database.GetStoredProcCommand("spSaveQuotationDetails");

                database.AddInParameter(dbCommand, "@QuotationNo", DbType.String, quotationNo);
                database.AddInParameter(dbCommand, "@CopiedFrom", DbType.String, copiedFrom);
                database.AddInParameter(dbCommand, "@AssignedTo", DbType.Guid, assignedToGuid);
                database.AddInParameter(dbCommand, "@PolicyMasterId", DbType.Int32, policyMasterId);
                database.AddInParameter(dbCommand, "@UserId", DbType.Guid, userIdGuid);
                database.AddInParameter(dbCommand, "@QuoteDate", DbType.DateTime, quoteDate);
                database.AddInParameter(dbCommand, "@QuoteValidDate", DbType.DateTime, quoteValidDate);
                database.AddInParameter(dbCommand, "@PublicLiabilityGroup", DbType.Int32, publicLiabilityGroup);
                database.AddInParameter(dbCommand, "@EmployerLiabilityGroup", DbType.Int32, employerLiabilityGroup);
                database.AddInParameter(dbCommand, "@PropertyLiabilityGroup", DbType.Int32, propertyLiabilityGroup);
                database.AddInParameter(dbCommand, "@CancellationLiabilityGroup", DbType.Int32, cancellationLiabilityGroup);
                database.AddInParameter(dbCommand, "@IsPublicLiability", DbType.Boolean, isPublicLiability);
                database.AddInParameter(dbCommand, "@IsEmployerLiability", DbType.Boolean, isEmployerLiability);
                database.AddInParameter(dbCommand, "@IsPropertyLiability ", DbType.Boolean, isPropertyLiability);
                database.AddInParameter(dbCommand, "@IsCancellation", DbType.Boolean, isCancellation);
                database.AddInParameter(dbCommand, "@IsNonAppearance", DbType.Boolean, isNonAppearance);
                // The four question objects (public, employer, cancellation and property) are
                // dereferenced with no null checks, so all of them must be set before this is
                // called; a null one raises NullReferenceException, which the catch rewraps.
                database.AddInParameter(dbCommand, "@PublicLiabilityLevelOfCover", DbType.String, publicLiabilityQuestionObj.publicLiabilitySumInsured);
                database.AddInParameter(dbCommand, "@PublicLiabilityExcess", DbType.Decimal, publicLiabilityQuestionObj.publicLiabilityExcessPremium);
                database.AddInParameter(dbCommand, "@PublicLiabilityInsurancePremium ", DbType.Decimal, publicLiabilityQuestionObj.publicLiabilityPremium);
                // Employer level of cover is sent as a string, like the public liability one,
                // while the cancellation and property levels of cover are sent as decimals.
                database.AddInParameter(dbCommand, "@EmpoyerLiabilityLevelOfCover", DbType.String, employerLiabilityQuestionObj.sumInsured);
                database.AddInParameter(dbCommand, "@EmpoyerLiabilityExcess", DbType.Decimal, employerLiabilityQuestionObj.excessPremium);
                database.AddInParameter(dbCommand, "@EmployerLiabilityInsurancePremium ", DbType.Decimal, employerLiabilityQuestionObj.premium);
                database.AddInParameter(dbCommand, "@CancellationSumInsured", DbType.Decimal, cancellationLiabilityQuestionObj.sumInsured);
                database.AddInParameter(dbCommand, "@CancellationPremium ", DbType.Decimal, cancellationLiabilityQuestionObj.cancellationPremium);
                database.AddInParameter(dbCommand, "@NonAppearancePremium ", DbType.Decimal, cancellationLiabilityQuestionObj.nonAppearancePremium);
                // Each property item contributes three values in the same order, level of cover,
                // excess and premium, read from propertyLiabilityQuestionObj.
                database.AddInParameter(dbCommand, "@AudioVisualLevelofCover", DbType.Decimal, propertyLiabilityQuestionObj.audioVisualAggregate);
                database.AddInParameter(dbCommand, "@AudioVisualExcess ", DbType.Decimal, propertyLiabilityQuestionObj.audioVisualExcees);
                database.AddInParameter(dbCommand, "@AudioVisualPremium ", DbType.Decimal, propertyLiabilityQuestionObj.audioVisualPremium);
                database.AddInParameter(dbCommand, "@TemporaryStructureLevelofCover", DbType.Decimal, propertyLiabilityQuestionObj.temporaryStructure);
                database.AddInParameter(dbCommand, "@TemporaryStructureExcess ", DbType.Decimal, propertyLiabilityQuestionObj.temporaryStructureExcees);
                database.AddInParameter(dbCommand, "@TemporaryStructurePremium ", DbType.Decimal, propertyLiabilityQuestionObj.temporaryStructurePremium);
                database.AddInParameter(dbCommand, "@FurnishingLevelofCover", DbType.Decimal, propertyLiabilityQuestionObj.furnishing);
                database.AddInParameter(dbCommand, "@FurnishingExcess ", DbType.Decimal, propertyLiabilityQuestionObj.furnishingExcees);
                database.AddInParameter(dbCommand, "@FurnishingPremium ", DbType.Decimal, propertyLiabilityQuestionObj.furnishingPremium);
                database.AddInParameter(dbCommand, "@MiscellaneousLevelofCover", DbType.Decimal, propertyLiabilityQuestionObj.miscillaneousProperty);
                database.AddInParameter(dbCommand, "@MiscellaneousExcess", DbType.Decimal, propertyLiabilityQuestionObj.miscellaniousExcees);
                database.AddInParameter(dbCommand, "@MiscellaneousPremium", DbType.Decimal, propertyLiabilityQuestionObj.miscellaniousPremium);
                database.AddInParameter(dbCommand, "@BasicCashLevelofCover", DbType.Decimal, propertyLiabilityQuestionObj.basicCashValue);
                database.AddInParameter(dbCommand, "@BasicCashExcess", DbType.Decimal, propertyLiabilityQuestionObj.basicCashExcees);
                database.AddInParameter(dbCommand, "@BasicCashPremium", DbType.Decimal, propertyLiabilityQuestionObj.basicCashPremium);
                database.AddInParameter(dbCommand, "@AdditionalCashLevelofCover", DbType.Decimal, propertyLiabilityQuestionObj.additionalCashValue);
                database.AddInParameter(dbCommand, "@AdditionalCashExcess", DbType.Decimal, propertyLiabilityQuestionObj.additionalCashExcees);
                database.AddInParameter(dbCommand, "@AdditionalCashPremium", DbType.Decimal, propertyLiabilityQuestionObj.additionalCashPremium);
                // The property total is read from the question object rather than summed here, so
                // it must already be worked out before saving.
                database.AddInParameter(dbCommand, "@TotalPropertyPremium ", DbType.Decimal, propertyLiabilityQuestionObj.totalPremium);
                // The overall premium, tax and payable totals are also taken as stored fields;
                // nothing in this method recomputes them from the per-section premiums.
                database.AddInParameter(dbCommand, "@TotalInsurancePremium", DbType.Decimal, insurancePremium);
                database.AddInParameter(dbCommand, "@PremiumTax", DbType.Decimal, premiumTax);
                database.AddInParameter(dbCommand, "@TotalPayableInsurance", DbType.Decimal, totalPayablePremium);
                database.AddInParameter(dbCommand, "@IsSubjectTo", DbType.Boolean, IsSubjectTo);
                database.AddInParameter(dbCommand, "@IsUnderWriterRefer", DbType.Boolean, IsUnderWriterRefer);
                database.AddInParameter(dbCommand, "@IsCurrent", DbType.Boolean, isCurrent);
                database.AddInParameter(dbCommand, "@IsActive", DbType.Boolean, isActive);
                // Output parameter with size 4, the byte width of an Int32; the procedure fills it
                // with the quotation's id and it is read back after execution.
                database.AddOutParameter(dbCommand, "@QuotationId", DbType.Int32, 4);
                // CoverGroupId is sent as DBNull on every call, so this method never supplies a
                // cover group.
                database.AddInParameter(dbCommand, "@CoverGroupId", DbType.Int32, DBNull.Value);
                database.AddInParameter(dbCommand, "@TotalPropertySumInsuredValue", DbType.Decimal, propertyLiabilityQuestionObj.TotalPropertySumInsuredValue);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    // ExecuteNonQuery suffices because only the output parameter is needed; output
                    // values are available on dbCommand.Parameters once this returns.
                    database.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);

                    // Both null and DBNull are checked because a procedure that never assigns the
                    // output parameter leaves DBNull; in that case quotationId stays -1.
                    if (dbCommand.Parameters["@QuotationId"].Value != null && dbCommand.Parameters["@QuotationId"].Value != DBNull.Value)
                    {
                        // The unboxing cast needs the parameter value to be a boxed Int32; any
                        // other numeric type would throw InvalidCastException and be rewrapped
                        // below.
                        quotationId = (int)dbCommand.Parameters["@QuotationId"].Value;
                    }
                }
                else
                {
                    // Without a manager the insert commits on its own, so a failure in a later
                    // save cannot roll this one back.
                    database.ExecuteNonQuery(dbCommand);

                    if (dbCommand.Parameters["@QuotationId"].Value != null && dbCommand.Parameters["@QuotationId"].Value != DBNull.Value)
                    {
                        quotationId = (int)dbCommand.Parameters["@QuotationId"].Value;
                    }

                }

                // Returns the id from the procedure, or -1 when none was reported; for example, a
                // DBNull output gives -1 and a returned 42 gives 42.
                return quotationId;
            }
            catch (Exception e)
            {
                string message = String.Format("Failed to Save Quotation Details in the database.\nReason: {0}", e.Message);
                throw new Exception(message, e);
            }

        }

        /// <summary>
        /// Saving QuotationFirework Details data in the database.
        /// </summary>
        public int SaveQuotationFireworkDetails(TransactionManager transactionManager)
        {
            // Same shadowing as in SaveQuotationDetails: this local, not the instance member,
            // holds the result.
            int quotationId = -1;
            try
            {
                Database database = null;
                if (transactionManager != null)
                {
                    database = transactionManager.Database;
                }
                else
                {
                    database = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                }

                // The firework variant sends only the public and employer liability sections; no
                // property, cancellation or non-appearance parameters are added.
                DbCommand dbCommand = database.GetStoredProcCommand("spSaveQuotationFireworkDetails");

                database.AddInParameter(dbCommand, "@QuotationNo", DbType.String, quotationNo);
                database.AddInParameter(dbCommand, "@CopiedFrom", DbType.String, copiedFrom);
                database.AddInParameter(dbCommand, "@AssignedTo", DbType.Guid, assignedToGuid);
                database.AddInParameter(dbCommand, "@PolicyMasterId", DbType.Int32, policyMasterId);
                database.AddInParameter(dbCommand, "@UserId", DbType.Guid, userIdGuid);
                database.AddInParameter(dbCommand, "@QuoteDate", DbType.DateTime, quoteDate);
                database.AddInParameter(dbCommand, "@QuoteValidDate", DbType.DateTime, quoteValidDate);
                database.AddInParameter(dbCommand, "@PublicLiabilityGroup", DbType.Int32, publicLiabilityGroup);
                database.AddInParameter(dbCommand, "@EmployerLiabilityGroup", DbType.Int32, employerLiabilityGroup);
                database.AddInParameter(dbCommand, "@IsPublicLiability", DbType.Boolean, isPublicLiability);
                database.AddInParameter(dbCommand, "@IsEmployerLiability", DbType.Boolean, isEmployerLiability);
                // Unlike SaveQuotationDetails, a missing question object is tolerated: text values
                // fall back to an empty string and money values to 0, so a quote with only one
                // liability section can still be saved.
                database.AddInParameter(dbCommand, "@PublicLiabilityLevelOfCover", DbType.String, publicLiabilityQuestionObj != null ? publicLiabilityQuestionObj.publicLiabilitySumInsured : "");
                database.AddInParameter(dbCommand, "@PublicLiabilityExcess", DbType.Decimal, publicLiabilityQuestionObj != null ? publicLiabilityQuestionObj.publicLiabilityExcessPremium : 0);
                database.AddInParameter(dbCommand, "@PublicLiabilityInsurancePremium ", DbType.Decimal, publicLiabilityQuestionObj != null ? publicLiabilityQuestionObj.publicLiabilityPremium : 0);
                database.AddInParameter(dbCommand, "@EmpoyerLiabilityLevelOfCover", DbType.String, employerLiabilityQuestionObj != null ? employerLiabilityQuestionObj.sumInsured : "");
                database.AddInParameter(dbCommand, "@EmpoyerLiabilityExcess", DbType.Decimal, employerLiabilityQuestionObj != null ? employerLiabilityQuestionObj.excessPremium : 0);
                database.AddInParameter(dbCommand, "@EmployerLiabilityInsurancePremium ", DbType.Decimal, employerLiabilityQuestionObj != null ? employerLiabilityQuestionObj.premium : 0);
                // The totals again come from the instance's stored fields, so they must already
                // match whichever sections are present.
                database.AddInParameter(dbCommand, "@TotalInsurancePremium", DbType.Decimal, insurancePremium);
                database.AddInParameter(dbCommand, "@PremiumTax", DbType.Decimal, premiumTax);
                database.AddInParameter(dbCommand, "@TotalPayableInsurance", DbType.Decimal, totalPayablePremium);
                database.AddInParameter(dbCommand, "@IsSubjectTo", DbType.Boolean, IsSubjectTo);
                database.AddInParameter(dbCommand, "@IsUnderWriterRefer", DbType.Boolean, IsUnderWriterRefer);
                database.AddInParameter(dbCommand, "@IsCurrent", DbType.Boolean, isCurrent);
                database.AddInParameter(dbCommand, "@IsActive", DbType.Boolean, isActive);
                // Same four-byte output parameter as in SaveQuotationDetails, read back below to
                // produce the return value.
                database.AddOutParameter(dbCommand, "@QuotationId", DbType.Int32, 4);
                // As in SaveQuotationDetails, the cover group is always sent as DBNull.
                database.AddInParameter(dbCommand, "@CoverGroupId", DbType.Int32, DBNull.Value);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        // The closed-manager DataException is caught below and reported with the
                        // generic quotation-details message.
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    database.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);

                    // The null and DBNull checks keep the -1 default when the procedure reports no
                    // id.
                    if (dbCommand.Parameters["@QuotationId"].Value != null && dbCommand.Parameters["@QuotationId"].Value != DBNull.Value)
                    {
                        quotationId = (int)dbCommand.Parameters["@QuotationId"].Value;
                    }
                }
                else
                {
                    database.ExecuteNonQuery(dbCommand);

                    if (dbCommand.Parameters["@QuotationId"].Value != null && dbCommand.Parameters["@QuotationId"].Value != DBNull.Value)
                    {
                        quotationId = (int)dbCommand.Parameters["@QuotationId"].Value;
                    }

                }

                // The caller receives the new or existing id, or -1; no instance field is updated
                // by this method.
                return quotationId;
            }
            catch (Exception e)
            {
                // The wording is the same as SaveQuotationDetails, so the inner exception's stack
                // trace is what tells a firework save failure from a standard one.
                string message = String.Format("Failed to Save Quotation Details in the database.\nReason: {0}", e.Message);
                throw new Exception(message, e);
            }
        }
    }
}
