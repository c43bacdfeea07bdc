/*
 * Saves and reads the answers of a quotation's question sections through stored procedures, taking
 * every value from this QuestionTransaction's own state (its per-section question objects, XML
 * strings, quotation number or id, and flags) rather than from arguments. Each method follows one
 * pattern. If a TransactionManager is passed, it uses that manager's Database and runs the command
 * inside its transaction, and refuses to run when the transaction is not open. With null, it
 * creates a Database from the configured connection name and runs the command on its own. The save
 * and update methods wrap any failure in a new Exception with a section-specific message and the
 * original as InnerException. The two read methods return the first result table or null, and one
 * also sets IsPolicyPurchased from an output parameter.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using HoleInOneCommon.Utils;

namespace HoleInOneCommon.DataObjects
{
    public partial class QuestionTransaction
    {

        /// <summary>
        /// This function will save the values which are filled by user in Additional Event Details 
        /// </summary>
        public void SaveFireworkAdditionalEventDetails(TransactionManager transactionManager)
        {
            // The whole body sits inside the try, so even the DataException for a closed
            // transaction reaches the caller wrapped in a plain Exception, with the DataException
            // kept as its InnerException.
            try
            {
                // With a transaction manager, the command must run against that manager's Database
                // so it shares the connection the transaction belongs to. Without one, a Database
                // is created from the HoleInOneDbConnection setting and the call commits on its
                // own, independently of any other save.
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);

                // Every value below is read from fireworkAdditionalEventObj, so that object must
                // be filled before this call. If it is null, the resulting NullReferenceException
                // is caught and wrapped like any other failure.
                DbCommand dbCommand = database.GetStoredProcCommand("spSaveAdditionalEventDetails");
                // The quotation id comes from the section object itself, not from this
                // transaction's quotationId field, so the two must agree for the row to land on
                // the intended quotation.
                database.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, fireworkAdditionalEventObj.QuotationId);
                // DdlThirdPartyFirewall is sent as Int32, unlike the Boolean flags around it, so
                // the procedure receives a number here rather than a yes or no.
                database.AddInParameter(dbCommand, "@DdlThirdPartyFirewall", DbType.Int32, fireworkAdditionalEventObj.DdlThirdPartyFirewall);
                database.AddInParameter(dbCommand, "@IsPublicLiabilityInsurance", DbType.Boolean, fireworkAdditionalEventObj.IsPublicLiabilityInsurance);
                database.AddInParameter(dbCommand, "@FireworkCompanyName", DbType.String, fireworkAdditionalEventObj.FireworkCompanyName);
                // The indemnity limit and the seating capacity further down are sent as strings,
                // so no numeric conversion or validation happens on this side.
                database.AddInParameter(dbCommand, "@InsurancIndemnityLimit", DbType.String, fireworkAdditionalEventObj.InsurancIndemnityLimit);
                database.AddInParameter(dbCommand, "@IsDisplayLast2Years", DbType.Boolean, fireworkAdditionalEventObj.IsDisplayLast2Years);
                database.AddInParameter(dbCommand, "@IsPubliLast5Years", DbType.Boolean, fireworkAdditionalEventObj.IsPubliLast5Years);
                database.AddInParameter(dbCommand, "@IsFireClaim", DbType.Boolean, fireworkAdditionalEventObj.IsFireClaim);
                database.AddInParameter(dbCommand, "@IsHSEAgreed", DbType.Boolean, fireworkAdditionalEventObj.IsHSEAgreed);
                database.AddInParameter(dbCommand, "@IsFireworkCategory3", DbType.Boolean, fireworkAdditionalEventObj.IsFireworkCategory3);
                database.AddInParameter(dbCommand, "@IsSafetyStandard", DbType.Boolean, fireworkAdditionalEventObj.IsSafetyStandard);
                database.AddInParameter(dbCommand, "@IsRiskAssessment", DbType.Boolean, fireworkAdditionalEventObj.IsRiskAssessment);

                // These flags and the seating and inspection values that follow go to the same
                // procedure call as the firework answers above, so the whole section is saved or
                // fails as one unit.
                database.AddInParameter(dbCommand, "@IsBouncyCastles", DbType.Boolean, fireworkAdditionalEventObj.IsBouncyCastles);
                database.AddInParameter(dbCommand, "@IsFairground", DbType.Boolean, fireworkAdditionalEventObj.IsFairground);
                database.AddInParameter(dbCommand, "@IsMotorised", DbType.Boolean, fireworkAdditionalEventObj.IsMotorised);
                database.AddInParameter(dbCommand, "@IsMotorisedStaticActivity", DbType.Boolean, fireworkAdditionalEventObj.IsMotorisedStaticActivity);
                database.AddInParameter(dbCommand, "@IsGrandstands", DbType.Boolean, fireworkAdditionalEventObj.IsGrandstands);
                database.AddInParameter(dbCommand, "@SeatingCapacity", DbType.String, fireworkAdditionalEventObj.SeatingCapacity);
                database.AddInParameter(dbCommand, "@IsInspected", DbType.Boolean, fireworkAdditionalEventObj.IsInspected);

                // Is3rdPartySuppliers is sent as Int32 despite its Is prefix, so its property must
                // hold a value convertible to an integer, not a bool.
                database.AddInParameter(dbCommand, "@Is3rdPartySuppliers", DbType.Int32, fireworkAdditionalEventObj.Is3rdPartySuppliers);

                database.AddInParameter(dbCommand, "@IsUnknownEvent", DbType.Boolean, fireworkAdditionalEventObj.IsUnknownEvent);
                database.AddInParameter(dbCommand, "@IsCelebrityEvent", DbType.Boolean, fireworkAdditionalEventObj.IsCelebrityEvent);
                // TxtPeriod is passed through as free text.
                database.AddInParameter(dbCommand, "@TxtPeriod", DbType.String, fireworkAdditionalEventObj.TxtPeriod);

                database.AddInParameter(dbCommand, "@IsBonfireEvent", DbType.Boolean, fireworkAdditionalEventObj.IsBonfireEvent);

                // The open check exists only on the transactional path. Running against a closed
                // transaction would fail at the provider with a less clear error, so it is stopped
                // here first.
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }

                    // ExecuteDataSet is used only to run the procedure; the returned DataSet is
                    // discarded, so any rows the procedure selects are ignored.
                    database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                }
                else
                {
                    database.ExecuteDataSet(dbCommand);
                }
            }
            catch (Exception exception)
            {
                // The section name in the message and the inner exception's text are combined, so
                // callers see which save failed while the provider error stays available through
                // InnerException.
                string errorMessage = string.Format("Failed to Save Employer Liability Details in the database.\nReason: {0}", exception.Message);
                throw new Exception(errorMessage, exception);
            }
        }

        /// <summary>
        /// This function will save the value which are filled by user in Cancellation Details
        /// </summary>
        /// <param name="transactionManager"></param>
        public void SaveCancellationLiabilityDetails(TransactionManager transactionManager)
        {
            try
            {
                // This uses the same Database selection as every other method here: the manager's
                // Database when inside a transaction, a freshly created one otherwise.
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);

                // All values come from cancellationLiabilityQuestionObj, whose fields are
                // lower-case, and that object must be populated before calling.
                DbCommand dbCommand = database.GetStoredProcCommand("spSaveCancellationDetails");

                database.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, cancellationLiabilityQuestionObj.quotationId);
                // The sum insured, cost and expenses, and profit amounts are sent as strings, so
                // any formatting the user typed reaches the procedure unchanged.
                database.AddInParameter(dbCommand, "@SumInsured", DbType.String, cancellationLiabilityQuestionObj.sumInsured);
                database.AddInParameter(dbCommand, "@BasisForCancellation", DbType.String, cancellationLiabilityQuestionObj.basisForCancellation);
                // Questions 53a to 53e are five independent Boolean answers, each sent in its own
                // parameter.
                database.AddInParameter(dbCommand, "@Question53a", DbType.Boolean, cancellationLiabilityQuestionObj.question53a);
                database.AddInParameter(dbCommand, "@Question53b", DbType.Boolean, cancellationLiabilityQuestionObj.question53b);
                database.AddInParameter(dbCommand, "@Question53c", DbType.Boolean, cancellationLiabilityQuestionObj.question53c);
                database.AddInParameter(dbCommand, "@Question53d", DbType.Boolean, cancellationLiabilityQuestionObj.question53d);
                database.AddInParameter(dbCommand, "@Question53e", DbType.Boolean, cancellationLiabilityQuestionObj.question53e);
                database.AddInParameter(dbCommand, "@CostAndExpenses", DbType.String, cancellationLiabilityQuestionObj.costAndExpenses);
                database.AddInParameter(dbCommand, "@Profit", DbType.String, cancellationLiabilityQuestionObj.profit);
                database.AddInParameter(dbCommand, "@IsInsuringRevenue", DbType.Boolean, cancellationLiabilityQuestionObj.isInsuringRevenue);
                database.AddInParameter(dbCommand, "@Question54", DbType.Boolean, cancellationLiabilityQuestionObj.question54);
                database.AddInParameter(dbCommand, "@IsVenueFlooded", DbType.Boolean, cancellationLiabilityQuestionObj.isVenueFlooded);
                database.AddInParameter(dbCommand, "@FloodDescription", DbType.String, cancellationLiabilityQuestionObj.floodDescription);
                // The @chkCancellationYes parameter is fed from the radCancellationNotice field;
                // the parameter and field names differ, so renaming either side means updating
                // this mapping.
                database.AddInParameter(dbCommand, "@chkCancellationYes", DbType.Boolean, cancellationLiabilityQuestionObj.radCancellationNotice);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }

                    // On the transactional path, the save joins the caller's transaction, so it is
                    // undone if the caller rolls back.
                    database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                }
                else
                {
                    database.ExecuteDataSet(dbCommand);
                }
            }
            catch (Exception exception)
            {
                // Failures are rethrown with the cancellation section named and the original
                // exception kept as inner.
                string errorMessage = string.Format("Failed to Save Cancellation Details in the database.\nReason: {0}", exception.Message);
                throw new Exception(errorMessage, exception);
            }
        }

        /// <summary>
        /// This function will save the values which are filled by user in Non Appearance Details
        /// </summary>
        /// <param name="transactionManager"></param>
        public void SaveNonAppearanceDetails(TransactionManager transactionManager)
        {
            try
            {
                // The connection choice follows the shared pattern, so callers decide on atomicity
                // by passing or omitting a transaction manager.
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);

                // Unlike the sections with one parameter per answer, the whole non-appearance
                // section travels as a single string.
                DbCommand dbCommand = database.GetStoredProcCommand("spSaveNonAppearanceDetails");
                // XmlNonAppearanceString must already hold the serialized section. The number of
                // entries saved depends on its content, not on anything in this method.
                database.AddInParameter(dbCommand, "@XMLNonAppearance", DbType.String, this.XmlNonAppearanceString);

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
                    // Without a transaction the procedure runs and commits on its own.
                    database.ExecuteDataSet(dbCommand);
                }
            }
            catch (Exception exception)
            {
                // The message names the non-appearance section, and the original exception is
                // preserved as inner.
                string errorMessage = string.Format("Failed to Save Non Appearance Details in the database.\nReason: {0}", exception.Message);
                throw new Exception(errorMessage, exception);
            }
        }

        /// <summary>
        /// This function will save the variables which are provided by user in Property Details
        /// </summary>
        /// <param name="transactionManager"></param>
        public void SavePropertyDetails(TransactionManager transactionManager)
        {
            try
            {
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);

                // Values come from propertyLiabilityQuestionObj. The summary methods below read
                // the same object, so it carries both the property answers and the summary
                // answers.
                DbCommand dbCommand = database.GetStoredProcCommand("spSavePropertyLiabilityDetails");

                database.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, propertyLiabilityQuestionObj.quotationId);
                // Each property group sends an aggregate amount, a single-article limit and a
                // description. Amounts go as Decimal, so the object's fields must hold values
                // convertible to decimal, or the failure is wrapped below.
                database.AddInParameter(dbCommand, "@AudioVisualAggregate", DbType.Decimal, propertyLiabilityQuestionObj.audioVisualAggregate);
                database.AddInParameter(dbCommand, "@AudioVisualSingleArticleLimit", DbType.Decimal, propertyLiabilityQuestionObj.audioVisualSingleArticleLimit);
                database.AddInParameter(dbCommand, "@AudioVisualDescription", DbType.String, propertyLiabilityQuestionObj.audioVisualDescription);
                database.AddInParameter(dbCommand, "@TemporaryStructure", DbType.Decimal, propertyLiabilityQuestionObj.temporaryStructure);
                database.AddInParameter(dbCommand, "@TemporaryStructureSingleArticleLimit", DbType.Decimal, propertyLiabilityQuestionObj.temporaryStructureSingleArticleLimit);
                database.AddInParameter(dbCommand, "@TemporaryStructureDescription", DbType.String, propertyLiabilityQuestionObj.temporaryStructureDescription);
                database.AddInParameter(dbCommand, "@Furnishing", DbType.Decimal, propertyLiabilityQuestionObj.furnishing);
                database.AddInParameter(dbCommand, "@FurnishingSingleArticleLimit", DbType.Decimal, propertyLiabilityQuestionObj.furnishingSingleArticleLimit);
                database.AddInParameter(dbCommand, "@FurnishingDescription", DbType.String, propertyLiabilityQuestionObj.furnishingDescription);
                database.AddInParameter(dbCommand, "@MiscillaneousProperty", DbType.Decimal, propertyLiabilityQuestionObj.miscillaneousProperty);
                database.AddInParameter(dbCommand, "@MiscillaneousSingleArticleLimit", DbType.Decimal, propertyLiabilityQuestionObj.miscillaneousSingleArticleLimit);
                database.AddInParameter(dbCommand, "@MiscillaneousDescription", DbType.String, propertyLiabilityQuestionObj.miscillaneousDescription);
                // The cash flag and both cash amounts are always sent together; nothing here
                // clears the amounts when IsBasicCashValue is false.
                database.AddInParameter(dbCommand, "@IsBasicCashValue", DbType.Boolean, propertyLiabilityQuestionObj.isBasicCashValue);
                database.AddInParameter(dbCommand, "@BasicCashValue", DbType.Decimal, propertyLiabilityQuestionObj.basicCashValue);
                database.AddInParameter(dbCommand, "@AdditionalCashValue", DbType.Decimal, propertyLiabilityQuestionObj.additionalCashValue);
                database.AddInParameter(dbCommand, "@AdditionalCashDescription", DbType.String, propertyLiabilityQuestionObj.additionalCashDescription);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }

                    // Runs inside the caller's transaction, so this save and any others sharing
                    // the manager commit or roll back together.
                    database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                }
                else
                {
                    database.ExecuteDataSet(dbCommand);
                }
            }
            catch (Exception exception)
            {
                // The message names the property section, and the original error stays available
                // as InnerException.
                string errorMessage = string.Format("Failed to Save Property Details in the database.\nReason: {0}", exception.Message);
                throw new Exception(errorMessage, exception);
            }
        }

        /// <summary>
        /// This function will save the values which are filled by user in Summary Details
        /// </summary>
        /// <param name="transactionManager"></param>
        public void SaveSummaryDetails(TransactionManager transactionManager)
        {
            try
            {
                // The connection choice follows the shared pattern.
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);

                // The summary answers are read from propertyLiabilityQuestionObj, the same object
                // SavePropertyDetails uses, so both sections must be filled on it before their
                // saves.
                DbCommand dbCommand = database.GetStoredProcCommand("spSaveLiabilitySummary");
                // On save, the quotation id comes from the object's quotationId field. The update
                // method below takes it as an argument instead.
                database.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, propertyLiabilityQuestionObj.quotationId);
                // Each yes or no answer here is paired with a free-text explanation string, and
                // both values of each pair are always sent.
                database.AddInParameter(dbCommand, "@IsLossHistroy", DbType.Boolean, propertyLiabilityQuestionObj.isLossHistroy);
                database.AddInParameter(dbCommand, "@ReasonForLoss", DbType.String, propertyLiabilityQuestionObj.reasonForLoss);
                database.AddInParameter(dbCommand, "@IsInsurerDeclination", DbType.Boolean, propertyLiabilityQuestionObj.isInsurerDeclination);
                database.AddInParameter(dbCommand, "@InsurerDeclinationReasonForLoss", DbType.String, propertyLiabilityQuestionObj.insurerDeclinationReasonForLoss);
                database.AddInParameter(dbCommand, "@IsOffence", DbType.Boolean, propertyLiabilityQuestionObj.isOffence);
                database.AddInParameter(dbCommand, "@OffenceInformation", DbType.String, propertyLiabilityQuestionObj.offenceInformation);
                database.AddInParameter(dbCommand, "@IsFutureLoss", DbType.Boolean, propertyLiabilityQuestionObj.isFutureLoss);
                database.AddInParameter(dbCommand, "@FutureLossInformation", DbType.String, propertyLiabilityQuestionObj.futureLossInformation);
                database.AddInParameter(dbCommand, "@IsDeclaration", DbType.Boolean, propertyLiabilityQuestionObj.isDeclaration);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }

                    // Executes within the caller's transaction when one is supplied.
                    database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                }
                else
                {
                    database.ExecuteDataSet(dbCommand);
                }
            }
            catch (Exception exception)
            {
                // A failed save is reported with the summary section named and the original
                // exception kept.
                string errorMessage = string.Format("Failed to Save Summary Details in the database.\nReason: {0}", exception.Message);
                throw new Exception(errorMessage, exception);
            }
        }

        /// <summary>
        /// This function will update the values which are filled by user in Summary Details
        /// </summary>
        /// <param name="transactionManager"></param>
        public void UpdateSummaryDetails(TransactionManager transactionManager, int QuotationId)
        {
            try
            {
                // The connection choice follows the shared pattern.
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);

                // This differs from SaveSummaryDetails only in the procedure called and in where
                // the quotation id comes from.
                DbCommand dbCommand = database.GetStoredProcCommand("spUpdateLiabilitySummary");
                // The QuotationId argument is used instead of
                // propertyLiabilityQuestionObj.quotationId, so a caller can apply the object's
                // summary answers to any quotation it names.
                database.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, QuotationId);
                // The remaining parameters match the save method one for one, so the two lists
                // must change together.
                database.AddInParameter(dbCommand, "@IsLossHistroy", DbType.Boolean, propertyLiabilityQuestionObj.isLossHistroy);
                database.AddInParameter(dbCommand, "@ReasonForLoss", DbType.String, propertyLiabilityQuestionObj.reasonForLoss);
                database.AddInParameter(dbCommand, "@IsInsurerDeclination", DbType.Boolean, propertyLiabilityQuestionObj.isInsurerDeclination);
                database.AddInParameter(dbCommand, "@InsurerDeclinationReasonForLoss", DbType.String, propertyLiabilityQuestionObj.insurerDeclinationReasonForLoss);
                database.AddInParameter(dbCommand, "@IsOffence", DbType.Boolean, propertyLiabilityQuestionObj.isOffence);
                database.AddInParameter(dbCommand, "@OffenceInformation", DbType.String, propertyLiabilityQuestionObj.offenceInformation);
                database.AddInParameter(dbCommand, "@IsFutureLoss", DbType.Boolean, propertyLiabilityQuestionObj.isFutureLoss);
                database.AddInParameter(dbCommand, "@FutureLossInformation", DbType.String, propertyLiabilityQuestionObj.futureLossInformation);
                database.AddInParameter(dbCommand, "@IsDeclaration", DbType.Boolean, propertyLiabilityQuestionObj.isDeclaration);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }

                    // Runs inside the supplied transaction.
                    database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                }
                else
                {
                    database.ExecuteDataSet(dbCommand);
                }
            }
            catch (Exception exception)
            {
                // The message says update rather than save, so the two summary paths can be told
                // apart in logs.
                string errorMessage = string.Format("Failed to update Summary Details in the database.\nReason: {0}", exception.Message);
                throw new Exception(errorMessage, exception);
            }
        }

        /// <summary>
        /// This function will save the values which are filled by user in Referral Details
        /// </summary>
        /// <param name="transactionManager"></param>
        public void SaveReferralDetails(TransactionManager transactionManager)
        {
            try
            {
                // The connection choice follows the shared pattern.
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);

                DbCommand dbCommand = database.GetStoredProcCommand("spSaveUnderwriterReferrals");
                // All referrals go in one XML string from XmlReferral, so the caller must
                // serialize them into that property before calling. How many rows result depends
                // on that string alone.
                database.AddInParameter(dbCommand, "@XMLReferrals", DbType.String, this.XmlReferral);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }

                    // Runs inside the caller's transaction, so the referrals can be saved together
                    // with the section answers.
                    database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                }
                else
                {
                    database.ExecuteDataSet(dbCommand);
                }
            }
            catch (Exception exception)
            {
                // Underwriter referral failures are reported with their own message and the
                // original exception as inner.
                string errorMessage = string.Format("Failed to Save Underwriter Referral Details in the database.\nReason: {0}", exception.Message);

                throw new Exception(errorMessage, exception);
            }
        }

        /// <summary>
        /// This function will save the values which are filled by user in Special Conditions Details.
        /// </summary>
        /// <param name="transactionManager"></param>
        public void SaveSpecialConditions(TransactionManager transactionManager)
        {
            try
            {
                // The connection choice follows the shared pattern.
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);

                DbCommand dbCommand = database.GetStoredProcCommand("spSaveSpecialConditions");
                // Special conditions are likewise passed as one XML string, taken from
                // XmlSpecialConditions.
                database.AddInParameter(dbCommand, "@XMLSpecialConditions", DbType.String, this.XmlSpecialConditions);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }

                    // Runs inside the supplied transaction.
                    database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                }
                else
                {
                    database.ExecuteDataSet(dbCommand);
                }
            }
            catch (Exception exception)
            {
                // The message names the special conditions section.
                string errorMessage = string.Format("Failed to Save Special Condition Details in the database.\nReason: {0}", exception.Message);
                throw new Exception(errorMessage, exception);
            }
        }

        /// <summary>
        /// This function will update the flag which specifies is the current SA limit exceeds the set limit for the current quotation
        /// </summary>        
        public void UpdateSALimitExceedFlag(TransactionManager transactionManager)
        {
            try
            {
                // The connection choice follows the shared pattern.
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);

                // The flag update runs as its own procedure, separate from the section saves, and
                // works from this transaction's fields directly.
                DbCommand dbCommand = database.GetStoredProcCommand("spUpdateSALimitExceedFlag");

                // The quotation is identified by its quotationNo string, not the integer id the
                // section saves use, so quotationNo must be set before calling.
                database.AddInParameter(dbCommand, "@QuotationNo", DbType.String, quotationNo);
                // Both the limit-exceed flag and the referred flag are sent, so the procedure
                // receives the current state of both in one call.
                database.AddInParameter(dbCommand, "@AllowSAExceedLimit", DbType.Boolean, AllowSAExceedLimit);
                database.AddInParameter(dbCommand, "@IsReferred", DbType.Boolean, IsReferred);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }

                    // Runs inside the caller's transaction when one is supplied.
                    database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                }
                else
                {
                    database.ExecuteDataSet(dbCommand);
                }
            }
            catch (Exception exception)
            {
                // A failure is rethrown with the message text shown and the original exception
                // kept as inner.
                string errorMessage = string.Format("Failed to Update SA Limit Exceed Flag in the database.\nReason: {0}", exception.Message);
                throw new Exception(errorMessage, exception);
            }
        }

        /// <summary>
        /// This function will update the flag which specifies the referrel status
        /// </summary>        
        public void UpdateQuoteReferrelFlag(TransactionManager transactionManager)
        {
            try
            {
                // The connection choice follows the shared pattern.
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);

                // This sends the same three values as spUpdateSALimitExceedFlag, plus the
                // underwriter-refer flag.
                DbCommand dbCommand = database.GetStoredProcCommand("spUpdateQuoteReferrelFlag");

                // The quotation is identified by quotationNo, so that field must be set.
                database.AddInParameter(dbCommand, "@QuotationNo", DbType.String, quotationNo);
                database.AddInParameter(dbCommand, "@AllowSAExceedLimit", DbType.Boolean, AllowSAExceedLimit);
                database.AddInParameter(dbCommand, "@IsReferred", DbType.Boolean, IsReferred);
                // IsUnderWriterRefer is the only value this method adds over the limit-flag
                // update.
                database.AddInParameter(dbCommand, "@IsUnderWriterRefer", DbType.Boolean, IsUnderWriterRefer); 

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }

                    // Runs inside the supplied transaction.
                    database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                }
                else
                {
                    database.ExecuteDataSet(dbCommand);
                }
            }
            catch (Exception exception)
            {
                // A failure is rethrown with the message text shown and the original exception as
                // inner.
                string errorMessage = string.Format("Failed to Update SA Limit Exceed Flag in the database.\nReason: {0}", exception.Message);
                throw new Exception(errorMessage, exception);
            }
        }

        /// <summary>
        /// This function will update the flag IsCurrentFlag for quotation for re refer
        /// </summary>        
        public void UpdateQuoteForRerefer(TransactionManager transactionManager)
        {
            try
            {
                // The connection choice follows the shared pattern.
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);

                // This sends only the quotation number, the underwriter-refer flag and the
                // current-for-rerefer flag.
                DbCommand dbCommand = database.GetStoredProcCommand("spUpdateQuoteForRerefer");

                database.AddInParameter(dbCommand, "@QuotationNo", DbType.String, quotationNo);
                database.AddInParameter(dbCommand, "@IsUnderWriterRefer", DbType.Boolean, IsUnderWriterRefer);
                // The @IsCurrent parameter is fed from IsCurrentForRerefer, so that property must
                // be set to the wanted value before the call.
                database.AddInParameter(dbCommand, "@IsCurrent", DbType.Boolean, IsCurrentForRerefer); 

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }

                    // Runs inside the supplied transaction.
                    database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                }
                else
                {
                    database.ExecuteDataSet(dbCommand);
                }
            }
            catch (Exception exception)
            {
                // A failure is rethrown with the message text shown and the original exception as
                // inner.
                string errorMessage = string.Format("Failed to Update SA Limit Exceed Flag in the database.\nReason: {0}", exception.Message);
                throw new Exception(errorMessage, exception);
            }
        }

        /// <summary>
        /// This function will check weather a quotation was cancelled using the underwriter cance facility.
        /// </summary>
        /// <param name="transactionManager"></param>
        /// <returns></returns>
        public DataTable GetQuotationCancelValue(TransactionManager transactionManager)
        {
            // dbConnection is never assigned in this method, so it is still null when the finally
            // block checks it.
            DbConnection dbConnection = null;
            // This stays null when the procedure returns no result set, so callers must handle a
            // null table as well as an empty one.
            DataTable dtblQuotationNo=null;

            try
            {
                // The connection choice follows the shared pattern.
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = database.GetStoredProcCommand("spGetQuotationCancelValue");
                // The lookup uses this transaction's integer quotationId field, which must be set
                // before calling.
                database.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, quotationId);
                if (transactionManager != null)
                {
                    // As in the save methods, a closed transaction is rejected before anything
                    // runs.
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    // The procedure is executed once to check that at least one table came back,
                    // and executed again to take Tables[0]. Each check runs the procedure a
                    // separate time.
                    if(database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables.Count>0)
                    dtblQuotationNo= database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
                }
                else
                {
                    // Without a transaction, the same two executions happen on the
                    // non-transactional path.
                    if(database.ExecuteDataSet(dbCommand).Tables.Count>0)
                    dtblQuotationNo= database.ExecuteDataSet(dbCommand).Tables[0];
                }
                // The result is either null or the first table of the last execution; any further
                // tables are ignored.
                return dtblQuotationNo;
            }
            catch (Exception exceptionObj)
            {
                // Unlike the save methods, this rethrows the caught exception without wrapping it,
                // so callers see the original exception type and message.
                throw exceptionObj;
            }
            finally
            {
                // This runs only if dbConnection was assigned, which nothing in this method does.
                if (dbConnection != null)
                {
                    dbConnection.Close();
                    dbConnection = null;
                }
            }
        }

        /// <summary>
        /// This function will get the quotation details for reissuing a quote and whether the policy was already purchased.
        /// </summary>
        /// <param name="transactionManager"></param>
        /// <returns></returns>
        public DataTable GetQuotationNumberForReissueQuote(TransactionManager transactionManager)
        {
            DbConnection dbConnection = null;
            DataTable dtblQuotationNo=null;

            try
            {
                // The connection choice follows the shared pattern.
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = database.GetStoredProcCommand("spGetQuotationNoForReissueQuote");
                // The lookup uses the quotationNo string, not the integer id.
                database.AddInParameter(dbCommand, "@QuotationNo", DbType.String, quotationNo);
                // The output parameter must be declared before execution so the provider can fill
                // it. It is read back only after the procedure has run.
                database.AddOutParameter(dbCommand, "@IsPolicyPurchased", DbType.Boolean, 2);
                if (transactionManager != null)
                {
                    // A closed transaction is rejected before anything executes.
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    // As in GetQuotationCancelValue, the procedure runs once to test the table
                    // count and again to fetch the first table.
                    if(database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables.Count>0)
                    dtblQuotationNo= database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
                }
                else
                {
                    if(database.ExecuteDataSet(dbCommand).Tables.Count>0)
                    dtblQuotationNo= database.ExecuteDataSet(dbCommand).Tables[0];
                }
                // When the procedure leaves @IsPolicyPurchased as DBNull, IsPolicyPurchased keeps
                // whatever value it held before. Callers should not read it as false in that case.
                if(database.GetParameterValue(dbCommand, "@IsPolicyPurchased") != DBNull.Value)
                    IsPolicyPurchased = Convert.ToBoolean(database.GetParameterValue(dbCommand, "@IsPolicyPurchased"));
                // The method returns the first table or null. The purchase status is passed back
                // only through the IsPolicyPurchased property.
                return dtblQuotationNo;
            }
            catch (Exception exceptionObj)
            {
                // Rethrows the caught exception without wrapping, so no section-specific message
                // is added.
                throw exceptionObj;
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
    }
}
