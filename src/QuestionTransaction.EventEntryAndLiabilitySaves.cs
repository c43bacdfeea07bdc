/*
 * Writes a quotation's answers to the database through stored procedures. The answers cover event
 * and venue details, hole-in-one figures, entry and premium amounts, and public and employer
 * liability. Each method follows the same path: it takes the Database from a supplied
 * TransactionManager, or builds one from the configured connection name when none is given. It
 * then fills a stored-procedure command from one of the instance's question objects or premium
 * fields and runs it, joining the manager's transaction, which must already be open. The save
 * methods key the row by the id held on the object being written, while the update methods take
 * the quotation id as an argument. Any failure is rethrown as a general Exception that keeps the
 * original as its inner exception.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using HoleInOneCommon.Utils;

namespace HoleInOneCommon.DataObjects
{
    public partial class QuestionTransaction
    {
        /// <summary>
        /// Sends the event and venue answers held in eventQuestionObj to spSaveEventDetails, keyed
        /// by eventQuestionObj.quotationId. Nothing is returned; success is signalled only by the
        /// absence of an exception.
        /// </summary>
        public void SaveEventDetails(TransactionManager transactionManager)
        {
            // The try also covers choosing the database, so a failure to create it from the
            // connection name is wrapped in the same message as a failed procedure call.
            try
            {
                // A supplied manager's Database is used so the command runs against the same
                // database as its transaction. With a null manager, a new Database is built from
                // the ProgConstants connection name for this call alone.
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                var dbCommand = database.GetStoredProcCommand("spSaveEventDetails");

                // The quotation id comes from the question object itself, not from an argument, so
                // it must be set on eventQuestionObj before this method is called.
                database.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, eventQuestionObj.quotationId);
                database.AddInParameter(dbCommand, "@EventTypeId", DbType.Int32, eventQuestionObj.eventTypeId);
                // eventTypeOther and venueName are passed as they are, unlike the name and address
                // fields, which become string.Empty when null or empty.
                database.AddInParameter(dbCommand, "@EventTypeOther", DbType.String, eventQuestionObj.eventTypeOther);

                //Extra
                database.AddInParameter(dbCommand, "@EventName", DbType.String, string.IsNullOrEmpty(eventQuestionObj.eventName) ? string.Empty : eventQuestionObj.eventName);
                database.AddInParameter(dbCommand, "@VenueFromDate", DbType.DateTime, eventQuestionObj.venueFromDate);
                database.AddInParameter(dbCommand, "@VenueToDate", DbType.DateTime, eventQuestionObj.venueToDate);

                database.AddInParameter(dbCommand, "@EventFromDate", DbType.DateTime, eventQuestionObj.eventFromDate);
                database.AddInParameter(dbCommand, "@EventToDate", DbType.DateTime, eventQuestionObj.eventToDate);
                database.AddInParameter(dbCommand, "@VenueName", DbType.String, eventQuestionObj.venueName);
                // Each address part is normalised the same way: for example, a null or empty third
                // address line is sent as an empty string.
                database.AddInParameter(dbCommand, "@VenueAddress1", DbType.String, string.IsNullOrEmpty(eventQuestionObj.venueAddress1) ? string.Empty : eventQuestionObj.venueAddress1);
                database.AddInParameter(dbCommand, "@VenueAddress2", DbType.String, string.IsNullOrEmpty(eventQuestionObj.venueAddress2) ? string.Empty : eventQuestionObj.venueAddress2);
                database.AddInParameter(dbCommand, "@VenueAddress3", DbType.String, string.IsNullOrEmpty(eventQuestionObj.venueAddress3) ? string.Empty : eventQuestionObj.venueAddress3);
                database.AddInParameter(dbCommand, "@VenueCity", DbType.String, string.IsNullOrEmpty(eventQuestionObj.venueCity) ? string.Empty : eventQuestionObj.venueCity);
                database.AddInParameter(dbCommand, "@VenueCounty", DbType.String, string.IsNullOrEmpty(eventQuestionObj.venueCounty) ? string.Empty : eventQuestionObj.venueCounty);
                database.AddInParameter(dbCommand, "@VenuePostcode", DbType.String, string.IsNullOrEmpty(eventQuestionObj.venuePostcode) ? string.Empty : eventQuestionObj.venuePostcode);
                // The country is sent as an integer id, and indoor, outdoor and
                // temporary-structure are separate booleans, so nothing here stops indoor and
                // outdoor both being true.
                database.AddInParameter(dbCommand, "@VenueCountryId", DbType.Int32, eventQuestionObj.venueCountryId);
                database.AddInParameter(dbCommand, "@IsIndoorType", DbType.Boolean, eventQuestionObj.isIndoorType);
                database.AddInParameter(dbCommand, "@IsOutDoorType", DbType.Boolean, eventQuestionObj.isOutdoorType);
                database.AddInParameter(dbCommand, "@IsTemporaryStructure", DbType.Boolean, eventQuestionObj.isTemporaryStructure);

                // With a manager, the command must join its transaction. The open check comes
                // first, so a closed manager fails before the command reaches the database.
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                        throw new DataException("Transaction must be open before executing a query.");

                    // Passing TransactionObject makes this write part of the caller's transaction,
                    // so it is committed or rolled back together with the caller's other writes.
                    // Any rows the procedure returns are not read.
                    database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                }
                else { database.ExecuteDataSet(dbCommand); }

                
            }
            catch (Exception e)
            {
                // Any exception, including the DataException thrown for a closed transaction, is
                // rethrown as a plain Exception. Its message appends the original message, and
                // InnerException keeps the original exception and its stack trace.
                string exceptionMessage = string.Format(
                    "Failed to Save Event Details in the database.\nReason: {0}",
                    e.Message);
                throw new System.Exception(exceptionMessage, e);
            }
        }

        /// <summary>
        /// Rewrites the event and venue details of an existing quotation through
        /// spUpdateEventDetails. The quotation is identified by the QuotationId argument, so
        /// eventQuestionObj.quotationId is not read on this path.
        /// </summary>
        public void UpdateEventDetails(TransactionManager transactionManager, int QuotationId)
        {
            try
            {
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                var dbCommand = database.GetStoredProcCommand("spUpdateEventDetails");

                // The argument is used even when it differs from the id stored on
                // eventQuestionObj.
                database.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, QuotationId);
                database.AddInParameter(dbCommand, "@EventTypeId", DbType.Int32, eventQuestionObj.eventTypeId);
                database.AddInParameter(dbCommand, "@EventTypeOther", DbType.String, eventQuestionObj.eventTypeOther);

                //Extra
                database.AddInParameter(dbCommand, "@EventName", DbType.String, string.IsNullOrEmpty(eventQuestionObj.eventName) ? string.Empty : eventQuestionObj.eventName);
                // The event dates and venue name go through unchanged, and the name and address
                // fields get the same empty-string substitution as on save.
                database.AddInParameter(dbCommand, "@EventFromDate", DbType.DateTime, eventQuestionObj.eventFromDate);
                database.AddInParameter(dbCommand, "@EventToDate", DbType.DateTime, eventQuestionObj.eventToDate);
                database.AddInParameter(dbCommand, "@VenueName", DbType.String, eventQuestionObj.venueName);
                // The update sends no venue from or to dates, because those parameters are not
                // added here at all.
                database.AddInParameter(dbCommand, "@VenueAddress1", DbType.String, string.IsNullOrEmpty(eventQuestionObj.venueAddress1) ? string.Empty : eventQuestionObj.venueAddress1);
                database.AddInParameter(dbCommand, "@VenueAddress2", DbType.String, string.IsNullOrEmpty(eventQuestionObj.venueAddress2) ? string.Empty : eventQuestionObj.venueAddress2);
                database.AddInParameter(dbCommand, "@VenueAddress3", DbType.String, string.IsNullOrEmpty(eventQuestionObj.venueAddress3) ? string.Empty : eventQuestionObj.venueAddress3);
                database.AddInParameter(dbCommand, "@VenueCity", DbType.String, string.IsNullOrEmpty(eventQuestionObj.venueCity) ? string.Empty : eventQuestionObj.venueCity);
                database.AddInParameter(dbCommand, "@VenueCounty", DbType.String, string.IsNullOrEmpty(eventQuestionObj.venueCounty) ? string.Empty : eventQuestionObj.venueCounty);
                database.AddInParameter(dbCommand, "@VenuePostcode", DbType.String, string.IsNullOrEmpty(eventQuestionObj.venuePostcode) ? string.Empty : eventQuestionObj.venuePostcode);
                database.AddInParameter(dbCommand, "@VenueCountryId", DbType.Int32, eventQuestionObj.venueCountryId);
                // The three structure flags are sent separately here too, exactly as on save.
                database.AddInParameter(dbCommand, "@IsIndoorType", DbType.Boolean, eventQuestionObj.isIndoorType);
                database.AddInParameter(dbCommand, "@IsOutDoorType", DbType.Boolean, eventQuestionObj.isOutdoorType);
                database.AddInParameter(dbCommand, "@IsTemporaryStructure", DbType.Boolean, eventQuestionObj.isTemporaryStructure);

                // The transaction rule is the same as on save: a manager that is not open causes a
                // DataException, which the catch below wraps.
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                        throw new DataException("Transaction must be open before executing a query.");

                    database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                }
                else { database.ExecuteDataSet(dbCommand); }


            }
            catch (Exception e)
            {
                // The message differs from the save path only in its verb, so the text shows
                // whether a save or an update failed.
                string exceptionMessage = string.Format(
                    "Failed to update Event Details in the database.\nReason: {0}",
                    e.Message);
                throw new System.Exception(exceptionMessage, e);
            }
        }

        /// <summary>
        /// Writes the hole-in-one figures from holeInOneObj through spSaveHoleInOneDetails, keyed
        /// by holeInOneObj.quotationId.
        /// </summary>
        public void SaveHoleInOneDetails(TransactionManager transactionManager)
        {
            try
            {
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                var dbCommand = database.GetStoredProcCommand("spSaveHoleInOneDetails");

                database.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, holeInOneObj.quotationId);
                // The counts of rounds, players, amateurs, club and tour entries are each sent as
                // Int32 with no range check here, so zero or negative values reach the procedure
                // unchanged.
                database.AddInParameter(dbCommand, "@NoOfRound", DbType.Int32, holeInOneObj.NoOfRound);
                database.AddInParameter(dbCommand, "@NoOfPlayers", DbType.Int32, holeInOneObj.NoOfPlayers);
                database.AddInParameter(dbCommand, "@NoOfAmateurs", DbType.Int32, holeInOneObj.NoOfAmateurs);
                database.AddInParameter(dbCommand, "@NoOfClub", DbType.Int32, holeInOneObj.NoOfClub);
                database.AddInParameter(dbCommand, "@NoOfTour", DbType.Int32, holeInOneObj.NoOfTour);
                
                // The main hole's number and length are also plain integers, passed without
                // validation.
                database.AddInParameter(dbCommand, "@MainHoleNumber", DbType.Int32, holeInOneObj.MainHoleNumber);
                database.AddInParameter(dbCommand, "@MainHoleLength", DbType.Int32, holeInOneObj.MainHoleLength);
                // The prize value is sent as a string rather than a decimal, so it is stored in
                // whatever format holeInOneObj holds. The description is passed as is, with no
                // empty-string substitution.
                database.AddInParameter(dbCommand, "@MainHolePrizeValue", DbType.String, holeInOneObj.MainHolePrizeValue);
                database.AddInParameter(dbCommand, "@MainHolePrizeDescription", DbType.String, holeInOneObj.MainHolePrizeDescription);
                // Execution follows the same pattern as the event methods: join the manager's open
                // transaction, or run alone when no manager is given.
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                        throw new DataException("Transaction must be open before executing a query.");

                    database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                }
                else { database.ExecuteDataSet(dbCommand); }
            }
            catch (Exception e)
            {
                // Wraps the failure with the original exception kept as InnerException.
                string exceptionMessage = string.Format(
                    "Failed to Save Hole In One  Details in the database.\nReason: {0}",
                    e.Message);
                throw new System.Exception(exceptionMessage, e);
            }
        }

        /// <summary>
        /// Takes the same parameters as SaveHoleInOneDetails but sends them to
        /// spUpdateHoleInOneDetails, with the quotation taken from the QuotationId argument.
        /// </summary>
        public void UpdateHoleInOneDetails(TransactionManager transactionManager, int QuotationId)
        {
            try
            {
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                var dbCommand = database.GetStoredProcCommand("spUpdateHoleInOneDetails");

                // holeInOneObj.quotationId is not read on this path; only the argument identifies
                // the row.
                database.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, QuotationId);
                database.AddInParameter(dbCommand, "@NoOfRound", DbType.Int32, holeInOneObj.NoOfRound);
                database.AddInParameter(dbCommand, "@NoOfPlayers", DbType.Int32, holeInOneObj.NoOfPlayers);
                database.AddInParameter(dbCommand, "@NoOfAmateurs", DbType.Int32, holeInOneObj.NoOfAmateurs);
                database.AddInParameter(dbCommand, "@NoOfClub", DbType.Int32, holeInOneObj.NoOfClub);
                database.AddInParameter(dbCommand, "@NoOfTour", DbType.Int32, holeInOneObj.NoOfTour);

                database.AddInParameter(dbCommand, "@MainHoleNumber", DbType.Int32, holeInOneObj.MainHoleNumber);
                database.AddInParameter(dbCommand, "@MainHoleLength", DbType.Int32, holeInOneObj.MainHoleLength);
                database.AddInParameter(dbCommand, "@MainHolePrizeValue", DbType.String, holeInOneObj.MainHolePrizeValue);
                database.AddInParameter(dbCommand, "@MainHolePrizeDescription", DbType.String, holeInOneObj.MainHolePrizeDescription);
                // A null manager runs the update on its own, outside any transaction.
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                        throw new DataException("Transaction must be open before executing a query.");

                    database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                }
                else { database.ExecuteDataSet(dbCommand); }
            }
            catch (Exception e)
            {
                // Wraps the failure with an update message and the original exception as
                // InnerException.
                string exceptionMessage = string.Format(
                    "Failed to update Hole In One  Details in the database.\nReason: {0}",
                    e.Message);
                throw new System.Exception(exceptionMessage, e);
            }
        }
        
        /// <summary>
        /// Stores the prize, aggregate and premium breakdown through spSaveEntryDetails. The prize
        /// figures and the quotation id come from entryListObj, while the premium figures are
        /// fields of this class.
        /// </summary>
        public void SaveEntryDetails(TransactionManager transactionManager)
        {
            try
            {
                    // The total owed is derived before the call: premium plus policy fee plus
                    // premium tax, less commission. For example, 200.00 + 25.00 + 24.00 - 30.00
                    // gives 219.00. commissionRate does not enter the sum; only commissionValue
                    // does, so commissionValue must already be computed before this runs.
                    decimal totalDuetoFENNORO = insurancePremium + policyFeeAmount + insurancePremiumtax - commissionValue;

                    // As in the other methods, a supplied manager decides which Database is used.
                    Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                    var dbCommand = database.GetStoredProcCommand("spSaveEntryDetails");

                    // The key is entryListObj.quotationId, so entryListObj must carry the
                    // quotation's id before saving.
                    database.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, entryListObj.quotationId);
                    // Prize and aggregate go through as decimals, straight from entryListObj.
                    database.AddInParameter(dbCommand, "@PrizeAmount", DbType.Decimal, entryListObj.Prize);
                    database.AddInParameter(dbCommand, "@Aggregate", DbType.Decimal, entryListObj.aggregate);
                database.AddInParameter(dbCommand, "@InsurancePremium", DbType.Decimal, insurancePremium);

                database.AddInParameter(dbCommand, "@PolicyFeeAmount", DbType.Decimal, policyFeeAmount);
                    database.AddInParameter(dbCommand, "@InsurancePremiumtax", DbType.Decimal, insurancePremiumtax);

                // Both the rate and the resulting commission value are stored, and the derived
                // total is sent with them, so the stored total matches the stored parts at the
                // time of saving.
                database.AddInParameter(dbCommand, "@CommissionRate", DbType.Decimal, commissionRate);              
                database.AddInParameter(dbCommand, "@CommissionValue", DbType.Decimal, commissionValue);
                database.AddInParameter(dbCommand, "@TotalDuetoFENNORO", DbType.Decimal, totalDuetoFENNORO);

                // A manager that is not open raises a DataException inside the try, which is then
                // wrapped like any other failure.
                if (transactionManager != null)
                    {
                        if (!transactionManager.IsOpen)
                            throw new DataException("Transaction must be open before executing a query.");

                        database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                    }
                    else { database.ExecuteDataSet(dbCommand); }
            }
            catch (Exception e)
            {
                // Wraps the failure with the original exception kept as InnerException.
                string exceptionMessage = string.Format(
                    "Failed to Save Hole In One  Details in the database.\nReason: {0}",
                    e.Message);
                throw new System.Exception(exceptionMessage, e);
            }
        }

        /// <summary>
        /// Update counterpart of SaveEntryDetails: it sends the same figures and derived total to
        /// spUpdateEntryDetails, for the quotation given by the QuotationId argument.
        /// </summary>
        public void UpdateEntryDetails(TransactionManager transactionManager, int QuotationId)
        {
            try
            {
                    // The total is recomputed here rather than shared with the save path, so a
                    // change to the formula must be made in both places to keep saved and updated
                    // totals equal.
                    decimal totalDuetoFENNORO = insurancePremium + policyFeeAmount + insurancePremiumtax - commissionValue;

                    Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                    var dbCommand = database.GetStoredProcCommand("spUpdateEntryDetails");

                    // The argument, not entryListObj.quotationId, identifies the row being
                    // updated.
                    database.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, QuotationId);
                    database.AddInParameter(dbCommand, "@PrizeAmount", DbType.Decimal, entryListObj.Prize);
                    database.AddInParameter(dbCommand, "@Aggregate", DbType.Decimal, entryListObj.aggregate);
                database.AddInParameter(dbCommand, "@InsurancePremium", DbType.Decimal, insurancePremium);

                database.AddInParameter(dbCommand, "@PolicyFeeAmount", DbType.Decimal, policyFeeAmount);
                    database.AddInParameter(dbCommand, "@InsurancePremiumtax", DbType.Decimal, insurancePremiumtax);

                database.AddInParameter(dbCommand, "@CommissionRate", DbType.Decimal, commissionRate);

                database.AddInParameter(dbCommand, "@CommissionValue", DbType.Decimal, commissionValue);
                    database.AddInParameter(dbCommand, "@TotalDuetoFENNORO", DbType.Decimal, totalDuetoFENNORO);

                    // When a manager is given, the update joins its open transaction; otherwise it
                    // runs by itself.
                    if (transactionManager != null)
                    {
                        if (!transactionManager.IsOpen)
                            throw new DataException("Transaction must be open before executing a query.");

                        database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                    }
                    else { database.ExecuteDataSet(dbCommand); }
            }
            catch (Exception e)
            {
                // Wraps the failure with an update message and keeps the original as
                // InnerException.
                string exceptionMessage = string.Format(
                    "Failed to update Hole In One  Details in the database.\nReason: {0}",
                    e.Message);
                throw new System.Exception(exceptionMessage, e);
            }
        }

        /// <summary>
        /// Writes the public liability answers from publicLiabilityQuestionObj through
        /// spSavePublicLiabilityDetails, keyed by that object's quotationId.
        /// </summary>
        public void SavePublicLiabilityDetails (TransactionManager transactionManager)
        {
            try
            {
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                var dbCommand = database.GetStoredProcCommand("spSavePublicLiabilityDetails");

                database.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, publicLiabilityQuestionObj.quotationId);
                database.AddInParameter(dbCommand, "@LiabilityLevelId", DbType.Int32, publicLiabilityQuestionObj.liabilityLevelId);
                // The sum insured is sent as a string, while the liability level and attendance
                // are integer ids.
                database.AddInParameter(dbCommand, "@PublicLiabilitySumInsured", DbType.String, publicLiabilityQuestionObj.publicLiabilitySumInsured);
                database.AddInParameter(dbCommand, "@AttendanceId", DbType.Int32, publicLiabilityQuestionObj.attendanceId);
                // The radPublicNotice field is bound to @chkPublicLiablityYes. Because the two
                // names differ, a search by one name will not find the other.
                database.AddInParameter(dbCommand, "@chkPublicLiablityYes", DbType.Boolean, publicLiabilityQuestionObj.radPublicNotice);
                // The atendanceValue field supplies @AttendanceValue, a number sent alongside the
                // AttendanceId chosen above.
                database.AddInParameter(dbCommand, "@AttendanceValue", DbType.Int32, publicLiabilityQuestionObj.atendanceValue);
                database.AddInParameter(dbCommand, "@IsPublicLiabilityBouncyCastle", DbType.Boolean, publicLiabilityQuestionObj.isPublicLiabilityBouncyCastle);
                database.AddInParameter(dbCommand, "@IsPublicLiabilityFairground", DbType.Boolean, publicLiabilityQuestionObj.isPublicLiabilityFairground);
                database.AddInParameter(dbCommand, "@IsPublicLiabilityMotorisedActivities", DbType.Boolean, publicLiabilityQuestionObj.isPublicLiabilityMotorisedActivities);
                database.AddInParameter(dbCommand, "@IsPublicLiabilityMotorisedActivitiesStatic", DbType.Boolean, publicLiabilityQuestionObj.isPublicLiabilityMotorisedActivitiesStatic);
                database.AddInParameter(dbCommand, "@IsTemporarySeating", DbType.Boolean, publicLiabilityQuestionObj.isTemporarySeating);
                // The seating capacity is sent whether or not isTemporarySeating is set; nothing
                // here ties the two together.
                database.AddInParameter(dbCommand, "@TemporarySeatingCapacity", DbType.Int32, publicLiabilityQuestionObj.temporarySeatingCapacity);
                database.AddInParameter(dbCommand, "@IsTemporarySeatingSurveyor", DbType.Boolean, publicLiabilityQuestionObj.isTemporarySeatingSurveyor);
                // publicLiabilitySuppliersPL is sent as an Int32, even though it sits among yes/no
                // answers.
                database.AddInParameter(dbCommand, "@PublicLiabilitySuppliersPL", DbType.Int32, publicLiabilityQuestionObj.publicLiabilitySuppliersPL);
                database.AddInParameter(dbCommand, "@IsCelebrities", DbType.Boolean, publicLiabilityQuestionObj.isCelebrities);
                // Free-text fields such as celebritiesInformation and claimExplanation are passed
                // as they are, without the empty-string substitution used for the venue address.
                database.AddInParameter(dbCommand, "@CelebritiesInformation", DbType.String, publicLiabilityQuestionObj.celebritiesInformation);
                database.AddInParameter(dbCommand, "@IsYourStandGreaterThan40", DbType.Boolean, publicLiabilityQuestionObj.isYourStandGreaterThan40);
                database.AddInParameter(dbCommand, "@IsYouStallAreaGreaterThan20", DbType.Boolean, publicLiabilityQuestionObj.isYouStallAreaGreaterThan20);
                database.AddInParameter(dbCommand, "@IsFirerAttendedEventLastTwoYear", DbType.Boolean, publicLiabilityQuestionObj.isFirerAttendedEventLastTwoYear);
                // The firework and firer answers are all booleans taken directly from the question
                // object, with no dependency between them checked here.
                database.AddInParameter(dbCommand, "@IsFirerAttendedPublicFireworkDisplaySafetyCourse", DbType.Boolean, publicLiabilityQuestionObj.isFirerAttendedPublicFireworkDisplaySafetyCourse);
                database.AddInParameter(dbCommand, "@IsFirerMadeClaim", DbType.Boolean, publicLiabilityQuestionObj.isFirerMadeClaim);
                database.AddInParameter(dbCommand, "@ClaimExplanation", DbType.String, publicLiabilityQuestionObj.claimExplanation);        
                database.AddInParameter(dbCommand, "@IsDTIRegulation", DbType.Boolean, publicLiabilityQuestionObj.isDTIRegulation);
                database.AddInParameter(dbCommand, "@IsCategoryFirework", DbType.Boolean, publicLiabilityQuestionObj.isCategoryFirework);
                database.AddInParameter(dbCommand, "@IsRiskAssessmentFirework", DbType.Boolean, publicLiabilityQuestionObj.isRiskAssessmentFirework);
                database.AddInParameter(dbCommand, "@IsRiskAssessmentProduced", DbType.Boolean, publicLiabilityQuestionObj.isRiskAssessmentProduced);
                database.AddInParameter(dbCommand, "@IsFirstAidProvided", DbType.Boolean, publicLiabilityQuestionObj.isFirstAidProvided);
                database.AddInParameter(dbCommand, "@IsThirdPartyFirework", DbType.Boolean, publicLiabilityQuestionObj.isThirdPartyFirework);
                database.AddInParameter(dbCommand, "@HasOwnInsurance", DbType.Boolean, publicLiabilityQuestionObj.hasOwnInsurance);

                // The transaction handling is the same as elsewhere: the manager must be open, or
                // the call fails before executing.
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                        throw new DataException("Transaction must be open before executing a query.");

                    database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                }
                else { database.ExecuteDataSet(dbCommand); }
            }
            catch (Exception e)
            {
                // Wraps the failure with a public liability message and the original exception as
                // InnerException.
                string exceptionMessage = string.Format(
                    "Failed to Save Public Liability Details in the database.\nReason: {0}",
                    e.Message);
                throw new System.Exception(exceptionMessage, e);
            }
        }

        /// <summary>
        /// Writes the employer liability level, sum insured and employee counts from
        /// employerLiabilityQuestionObj through spSaveEmployerLiabilityDetails, keyed by that
        /// object's quotationId.
        /// </summary>
        public void SaveEmployerLiabilityDetails(TransactionManager transactionManager)
        {
            try
            {
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                var dbCommand = database.GetStoredProcCommand("spSaveEmployerLiabilityDetails");

                database.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, employerLiabilityQuestionObj.quotationId);
                database.AddInParameter(dbCommand, "@LiabilityLevelId", DbType.Int32, employerLiabilityQuestionObj.liabilityLevelId);
                // As with public liability, the sum insured is sent as a string.
                database.AddInParameter(dbCommand, "@SumInsured", DbType.String, employerLiabilityQuestionObj.sumInsured);
                // Total and paid employee counts are separate integers; nothing here checks that
                // the paid count is no greater than the total.
                database.AddInParameter(dbCommand, "@NumberOfEmployee", DbType.Int32, employerLiabilityQuestionObj.numberOfEmployee);
                database.AddInParameter(dbCommand, "@NumberOfPaidEmployee", DbType.Int32, employerLiabilityQuestionObj.numberOfPaidEmployee);

                // The open check runs inside the try, as in every method in this file, so a closed
                // manager also surfaces as the wrapped Exception.
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                        throw new DataException("Transaction must be open before executing a query.");

                    database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                }
                else { database.ExecuteDataSet(dbCommand); }
            }
            catch (Exception e)
            {
                // Wraps the failure with an employer liability message and keeps the original as
                // InnerException.
                string exceptionMessage = string.Format(
                    "Failed to Save Employer Liability Details in the database.\nReason: {0}",
                    e.Message);
                throw new System.Exception(exceptionMessage, e);
            }
        }
    }
}
