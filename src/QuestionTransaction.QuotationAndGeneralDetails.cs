/*
 * Saves a quotation and its question answers to the database by calling stored procedures, one per
 * method, for quotation headers, underwriter premium figures, quote validity dates, general
 * question answers and insured company details. Every method follows the same path. It uses the
 * Database of the TransactionManager when one is passed, or otherwise creates one from the
 * configured connection name. It then binds instance fields as parameters and runs the command,
 * inside the manager's transaction (which must already be open) or on its own. Any failure is
 * rethrown as a plain Exception with a method-specific message and the original as InnerException.
 * Only SaveHoleInOneQuotationDetails returns data: the new quotation id read from an output
 * parameter.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Data;
using HoleInOneCommon.Utils;

namespace HoleInOneCommon.DataObjects
{
    /// <summary>
    /// This class is used to SAVE Quotation Details and General Question Records
    /// </summary>
    public partial class QuestionTransaction
    {
        /// <summary>
        /// To save Quotation Details 
        /// </summary>
        /// <param name="transactionManager"> Its an object for TransactionManager and this param is used to reduce the schema transaction</param>
        /// <returns> An integer type</returns>
        public int SaveHoleInOneQuotationDetails(TransactionManager transactionManager)
        {
            // This local shadows the quotationId field, so the id returned by the procedure is
            // never stored on the instance. Callers that later run
            // SaveQuotationDetailsForUnderwriter or UpdateInsuredCompanyDetails, which read the
            // field, must assign the returned value themselves. The -1 start value is what is
            // returned when the procedure leaves the output empty.
            int quotationId = -1;
            // Everything below, including the closed-transaction check, runs inside this try, so
            // every failure reaches the catch and is wrapped.
            try
            {
                //Use here from transactionManager if it is not null else create the Domain with Web.config connectionString
                Database db = ((transactionManager != null) ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection));

                //Create DbCommand
                DbCommand dbCommand = db.GetStoredProcCommand("spSaveQuotationDetails");

                //Create the Parameters
                db.AddInParameter(dbCommand, "@QuotationNo", DbType.String, quotationNo);
                // Apart from the fixed placeholders further down, each value here comes from
                // instance fields of this partial class. The values are passed through as they
                // are, with no checks or defaults applied in this method.
                db.AddInParameter(dbCommand, "@CopiedFrom", DbType.String, copiedFrom);
                // AssignedTo and UserId are bound as Guid, so the fields must hold Guid values, or
                // null for a database NULL, when the provider converts them.
                db.AddInParameter(dbCommand, "@AssignedTo", DbType.Guid, assignedToGuid);
                db.AddInParameter(dbCommand, "@PolicyMasterId", DbType.Int32, policyMasterId);
                db.AddInParameter(dbCommand, "@UserId", DbType.Guid, userIdGuid);
                db.AddInParameter(dbCommand, "@QuoteDate", DbType.DateTime, quoteDate);
                db.AddInParameter(dbCommand, "@QuoteValidDate", DbType.DateTime, quoteValidDate);
                db.AddInParameter(dbCommand, "@PublicLiabilityGroup", DbType.Int32, publicLiabilityGroup);
                db.AddInParameter(dbCommand, "@EmployerLiabilityGroup", DbType.Int32, employerLiabilityGroup);
                db.AddInParameter(dbCommand, "@PropertyLiabilityGroup", DbType.Int32, propertyLiabilityGroup);
                db.AddInParameter(dbCommand, "@CancellationLiabilityGroup", DbType.Int32, cancellationLiabilityGroup);
                // The four Is...Liability and IsCancellation/IsNonAppearance flags are sent
                // alongside the matching ...LiabilityGroup ids bound just above; this method does
                // not check that a flag and its group agree.
                db.AddInParameter(dbCommand, "@IsPublicLiability", DbType.Boolean, isPublicLiability);
                db.AddInParameter(dbCommand, "@IsEmployerLiability", DbType.Boolean, isEmployerLiability);
                db.AddInParameter(dbCommand, "@IsPropertyLiability ", DbType.Boolean, isPropertyLiability);
                db.AddInParameter(dbCommand, "@IsCancellation", DbType.Boolean, isCancellation);
                db.AddInParameter(dbCommand, "@IsNonAppearance", DbType.Boolean, isNonAppearance);
                // From here to TotalPropertyPremium, every level-of-cover, excess and premium
                // parameter is sent as null or 0. SaveQuotationDetailsForUnderwriter sends the
                // same kind of parameters with values taken from the section question objects, so
                // on this path the only money figures are the three totals bound after.
                db.AddInParameter(dbCommand, "@PublicLiabilityLevelOfCover", DbType.String, null);
                db.AddInParameter(dbCommand, "@PublicLiabilityExcess", DbType.Decimal, 0);
                db.AddInParameter(dbCommand, "@PublicLiabilityInsurancePremium ", DbType.Decimal, 0);
                db.AddInParameter(dbCommand, "@EmpoyerLiabilityLevelOfCover", DbType.String, null);
                db.AddInParameter(dbCommand, "@EmpoyerLiabilityExcess", DbType.Decimal, 0);
                db.AddInParameter(dbCommand, "@EmployerLiabilityInsurancePremium ", DbType.Decimal, 0);
                db.AddInParameter(dbCommand, "@CancellationSumInsured", DbType.Decimal, 0);
                db.AddInParameter(dbCommand, "@CancellationPremium ", DbType.Decimal, 0);
                db.AddInParameter(dbCommand, "@NonAppearancePremium ", DbType.Decimal, 0);
                db.AddInParameter(dbCommand, "@AudioVisualLevelofCover", DbType.Decimal, 0);
                db.AddInParameter(dbCommand, "@AudioVisualExcess ", DbType.Decimal, 0);
                db.AddInParameter(dbCommand, "@AudioVisualPremium ", DbType.Decimal, 0);
                db.AddInParameter(dbCommand, "@TemporaryStructureLevelofCover", DbType.Decimal, 0);
                db.AddInParameter(dbCommand, "@TemporaryStructureExcess ", DbType.Decimal, 0);
                db.AddInParameter(dbCommand, "@TemporaryStructurePremium ", DbType.Decimal, 0);
                db.AddInParameter(dbCommand, "@FurnishingLevelofCover", DbType.Decimal, 0);
                db.AddInParameter(dbCommand, "@FurnishingExcess ", DbType.Decimal, 0);
                db.AddInParameter(dbCommand, "@FurnishingPremium ", DbType.Decimal, 0);
                db.AddInParameter(dbCommand, "@MiscellaneousLevelofCover", DbType.Decimal, 0);
                db.AddInParameter(dbCommand, "@MiscellaneousExcess", DbType.Decimal, 0);
                db.AddInParameter(dbCommand, "@MiscellaneousPremium", DbType.Decimal, 0);
                db.AddInParameter(dbCommand, "@BasicCashLevelofCover", DbType.Decimal, 0);
                db.AddInParameter(dbCommand, "@BasicCashExcess", DbType.Decimal, 0);
                db.AddInParameter(dbCommand, "@BasicCashPremium", DbType.Decimal, 0);
                db.AddInParameter(dbCommand, "@AdditionalCashLevelofCover", DbType.Decimal, 0);
                db.AddInParameter(dbCommand, "@AdditionalCashExcess", DbType.Decimal, 0);
                db.AddInParameter(dbCommand, "@AdditionalCashPremium", DbType.Decimal, 0);
                db.AddInParameter(dbCommand, "@TotalPropertyPremium ", DbType.Decimal, 0);
                // Only the overall totals are real values on this path: insurancePremium,
                // premiumTax and totalPayablePremium are passed straight through from the instance
                // fields.
                db.AddInParameter(dbCommand, "@TotalInsurancePremium", DbType.Decimal, insurancePremium);
                db.AddInParameter(dbCommand, "@PremiumTax", DbType.Decimal, premiumTax);
                db.AddInParameter(dbCommand, "@TotalPayableInsurance", DbType.Decimal, totalPayablePremium);
                db.AddInParameter(dbCommand, "@IsSubjectTo", DbType.Boolean, IsSubjectTo);
                db.AddInParameter(dbCommand, "@IsUnderWriterRefer", DbType.Boolean, IsUnderWriterRefer);
                db.AddInParameter(dbCommand, "@IsCurrent", DbType.Boolean, isCurrent);
                db.AddInParameter(dbCommand, "@IsActive", DbType.Boolean, isActive);
                // Declares @QuotationId as a 4-byte Int32 output that the procedure fills. It is
                // read back after execution, on both paths.
                db.AddOutParameter(dbCommand, "@QuotationId", DbType.Int32, 4);
                db.AddInParameter(dbCommand, "@CoverGroupId", DbType.Int32, coverGroupId);
                // The field ReissueOldQuotationNo is sent under the parameter name @IssuedFrom, so
                // the C# name and the procedure's name differ here.
                db.AddInParameter(dbCommand, "@IssuedFrom", DbType.String, ReissueOldQuotationNo);
                //Execute the DbCommand
                if (transactionManager != null)
                {
                    // To check whether the transaction object is open or not
                    if (!transactionManager.IsOpen)
                    {
                        // Because this throw is inside the try, callers never see this
                        // DataException directly. They receive an Exception whose message reads
                        // "Failed to Save Quotation Details in the database.\nReason: Transaction
                        // must be open before executing a query." and whose InnerException is this
                        // DataException.
                        throw (new DataException("Transaction must be open before executing a query."));
                    }
                    // Running on the manager's connection and transaction lets this insert commit
                    // or roll back together with the caller's other steps.
                    db.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);
                    // The output is checked for both null and DBNull before the cast. If the
                    // procedure sets nothing, quotationId stays -1 rather than the cast throwing.
                    if (dbCommand.Parameters["@QuotationId"].Value != null && dbCommand.Parameters["@QuotationId"].Value != System.DBNull.Value)
                    {
                        // A direct unboxing cast, so this relies on the provider returning the
                        // output as a boxed Int32, matching the DbType.Int32 it was declared with.
                        quotationId = (int)dbCommand.Parameters["@QuotationId"].Value;
                    }

                }
                else
                {
                    // With no manager, the command runs on a connection the Database object
                    // manages itself. Its effects are therefore not tied to any other save made by
                    // the caller.
                    db.ExecuteNonQuery(dbCommand);
                    // The same output read as in the transactional branch. The two branches differ
                    // only in which ExecuteNonQuery overload they call.
                    if (dbCommand.Parameters["@QuotationId"].Value != null && dbCommand.Parameters["@QuotationId"].Value != System.DBNull.Value)
                    {
                        quotationId = (int)dbCommand.Parameters["@QuotationId"].Value;
                    }
                }
                // Returns the procedure's new id, or -1 when the output was null or DBNull; a
                // failed execution does not reach here but throws instead.
                return quotationId;
            }
            catch (Exception ex)
            {
                // For example, a timeout with message "Timeout expired" becomes "Failed to Save
                // Quotation Details in the database.\nReason: Timeout expired".
                string userMessage = String.Format("Failed to Save Quotation Details in the database.\nReason: {0}", ex.Message);                
                // Wrapping replaces the exception type with plain Exception, so callers cannot
                // catch DataException or DbException from this method by type. They have to look
                // at InnerException instead.
                throw new Exception(userMessage, ex);
            }
        }

        /// <summary>
        /// This method is used to Save Quotation Details in the HIOInsurance database for Premium screen and Rate & Bind screen.
        /// </summary>
        /// <param name="transactionManager">It's an object for TransactionManager and this param is used to reduce the schema transaction.</param>
        public void SaveQuotationDetailsForUnderwriter(TransactionManager transactionManager)
        {
            // Sends the section-by-section cover, excess and premium figures for the quotation
            // identified by the quotationId field. The field has to be set before the call, since
            // this method does not look it up. Each section's values come from its question
            // object, and a missing object yields empty or zero values rather than an error.
            try
            {
                //Use here from transactionManager if it is not null else create the Domain with Web.config connectionString
                Database db = ((transactionManager != null) ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection));

                //Create DbCommand
                DbCommand dbCommand = db.GetStoredProcCommand("spSaveQuotationDetailsForUnderwriter");

                //Create the Parameters
                db.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, quotationId);
                // Both QuotationId and QuotationNo are sent, so the procedure receives two keys;
                // this method does not check that they refer to the same quotation.
                db.AddInParameter(dbCommand, "@QuotationNo", DbType.String, this.quotationNo);
                db.AddInParameter(dbCommand, "@QuoteValidDate", DbType.DateTime, this.quoteValidDate);
                // Level of cover is bound as DbType.String. When publicLiabilityQuestionObj is
                // null, it becomes string.Empty, while the excess and premium below become 0.
                db.AddInParameter(dbCommand, "@PublicLiabilityLevelOfCover", DbType.String, this.publicLiabilityQuestionObj != null ? this.publicLiabilityQuestionObj.publicLiabilitySumInsured : string.Empty);
                db.AddInParameter(dbCommand, "@PublicLiabilityExcess", DbType.Decimal, this.publicLiabilityQuestionObj != null ? this.publicLiabilityQuestionObj.publicLiabilityExcessPremium : 0);
                db.AddInParameter(dbCommand, "@PublicLiabilityInsurancePremium ", DbType.Decimal, this.publicLiabilityQuestionObj != null ? this.publicLiabilityQuestionObj.publicLiabilityPremium : 0);

                // Employer liability follows the public liability pattern: sumInsured as a string
                // level of cover, with excessPremium and premium as decimals, and string.Empty or
                // 0 when employerLiabilityQuestionObj is null.
                db.AddInParameter(dbCommand, "@EmpoyerLiabilityLevelOfCover", DbType.String, this.employerLiabilityQuestionObj != null ? this.employerLiabilityQuestionObj.sumInsured : string.Empty);
                db.AddInParameter(dbCommand, "@EmpoyerLiabilityExcess", DbType.Decimal, this.employerLiabilityQuestionObj != null ? this.employerLiabilityQuestionObj.excessPremium : 0);
                db.AddInParameter(dbCommand, "@EmployerLiabilityInsurancePremium ", DbType.Decimal, this.employerLiabilityQuestionObj != null ? this.employerLiabilityQuestionObj.premium : 0);

                // One cancellation object supplies three figures: sum insured, cancellation
                // premium and non-appearance premium. A null object zeroes all three together.
                db.AddInParameter(dbCommand, "@CancellationSumInsured", DbType.Decimal, this.cancellationLiabilityQuestionObj != null ? this.cancellationLiabilityQuestionObj.sumInsured : 0);
                db.AddInParameter(dbCommand, "@CancellationPremium ", DbType.Decimal, this.cancellationLiabilityQuestionObj != null ? this.cancellationLiabilityQuestionObj.cancellationPremium : 0);
                db.AddInParameter(dbCommand, "@NonAppearancePremium ", DbType.Decimal, this.cancellationLiabilityQuestionObj != null ? this.cancellationLiabilityQuestionObj.nonAppearancePremium : 0);

                // Every property-type section from here down to TotalPropertyPremium (audio
                // visual, temporary structure, furnishing, miscellaneous, basic cash and
                // additional cash) reads from the single propertyLiabilityQuestionObj. If that
                // object is null, all of their cover, excess and premium values are sent as 0.
                db.AddInParameter(dbCommand, "@AudioVisualLevelofCover", DbType.Decimal, this.propertyLiabilityQuestionObj != null ? this.propertyLiabilityQuestionObj.audioVisualAggregate : 0);
                db.AddInParameter(dbCommand, "@AudioVisualExcess ", DbType.Decimal, this.propertyLiabilityQuestionObj != null ? this.propertyLiabilityQuestionObj.audioVisualExcees : 0);
                db.AddInParameter(dbCommand, "@AudioVisualPremium ", DbType.Decimal, this.propertyLiabilityQuestionObj != null ? this.propertyLiabilityQuestionObj.audioVisualPremium : 0);

                db.AddInParameter(dbCommand, "@TemporaryStructureLevelofCover", DbType.Decimal, this.propertyLiabilityQuestionObj != null ? this.propertyLiabilityQuestionObj.temporaryStructure : 0);
                db.AddInParameter(dbCommand, "@TemporaryStructureExcess ", DbType.Decimal, this.propertyLiabilityQuestionObj != null ? this.propertyLiabilityQuestionObj.temporaryStructureExcees : 0);
                db.AddInParameter(dbCommand, "@TemporaryStructurePremium ", DbType.Decimal, this.propertyLiabilityQuestionObj != null ? this.propertyLiabilityQuestionObj.temporaryStructurePremium : 0);

                db.AddInParameter(dbCommand, "@FurnishingLevelofCover", DbType.Decimal, this.propertyLiabilityQuestionObj != null ? this.propertyLiabilityQuestionObj.furnishing : 0);
                db.AddInParameter(dbCommand, "@FurnishingExcess ", DbType.Decimal, this.propertyLiabilityQuestionObj != null ? this.propertyLiabilityQuestionObj.furnishingExcees : 0);
                db.AddInParameter(dbCommand, "@FurnishingPremium ", DbType.Decimal, this.propertyLiabilityQuestionObj != null ? this.propertyLiabilityQuestionObj.furnishingPremium : 0);

                db.AddInParameter(dbCommand, "@MiscellaneousLevelofCover", DbType.Decimal, this.propertyLiabilityQuestionObj != null ? this.propertyLiabilityQuestionObj.miscillaneousProperty : 0);
                db.AddInParameter(dbCommand, "@MiscellaneousExcess", DbType.Decimal, this.propertyLiabilityQuestionObj != null ? this.propertyLiabilityQuestionObj.miscellaniousExcees : 0);
                db.AddInParameter(dbCommand, "@MiscellaneousPremium", DbType.Decimal, this.propertyLiabilityQuestionObj != null ? this.propertyLiabilityQuestionObj.miscellaniousPremium : 0);

                db.AddInParameter(dbCommand, "@BasicCashLevelofCover", DbType.Decimal, this.propertyLiabilityQuestionObj != null ? this.propertyLiabilityQuestionObj.basicCashValue : 0);
                db.AddInParameter(dbCommand, "@BasicCashExcess", DbType.Decimal, this.propertyLiabilityQuestionObj != null ? this.propertyLiabilityQuestionObj.basicCashExcees : 0);
                db.AddInParameter(dbCommand, "@BasicCashPremium", DbType.Decimal, this.propertyLiabilityQuestionObj != null ? this.propertyLiabilityQuestionObj.basicCashPremium : 0);

                db.AddInParameter(dbCommand, "@AdditionalCashLevelofCover", DbType.Decimal, this.propertyLiabilityQuestionObj != null ? this.propertyLiabilityQuestionObj.additionalCashValue : 0);
                db.AddInParameter(dbCommand, "@AdditionalCashExcess", DbType.Decimal, this.propertyLiabilityQuestionObj != null ? this.propertyLiabilityQuestionObj.additionalCashExcees : 0);
                db.AddInParameter(dbCommand, "@AdditionalCashPremium", DbType.Decimal, this.propertyLiabilityQuestionObj != null ? this.propertyLiabilityQuestionObj.additionalCashPremium : 0);

                // The property total is taken from the object's own totalPremium field and is not
                // summed here. If the section premiums above change, the object has to keep
                // totalPremium in step.
                db.AddInParameter(dbCommand, "@TotalPropertyPremium", DbType.Decimal, this.propertyLiabilityQuestionObj != null ? this.propertyLiabilityQuestionObj.totalPremium : 0);
                // The three overall totals come from this instance rather than from any question
                // object, so they are sent even when every section object is null.
                db.AddInParameter(dbCommand, "@TotalInsurancePremium", DbType.Decimal, this.insurancePremium);
                db.AddInParameter(dbCommand, "@PremiumTax", DbType.Decimal, this.premiumTax);
                db.AddInParameter(dbCommand, "@TotalPayableInsurance", DbType.Decimal, this.totalPayablePremium);
                // AllowSAExceedLimit is a parameter of this procedure only;
                // SaveHoleInOneQuotationDetails does not send it.
                db.AddInParameter(dbCommand, "@AllowSAExceedLimit", DbType.Boolean, this.AllowSAExceedLimit);

                //Execute the DbCommand
                if (transactionManager != null)
                {
                    // To check whether the transaction object is open or not
                    if (!transactionManager.IsOpen)
                    {
                        // Thrown inside the try, so it reaches the caller wrapped, with the
                        // "Failed to Save Quotation Details" prefix.
                        throw (new DataException("Transaction must be open before executing a query."));
                    }
                    // The procedure is run through ExecuteDataSet, and the returned DataSet is not
                    // kept. This method returns nothing from the database.
                    db.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                }
                else
                {
                    // The stand-alone path, used when no manager is given; its changes are not
                    // grouped with any other call.
                    db.ExecuteDataSet(dbCommand);
                }
            }
            catch (Exception ex)
            {
                // Uses the same message prefix as SaveHoleInOneQuotationDetails, so the text alone
                // does not tell which of the two save methods failed. The inner exception and
                // stack trace do.
                string userMessage = String.Format("Failed to Save Quotation Details in the database.\nReason: {0}", ex.Message);
                throw new Exception(userMessage, ex);
            }
        }

        /// <summary>
        /// This method is used to Change Quote Valid Date in the HIOInsurance database for Underwriter .
        /// </summary>
        /// <param name="transactionManager">It's an object for TransactionManager and this param is used to reduce the schema transaction.</param>
        public void ChangeQuoteValidDateByUW(TransactionManager transactionManager)
        {
            // Updates only the quote valid date. Unlike the other updates here, it finds the
            // quotation by the quotationNo field instead of by an id.
            try
            {
                //Use here from transactionManager if it is not null else create the Domain with Web.config connectionString
                Database db = ((transactionManager != null) ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection));

                //Create DbCommand
                DbCommand dbCommand = db.GetStoredProcCommand("spChangeQuoteValidDate");

                //Create the Parameters
                db.AddInParameter(dbCommand, "@QuotationNo", DbType.String, quotationNo);
                // Whatever quoteValidDate holds is sent as it is, with no range or ordering check
                // against quoteDate in this method.
                db.AddInParameter(dbCommand, "@QuoteValidDate", DbType.DateTime, this.quoteValidDate);
                //Execute the DbCommand
                if (transactionManager != null)
                {
                    // To check whether the transaction object is open or not
                    if (!transactionManager.IsOpen)
                    {
                        // Like the other methods, a closed manager is reported as a wrapped
                        // Exception with this method's "Failed to Change Quote Valid Date" prefix.
                        throw (new DataException("Transaction must be open before executing a query."));
                    }
                    // Runs in the caller's transaction, so the new date is only kept if the caller
                    // commits.
                    db.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                }
                else
                {
                    // Without a manager, the date change takes effect on its own.
                    db.ExecuteDataSet(dbCommand);
                }
            }
            catch (Exception ex)
            {
                // For example, a closed transaction produces "Failed to Change Quote Valid Date in
                // the database.\nReason: Transaction must be open before executing a query.".
                string userMessage = String.Format("Failed to Change Quote Valid Date in the database.\nReason: {0}", ex.Message);
                throw new Exception(userMessage, ex);
            }
        }

        /// <summary>
        /// This method is used to Save General Question Details in the HIOInsurance database.
        /// </summary>
        /// <param name="transactionManager">It's an object for TransactionManager and this param is used to reduce the schema transaction.</param>
        public void SaveGeneralDetails(TransactionManager transactionManager)
        {
            // Inserts the general question answers, reading every value, the quotation id
            // included, from generalQuestionObj. If that object is null, the first parameter read
            // throws NullReferenceException, and the catch below rethrows it wrapped like any
            // other failure.
            try
            {
                //Use here from transactionManager if it is not null else create the Domain with Web.config connectionString
                Database db = ((transactionManager != null) ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection));

                //Create DbCommand
                DbCommand dbCommand = db.GetStoredProcCommand("spSaveGeneralQuestionDetails");

                //Create the Parameters
                db.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, this.generalQuestionObj.quotationId);
                // UserType, AdvertisingLinkId and AffiliateCode are sent alongside the insured
                // details; their values are not checked here.
                db.AddInParameter(dbCommand, "@UserType", DbType.String, this.generalQuestionObj.userType);
                db.AddInParameter(dbCommand, "@AdvertisingLinkId", DbType.Int32, this.generalQuestionObj.advertiseLinkId);
                db.AddInParameter(dbCommand, "@AffiliateCode", DbType.String, this.generalQuestionObj.affiliateCode);
                db.AddInParameter(dbCommand, "@InsuredCompany", DbType.String, this.generalQuestionObj.insuredCompany);
                db.AddInParameter(dbCommand, "@InsuredAddress1", DbType.String, this.generalQuestionObj.insuredAddress1);
                db.AddInParameter(dbCommand, "@InsuredAddress2", DbType.String, this.generalQuestionObj.insuredAddress2);
                db.AddInParameter(dbCommand, "@InsuredAddress3", DbType.String, this.generalQuestionObj.insuredAddress3);
                db.AddInParameter(dbCommand, "@InsuredCity", DbType.String, this.generalQuestionObj.insuredCity);
                db.AddInParameter(dbCommand, "@InsuredCounty", DbType.String, this.generalQuestionObj.insuredCounty);
                db.AddInParameter(dbCommand, "@InsuredPostcode", DbType.String, this.generalQuestionObj.insuredPostcode);
                // The country goes as an Int32 id. A country not in that list is carried
                // separately in otherInsuredCountry, bound below as @OtherField.
                db.AddInParameter(dbCommand, "@InsuredCountryId", DbType.Int32, this.generalQuestionObj.insuredCountryId);
                db.AddInParameter(dbCommand, "@FirstName", DbType.String, this.generalQuestionObj.firstName);
                db.AddInParameter(dbCommand, "@LastName", DbType.String, this.generalQuestionObj.lastName);
                db.AddInParameter(dbCommand, "@Telephone", DbType.String, this.generalQuestionObj.telephone);
                db.AddInParameter(dbCommand, "@Email", DbType.String, this.generalQuestionObj.email);
                // The field otherInsuredCountry maps to the procedure parameter @OtherField, so
                // the C# name and the parameter name differ.
                db.AddInParameter(dbCommand, "@OtherField", DbType.String, this.generalQuestionObj.otherInsuredCountry);
                
                //Execute the DbCommand
                if (transactionManager != null)
                {
                    // To check whether the transaction object is open or not
                    if (!transactionManager.IsOpen)
                    {
                        // Thrown before anything runs, so no general details are written when the
                        // manager's transaction is closed.
                        throw (new DataException("Transaction must be open before executing a query."));
                    }
                    // Executes within the manager's transaction; the result set, if any, is not
                    // used.
                    db.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);

                }
                else
                {
                    // Stand-alone execution when no manager is given.
                    db.ExecuteDataSet(dbCommand);
                }
            }
            catch (Exception ex)
            {
                // The message wording lacks a verb ("Failed to General Question Details"). Search
                // logs for this exact text rather than for "Save General".
                string userMessage = String.Format("Failed to General Question Details in the database.\nReason: {0}", ex.Message);
                throw new Exception(userMessage, ex);
            }
        }

        /// <summary>
        /// This method is used to Save Insured Company Details in the HIOInsurance database.
        /// </summary>
        /// <param name="transactionManager">It's an object for TransactionManager and this param is used to reduce the schema transaction.</param>
        public void UpdateInsuredCompanyDetails(TransactionManager transactionManager)
        {
            // Updates the insured company name and address for the quotation in the quotationId
            // field. The values come from this instance's own insured... fields, not from
            // generalQuestionObj, so those fields must be filled before the call. Country, contact
            // names, telephone and email are not sent.
            try
            {
                //Use here from transactionManager if it is not null else create the Domain with Web.config connectionString
                Database db = ((transactionManager != null) ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection));

                //Create DbCommand
                DbCommand dbCommand = db.GetStoredProcCommand("spUpdateInsuredCompanyDetails");

                //Create the Parameters
                db.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, quotationId);
                // These parameter names start with a lowercase letter, unlike the @Insured...
                // names in the general-details procedures, and are passed to this procedure as
                // written.
                db.AddInParameter(dbCommand, "@insuredCompany", DbType.String, this.insuredCompany);
                db.AddInParameter(dbCommand, "@insuredAddress1", DbType.String, this.insuredAddress1);
                db.AddInParameter(dbCommand, "@insuredAddress2", DbType.String, this.insuredAddress2);
                db.AddInParameter(dbCommand, "@insuredAddress3", DbType.String, this.insuredAddress3);
                db.AddInParameter(dbCommand, "@insuredCity", DbType.String, this.insuredCity);
                db.AddInParameter(dbCommand, "@insuredCounty", DbType.String, this.insuredCounty);
                // Postcode is the last value sent; the insured country id and the other-country
                // text are left unchanged by this call.
                db.AddInParameter(dbCommand, "@insuredPostcode", DbType.String, this.insuredPostcode);
               

                //Execute the DbCommand
                if (transactionManager != null)
                {
                    // To check whether the transaction object is open or not
                    if (!transactionManager.IsOpen)
                    {
                        // A closed manager aborts the update before the command runs.
                        throw (new DataException("Transaction must be open before executing a query."));
                    }
                    // Runs in the caller's transaction; any returned rows are not kept.
                    db.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);

                }
                else
                {
                    // Stand-alone execution when no manager is given.
                    db.ExecuteDataSet(dbCommand);
                }
            }
            catch (Exception ex)
            {
                // This message is the same as the one in UpdateGeneralDetails, so the text alone
                // does not tell the two updates apart.
                string userMessage = String.Format("Failed to update General Question Details in the database.\nReason: {0}", ex.Message);
                throw new Exception(userMessage, ex);
            }
        }

        /// <summary>
        /// This method is used to Updates General Question Details.
        /// </summary>
        /// <param name="transactionManager">It's an object for TransactionManager and this param is used to reduce the schema transaction.</param>
        /// <param name="QuotationId">It's an integer value.</param>
        public void UpdateGeneralDetails(TransactionManager transactionManager, int QuotationId)
        {
            // Updates the general question answers for an existing quotation. Unlike
            // SaveGeneralDetails, the quotation id comes from the QuotationId argument and not
            // from generalQuestionObj.quotationId, so the two may differ. All other values still
            // come from generalQuestionObj, which must not be null.
            try
            {
                //Use here from transactionManager if it is not null else create the Domain with Web.config connectionString
                Database db = ((transactionManager != null) ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection));

                //Create DbCommand
                DbCommand dbCommand = db.GetStoredProcCommand("spUpdateGeneralQuestionDetails");

                //Create the Parameters
                db.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, QuotationId);
                // The rest of the parameters match SaveGeneralDetails one for one, so a field
                // added to the save should be added here as well if the update procedure expects
                // it.
                db.AddInParameter(dbCommand, "@UserType", DbType.String, this.generalQuestionObj.userType);
                db.AddInParameter(dbCommand, "@AdvertisingLinkId", DbType.Int32, this.generalQuestionObj.advertiseLinkId);
                db.AddInParameter(dbCommand, "@AffiliateCode", DbType.String, this.generalQuestionObj.affiliateCode);
                db.AddInParameter(dbCommand, "@InsuredCompany", DbType.String, this.generalQuestionObj.insuredCompany);
                db.AddInParameter(dbCommand, "@InsuredAddress1", DbType.String, this.generalQuestionObj.insuredAddress1);
                db.AddInParameter(dbCommand, "@InsuredAddress2", DbType.String, this.generalQuestionObj.insuredAddress2);
                db.AddInParameter(dbCommand, "@InsuredAddress3", DbType.String, this.generalQuestionObj.insuredAddress3);
                db.AddInParameter(dbCommand, "@InsuredCity", DbType.String, this.generalQuestionObj.insuredCity);
                db.AddInParameter(dbCommand, "@InsuredCounty", DbType.String, this.generalQuestionObj.insuredCounty);
                db.AddInParameter(dbCommand, "@InsuredPostcode", DbType.String, this.generalQuestionObj.insuredPostcode);
                // The country is sent as an Int32 id, with free text for other countries carried
                // in @OtherField below.
                db.AddInParameter(dbCommand, "@InsuredCountryId", DbType.Int32, this.generalQuestionObj.insuredCountryId);
                db.AddInParameter(dbCommand, "@FirstName", DbType.String, this.generalQuestionObj.firstName);
                db.AddInParameter(dbCommand, "@LastName", DbType.String, this.generalQuestionObj.lastName);
                db.AddInParameter(dbCommand, "@Telephone", DbType.String, this.generalQuestionObj.telephone);
                db.AddInParameter(dbCommand, "@Email", DbType.String, this.generalQuestionObj.email);
                // otherInsuredCountry is sent as @OtherField, the same mapping as in
                // SaveGeneralDetails.
                db.AddInParameter(dbCommand, "@OtherField", DbType.String, this.generalQuestionObj.otherInsuredCountry);
                

                //Execute the DbCommand
                if (transactionManager != null)
                {
                    // To check whether the transaction object is open or not
                    if (!transactionManager.IsOpen)
                    {
                        // Thrown inside the try, so it reaches the caller wrapped with the "Failed
                        // to update General Question Details" prefix.
                        throw (new DataException("Transaction must be open before executing a query."));
                    }
                    // Executes within the manager's transaction, so the update is kept or undone
                    // together with the caller's other steps.
                    db.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);

                }
                else
                {
                    // Stand-alone execution when no manager is given.
                    db.ExecuteDataSet(dbCommand);
                }
            }
            catch (Exception ex)
            {
                // For example, a null generalQuestionObj yields "Failed to update General Question
                // Details in the database.\nReason: " followed by the NullReferenceException
                // message.
                string userMessage = String.Format("Failed to update General Question Details in the database.\nReason: {0}", ex.Message);
                // Rethrown as plain Exception with the original kept as InnerException, as in
                // every method here.
                throw new Exception(userMessage, ex);
            }
        }
    }
}
