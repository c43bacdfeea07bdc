/*
 * Saves a web quotation through QuestionTransaction one proposal section or flag group at a time,
 * then reads each stored row back with a parameterised SELECT. Most tests start from
 * TestData.NewQuotation, which supplies a saved quotation and its id. Each section's Save method
 * then inserts one row keyed by that id, and its Update method rewrites that row. The section
 * objects hang off the quote (generalQuestionObj, eventQuestionObj and so on), so a test changes
 * fields on the same object and calls Update to store them. Most calls pass null for the
 * TransactionManager; one test passes a begun manager and rolls it back.
 */
using System;
using System.Data;
using HoleInOneCommon.DataObjects;
using HoleInOneCommon.DataObjects.Windows;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Xunit;
using HoleInOneCommon.Utils;

namespace HoleInOneCommon.Tests
{
    /// <summary>
    /// Web quote: starting a quote and saving its proposal sections, the underwriter's pricing
    /// and referral, offline payment and cancellation. Each save is read back with SQL.
    /// </summary>
    public class QuoteProposalTests
    {
        /// <summary>The quotation's row (Quotation) or its one answer row (other tables).</summary>
        private static DataRow Stored(string table, int quotationId)
        {
            // The table name is joined into the SQL text, while the quotation id goes in as an
            // Int32 parameter; callers pass fixed table names.
            Database database = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
            var command = database.GetSqlStringCommand("SELECT * FROM " + table + " WHERE QuotationId = @p0");
            database.AddInParameter(command, "@p0", DbType.Int32, quotationId);
            DataTable result = database.ExecuteDataSet(command).Tables[0];
            // Exactly one row is required. A missing row, or a second row for the same quotation
            // (for example Save called twice instead of Update), fails here rather than at a
            // column check.
            Assert.Equal(1, result.Rows.Count);
            return result.Rows[0];
        }

        /// <summary>
        /// Builds an unsaved quote. The number is QT plus the first ten hex digits of a new Guid,
        /// upper-cased, so repeated runs against one database get different numbers. The quote is
        /// valid for 30 days from today and is marked current and active.
        /// </summary>
        private static QuestionTransaction NewQuote()
        {
            return new QuestionTransaction
            {
                quotationNo = "QT" + Guid.NewGuid().ToString("N").Substring(0, 10).ToUpperInvariant(),
                quoteDate = DateTime.Today,
                quoteValidDate = DateTime.Today.AddDays(30),
                isCurrent = true,
                isActive = true
            };
        }

        /// <summary>
        /// Three start-quote variants write the Quotation row differently. The full save copies
        /// premiums and cover levels out of each section object. The firework save stores empty or
        /// zero values for sections it was not given. The hole-in-one save records the reissue
        /// source and the cover group.
        /// </summary>
        [Fact]
        public void StartQuote_FullFireworkAndReissue()
        {
            var full = NewQuote();
            full.isPropertyLiability = true;
            full.insurancePremium = 250m;
            full.publicLiabilityQuestionObj = new PublicLiabilityQuestion { publicLiabilitySumInsured = "5000000", publicLiabilityExcessPremium = 250m, publicLiabilityPremium = 120m };
            full.employerLiabilityQuestionObj = new EmployerLiabilityQuestion { sumInsured = "10000000", premium = 80m };
            full.cancellationLiabilityQuestionObj = new CancellationLiabilityQuestion { sumInsured = 20000m, cancellationPremium = 300m };
            full.propertyLiabilityQuestionObj = new PropertyLiabilityQuestion { basicCashValue = 1500m, basicCashPremium = 15m, TotalPropertySumInsuredValue = 9500m };
            // Returns the new QuotationId; null is passed for the TransactionManager.
            int id = full.SaveQuotationDetails(null);
            Assert.True(id > 0);
            DataRow row = Stored("Quotation", id);
            Assert.Equal(full.quotationNo, row["QuotationNo"]);
            Assert.Equal(true, row["IsPropertyLiability"]);   // sent as "@IsPropertyLiability " (trailing space)
            Assert.Equal("5000000", row["PublicLiabilityLevelOfCover"]);
            Assert.Equal(120m, row["PublicLiabilityInsurancePremium"]);
            Assert.Equal(300m, row["CancellationPremium"]);
            Assert.Equal(1500m, row["BasicCashLevelofCover"]);
            Assert.Equal(9500m, row["TotalPropertySumInsuredValue"]);
            Assert.Equal(250m, row["TotalInsurancePremium"]);
            // The full save writes no reissue source or cover group, so both columns stay NULL.
            Assert.Equal(DBNull.Value, row["IssuedFrom"]);
            Assert.Equal(DBNull.Value, row["CoverGroupId"]);

            var firework = NewQuote();
            firework.isPublicLiability = true;
            firework.totalPayablePremium = 99m;
            int fireworkId = firework.SaveQuotationFireworkDetails(null);
            // This assertion relies on ids growing with each insert.
            Assert.True(fireworkId > id);
            row = Stored("Quotation", fireworkId);
            // No public- or employer-liability object was set, so the firework save stores an
            // empty level of cover and a zero premium instead of NULL.
            Assert.Equal("", row["PublicLiabilityLevelOfCover"]);
            Assert.Equal(0m, row["EmployerLiabilityInsurancePremium"]);
            Assert.Equal(99m, row["TotalPayableInsurance"]);

            var reissue = NewQuote();
            // ReissueOldQuotationNo is stored as IssuedFrom, which links the new quote to the
            // quote it replaces.
            reissue.ReissueOldQuotationNo = full.quotationNo;
            reissue.coverGroupId = 2;
            int reissueId = reissue.SaveHoleInOneQuotationDetails(null);
            row = Stored("Quotation", reissueId);
            Assert.Equal(full.quotationNo, row["IssuedFrom"]);
            Assert.Equal(2, row["CoverGroupId"]);
            // This save does not write property totals, so the column stays NULL.
            Assert.Equal(DBNull.Value, row["TotalPropertySumInsuredValue"]);
        }

        [Fact]
        public void StartQuoteAndGeneralDetails_InRolledBackTransaction_DoNotStay()
        {
            // Begin must run before any save that receives the manager; both the Quotation insert
            // and the GeneralQuestion insert use it.
            var transaction = new TransactionManager();
            transaction.BeginTransaction();
            var quote = NewQuote();
            int id = quote.SaveHoleInOneQuotationDetails(transaction);
            Assert.True(id > 0);
            // The general answers need the id returned by the insert above, and that insert is
            // still inside the open transaction.
            quote.generalQuestionObj = new GeneralQuestion { quotationId = id, insuredCompany = TestData.Unique("Rolled back") };
            quote.SaveGeneralDetails(transaction);
            transaction.Rollback();

            // After Rollback neither the quotation nor its general answers remain. The counts go
            // through Convert.ToInt64 so they compare equal to the long literal.
            Assert.Equal(0L, Convert.ToInt64(TestData.Sql("SELECT COUNT(*) FROM Quotation WHERE QuotationId = @p0", id)));
            Assert.Equal(0L, Convert.ToInt64(TestData.Sql("SELECT COUNT(*) FROM GeneralQuestion WHERE QuotationId = @p0", id)));
        }

        [Fact]
        public void GeneralDetails_SavedUpdatedAndInsuredCompanyChanged()
        {
            // NewQuotation returns a quote that is already saved, so quotationId is set before any
            // section is written.
            var quote = TestData.NewQuotation();
            var company = TestData.Unique("Golf Club");
            quote.generalQuestionObj = new GeneralQuestion
            {
                quotationId = quote.quotationId, userType = "Broker", advertiseLinkId = 3, insuredCompany = company, insuredCity = "Leeds",
                insuredCountryId = EventQuestionTests.NewCountry(false), firstName = "Ann", lastName = "Lee", email = "ann@example.com", otherInsuredCountry = "Jersey"
            };
            quote.SaveGeneralDetails(null);
            DataRow row = Stored("GeneralQuestion", quote.quotationId);
            Assert.Equal(company, row["InsuredCompany"]);
            // Property names and column names differ here: advertiseLinkId lands in
            // AdvertisingLinkId and otherInsuredCountry in OtherField.
            Assert.Equal(3, row["AdvertisingLinkId"]);
            Assert.Equal("Jersey", row["OtherField"]);

            quote.generalQuestionObj.telephone = "0113 000";
            quote.generalQuestionObj.firstName = "Anne";
            // Update takes the quotation id as an argument and rewrites the existing row instead
            // of adding one; Stored's one-row check confirms this.
            quote.UpdateGeneralDetails(null, quote.quotationId);
            row = Stored("GeneralQuestion", quote.quotationId);
            Assert.Equal("Anne", row["FirstName"]);
            Assert.Equal("0113 000", row["Telephone"]);

            // The insured-company update reads the top-level insured fields on the quote, not the
            // fields on generalQuestionObj.
            quote.insuredCompany = company + " Ltd";
            quote.insuredAddress1 = "1 Fairway";
            quote.insuredPostcode = "LS1 1AA";
            quote.UpdateInsuredCompanyDetails(null);
            row = Stored("GeneralQuestion", quote.quotationId);
            Assert.Equal(company + " Ltd", row["InsuredCompany"]);
            Assert.Equal("LS1 1AA", row["InsuredPostcode"]);
            Assert.Equal(DBNull.Value, row["InsuredCity"]);   // the update sends every address field
            Assert.Equal("Anne", row["FirstName"]);           // and leaves names and contact alone
        }

        [Fact]
        public void EventDetails_SavedAndUpdated()
        {
            var quote = TestData.NewQuotation();
            var venueFrom = new DateTime(2027, 6, 1);
            quote.eventQuestionObj = new EventQuestion
            {
                quotationId = quote.quotationId, eventTypeId = EventMasterTests.NewEvent(TestData.Unique("Open")), eventName = TestData.Unique("Open"), venueName = "North Links",
                venueFromDate = venueFrom, venueToDate = venueFrom.AddDays(2), eventFromDate = venueFrom, eventToDate = venueFrom.AddDays(1),
                venueAddress1 = "Links Road", venueCity = "Troon", venueCountryId = EventQuestionTests.NewCountry(true), isIndoorType = false, isOutdoorType = true
            };
            // Event answers are saved with both the venue dates and the event dates.
            quote.SaveEventDetails(null);
            DataRow row = Stored("EventQuestion", quote.quotationId);
            Assert.Equal("Troon", row["VenueCity"]);
            Assert.Equal(true, row["IsOutDoorType"]);

            quote.eventQuestionObj.venueName = "South Links";
            quote.eventQuestionObj.eventToDate = venueFrom.AddDays(2);
            quote.eventQuestionObj.venueCity = "Ayr";
            // The same object is sent again, so fields left alone, such as the first address line
            // and the event name, come back unchanged.
            quote.UpdateEventDetails(null, quote.quotationId);
            row = Stored("EventQuestion", quote.quotationId);
            Assert.Equal("South Links", row["VenueName"]);
            Assert.Equal(venueFrom.AddDays(2), row["EventToDate"]);
            Assert.Equal("Ayr", row["VenueCity"]);
            Assert.Equal("Links Road", row["VenueAddress1"]);
            Assert.Equal(quote.eventQuestionObj.eventName, row["EventName"]);
            Assert.Equal(venueFrom.AddDays(2), row["VenueToDate"]);   // the update sends no venue dates
        }

        [Fact]
        public void HoleInOneAndEntryDetails_SavedAndUpdated()
        {
            var quote = TestData.NewQuotation();
            // Prize value is a string here, while player count, hole number and hole length are
            // integers.
            quote.holeInOneObj = new HoleInOne { quotationId = quote.quotationId, NoOfRound = 1, NoOfPlayers = 120, MainHoleNumber = 7, MainHoleLength = 165, MainHolePrizeValue = "25000", MainHolePrizeDescription = "A car" };
            quote.SaveHoleInOneDetails(null);
            Assert.Equal(120, Stored("HoleInOneQuestion", quote.quotationId)["NoOfPlayers"]);
            quote.holeInOneObj.NoOfPlayers = 144;
            quote.holeInOneObj.MainHolePrizeValue = "30000";
            // The update rewrites the player count and the prize value in place.
            quote.UpdateHoleInOneDetails(null, quote.quotationId);
            DataRow row = Stored("HoleInOneQuestion", quote.quotationId);
            Assert.Equal(144, row["NoOfPlayers"]);
            Assert.Equal("30000", row["MainHolePrizeValue"]);

            quote.entryListObj = new EntryList { quotationId = quote.quotationId, Prize = 25000m, aggregate = 50000m };
            quote.insurancePremium = 100m;
            quote.policyFeeAmount = 10m;
            quote.insurancePremiumtax = 12m;
            quote.commissionRate = 15m;
            quote.commissionValue = 15m;
            quote.SaveEntryDetails(null);
            row = Stored("EntryQuestion", quote.quotationId);
            Assert.Equal(25000m, row["PrizeAmount"]);
            // The expected total is premium 100 plus policy fee 10 plus tax 12, which gives 122,
            // minus commission 15, which gives 107.
            Assert.Equal(107m, row["TotalDuetoFENNORO"]);
            quote.commissionValue = 20m;
            quote.UpdateEntryDetails(null, quote.quotationId);
            row = Stored("EntryQuestion", quote.quotationId);
            Assert.Equal(20m, row["CommissionValue"]);
            // After the commission rises to 20 and the row is updated, the total is 122 minus 20 =
            // 102. The stored total therefore follows the quote's fields on update rather than
            // keeping the first save's value.
            Assert.Equal(102m, row["TotalDuetoFENNORO"]);
        }

        [Fact]
        public void CoverSections_SavedAndSummaryUpdated()
        {
            var quote = TestData.NewQuotation();
            int id = quote.quotationId;
            quote.publicLiabilityQuestionObj = new PublicLiabilityQuestion
            {
                quotationId = id, liabilityLevelId = 2, publicLiabilitySumInsured = "5000000", attendanceId = 3, atendanceValue = "750",
                radPublicNotice = true, isCelebrities = true, celebritiesInformation = "A comedian", temporarySeatingCapacity = 200, isCategoryFirework = false
            };
            // Each cover section is saved to its own table, keyed by the same quotation id.
            quote.SavePublicLiabilityDetails(null);
            DataRow row = Stored("PublicLiabilityQuestion", id);
            // atendanceValue is a string on the object but is read back as the integer 750.
            Assert.Equal(750, row["AttendanceValue"]);
            // radPublicNotice is stored in the chkPublicLiablityYes column.
            Assert.Equal(true, row["chkPublicLiablityYes"]);
            Assert.Equal("A comedian", row["CelebritiesInformation"]);
            Assert.Equal(false, row["IsCategoryFirework"]);
            // IsDTIRegulation is not written by this save and stays NULL.
            Assert.Equal(DBNull.Value, row["IsDTIRegulation"]);

            quote.employerLiabilityQuestionObj = new EmployerLiabilityQuestion { quotationId = id, liabilityLevelId = 1, sumInsured = "10000000", numberOfEmployee = 12, numberOfPaidEmployee = 9 };
            quote.SaveEmployerLiabilityDetails(null);
            Assert.Equal(9, Stored("EmployerLiabilityQuestion", id)["NumberOfPaidEmployee"]);

            quote.fireworkAdditionalEventObj = new FireworkAdditionalEventQuestion { QuotationId = id, FireworkCompanyName = "Sparks Ltd", IsBonfireEvent = true, SeatingCapacity = "300", Is3rdPartySuppliers = 2 };
            quote.SaveFireworkAdditionalEventDetails(null);
            row = Stored("FireworkAdditionalEventQuestion", id);
            Assert.Equal("Sparks Ltd", row["FireworkCompanyName"]);
            Assert.Equal(true, row["IsBonfireEvent"]);

            quote.cancellationLiabilityQuestionObj = new CancellationLiabilityQuestion { quotationId = id, sumInsured = 20000m, basisForCancellation = "Costs", question53b = true, floodDescription = "None", radCancellationNotice = true };
            quote.SaveCancellationLiabilityDetails(null);
            row = Stored("CancellationQuestion", id);
            // The sum insured is a decimal on the object but a text column in the table, so it is
            // parsed back with the invariant culture before comparing.
            Assert.Equal(20000m, decimal.Parse((string)row["SumInsured"], System.Globalization.CultureInfo.InvariantCulture));
            Assert.Equal(true, row["Question53b"]);
            // radCancellationNotice is stored in the chkCancellationYes column.
            Assert.Equal(true, row["chkCancellationYes"]);

            quote.propertyLiabilityQuestionObj = new PropertyLiabilityQuestion
            {
                quotationId = id, audioVisualAggregate = 8000m, audioVisualDescription = "Screens", isBasicCashValue = true, basicCashValue = 1500m,
                isLossHistroy = true, reasonForLoss = "Storm", isDeclaration = true
            };
            quote.SavePropertyDetails(null);
            row = Stored("PropertyQuestion", id);
            Assert.Equal(8000m, row["AudioVisualAggregate"]);
            Assert.Equal(1500m, row["BasicCashValue"]);

            // The summary row takes its loss-history, offence and declaration answers from
            // propertyLiabilityQuestionObj, so the property object must be set before this call.
            quote.SaveSummaryDetails(null);
            Assert.Equal("Storm", Stored("SummaryQuestion", id)["ReasonForLoss"]);
            quote.propertyLiabilityQuestionObj.isLossHistroy = false;
            quote.propertyLiabilityQuestionObj.reasonForLoss = null;
            quote.propertyLiabilityQuestionObj.isOffence = true;
            quote.UpdateSummaryDetails(null, id);
            row = Stored("SummaryQuestion", id);
            Assert.Equal(false, row["IsLossHistroy"]);
            // Setting reasonForLoss to null clears the stored reason to NULL on update.
            Assert.Equal(DBNull.Value, row["ReasonForLoss"]);
            Assert.Equal(true, row["IsOffence"]);
        }

        /// <summary>
        /// The underwriter save rewrites pricing on the existing quotation row, and each later call
        /// is checked on the flags it writes.
        /// </summary>
        [Fact]
        public void UnderwriterPricingAndReferralFlags_AreStored()
        {
            var quote = TestData.NewQuotation();
            quote.quoteValidDate = DateTime.Today.AddDays(60);
            quote.insurancePremium = 400m;
            quote.AllowSAExceedLimit = true;
            quote.publicLiabilityQuestionObj = new PublicLiabilityQuestion { publicLiabilitySumInsured = "2000000", publicLiabilityPremium = 90m };
            // basicCashSumPremium is a premium, not the basic-cash level of cover
            quote.propertyLiabilityQuestionObj = new PropertyLiabilityQuestion { basicCashValue = 1500m, basicCashSumPremium = 45m, basicCashPremium = 30m, furnishing = 700m };
            // Updates the row for quote.quotationId rather than inserting a new one.
            // QuoteValidDate, cover levels and premiums come from the quote and its section
            // objects.
            quote.SaveQuotationDetailsForUnderwriter(null);
            DataRow row = Stored("Quotation", quote.quotationId);
            Assert.Equal(DateTime.Today.AddDays(60), row["QuoteValidDate"]);
            Assert.Equal("2000000", row["PublicLiabilityLevelOfCover"]);
            Assert.Equal(1500m, row["BasicCashLevelofCover"]);
            // BasicCashPremium takes basicCashPremium (30), not basicCashSumPremium (45).
            Assert.Equal(30m, row["BasicCashPremium"]);
            // furnishing is written as the furnishing level of cover.
            Assert.Equal(700m, row["FurnishingLevelofCover"]);
            Assert.Equal(0m, row["CancellationPremium"]);   // no cancellation object: zero
            Assert.Equal(400m, row["TotalInsurancePremium"]);
            Assert.Equal(true, row["AllowSAExceedLimit"]);

            quote.quoteValidDate = DateTime.Today.AddDays(90);
            // Moves the valid-until date from 60 to 90 days ahead.
            quote.ChangeQuoteValidDateByUW(null);
            Assert.Equal(DateTime.Today.AddDays(90), Stored("Quotation", quote.quotationId)["QuoteValidDate"]);

            quote.AllowSAExceedLimit = false;
            quote.IsReferred = true;
            // This call writes both the exceed-limit permission and IsReferred.
            quote.UpdateSALimitExceedFlag(null);
            row = Stored("Quotation", quote.quotationId);
            Assert.Equal(false, row["AllowSAExceedLimit"]);
            Assert.Equal(true, row["IsReferred"]);

            quote.IsReferred = false;
            quote.IsUnderWriterRefer = true;
            // Clears IsReferred and sets IsUnderWriterRefer in one update.
            quote.UpdateQuoteReferrelFlag(null);
            row = Stored("Quotation", quote.quotationId);
            Assert.Equal(false, row["IsReferred"]);
            Assert.Equal(true, row["IsUnderWriterRefer"]);

            quote.IsUnderWriterRefer = false;
            quote.IsCurrentForRerefer = false;
            // IsCurrentForRerefer is written to IsCurrent, so a quote sent for re-referral can be
            // marked not current.
            quote.UpdateQuoteForRerefer(null);
            row = Stored("Quotation", quote.quotationId);
            Assert.Equal(false, row["IsUnderWriterRefer"]);
            Assert.Equal(false, row["IsCurrent"]);
        }

        [Fact]
        public void XmlSaves_ReplaceTheQuotationsRows()
        {
            var quote = TestData.NewQuotation();
            int id = quote.quotationId;
            // Counts are converted to long so they compare equal to the long literals below,
            // whatever numeric type COUNT returns.
            Func<string, object> count = table => Convert.ToInt64(TestData.Sql("SELECT COUNT(*) FROM " + table + " WHERE QuotationId = @p0", id));

            // The XML carries the quotation id and one Row per condition. The &amp; is XML
            // escaping and is stored as a plain ampersand.
            quote.XmlSpecialConditions = "<Root><QuotationId>" + id + "</QuotationId><Row><SpecialConditionId>3</SpecialConditionId>"
                + "<SpecialConditionDescription>Marshals &amp; stewards</SpecialConditionDescription></Row><Row><SpecialConditionId>4</SpecialConditionId></Row></Root>";
            quote.SaveSpecialConditions(null);
            Assert.Equal(2L, count("QuotationSpecialCondition"));
            Assert.Equal("Marshals & stewards", TestData.Sql("SELECT SpecialConditionDescription FROM QuotationSpecialCondition WHERE QuotationId = @p0 AND SpecialConditionId = 3", id));
            quote.XmlSpecialConditions = "<Root><QuotationId>" + id + "</QuotationId><Row><SpecialConditionId>5</SpecialConditionId></Row></Root>";
            quote.SaveSpecialConditions(null);
            // Saving a second list replaces the earlier rows for the quotation instead of adding
            // to them, so only condition 5 remains.
            Assert.Equal(5, TestData.Sql("SELECT SpecialConditionId FROM QuotationSpecialCondition WHERE QuotationId = @p0", id));
            Assert.Equal(1L, count("QuotationSpecialCondition"));

            quote.XmlReferral = "<Root><QuotationId>" + id + "</QuotationId><Row><ReferralReason>Prize above limit</ReferralReason></Row>"
                + "<Row><ReferralReason>Venue abroad</ReferralReason></Row></Root>";
            quote.SaveReferralDetails(null);
            Assert.Equal(2L, count("UnderwriterReferral"));
            // An XML with no Row elements leaves no referrals for the quotation.
            quote.XmlReferral = "<Root><QuotationId>" + id + "</QuotationId></Root>";
            quote.SaveReferralDetails(null);
            Assert.Equal(0L, count("UnderwriterReferral"));

            quote.XmlNonAppearanceString = "<Root><QuotationId>" + id + "</QuotationId><Row><PersonName>J. Smith</PersonName><Description>Guest golfer</Description></Row></Root>";
            quote.SaveNonAppearanceDetails(null);
            // Non-appearance rows are written from the same Root/Row XML shape.
            Assert.Equal("Guest golfer", Stored("NonAppearanceQuestion", id)["Description"]);
        }

        [Fact]
        public void OfflinePaymentAndCancellation_AreStoredAndRead()
        {
            var quote = TestData.NewQuotation();
            // A freshly saved quotation reads back as not cancelled.
            Assert.Equal(false, quote.GetQuotationCancelValue(null).Rows[0]["IsCancelQuote"]);

            quote.isOfflinePayment = true;
            quote.IsUpgradeSignChecked = true;
            // Writes both the offline-payment flag and the upgrade-sign flag.
            quote.SaveOfflinePaymentDetails(null);
            DataRow row = Stored("Quotation", quote.quotationId);
            Assert.Equal(true, row["IsOfflinePayment"]);
            Assert.Equal(true, row["IsUpgradeSignChecked"]);

            quote.isOfflineUpgradePayment = true;
            quote.underwriterOfflineUpgradeApproved = "J. Underwriter";
            quote.IsUpgradeSignChecked = false;
            // The upgrade save writes the approving underwriter and overwrites
            // IsUpgradeSignChecked, here back to false.
            quote.SaveOfflineUpgradePaymentDetails(null);
            row = Stored("Quotation", quote.quotationId);
            Assert.Equal("J. Underwriter", row["ApprovedUnderwriter"]);
            Assert.Equal(false, row["IsUpgradeSignChecked"]);

            quote.isCancelQuote = true;
            // IsCancelQuote and IsCancel are separate columns set by separate calls;
            // GetQuotationCancelValue reads IsCancelQuote.
            quote.SaveCancelQuoteValue(null);
            quote.IsCancel = true;
            quote.SaveCancelSignOrderDetails(null);
            Assert.Equal(true, quote.GetQuotationCancelValue(null).Rows[0]["IsCancelQuote"]);
            Assert.Equal(true, Stored("Quotation", quote.quotationId)["IsCancel"]);

            // Set to true first so the assertion below shows that the lookup overwrote it with its
            // OUT value of false.
            quote.IsPolicyPurchased = true;
            DataTable reissue = quote.GetQuotationNumberForReissueQuote(null);
            Assert.Equal(quote.quotationId, reissue.Rows[0]["QuotationId"]);
            Assert.False(quote.IsPolicyPurchased);
            // Marking the policy as purchased in the database makes the next lookup set the flag
            // to true.
            TestData.Sql("UPDATE Quotation SET IsPolicyPurchased = TRUE WHERE QuotationId = @p0", quote.quotationId);
            quote.GetQuotationNumberForReissueQuote(null);
            Assert.True(quote.IsPolicyPurchased);

            var unknown = new QuestionTransaction { quotationNo = TestData.Unique("none"), IsPolicyPurchased = true };
            // An unknown quotation number returns no rows.
            Assert.Equal(0, unknown.GetQuotationNumberForReissueQuote(null).Rows.Count);
            Assert.True(unknown.IsPolicyPurchased);   // no quotation: the OUT value is NULL and leaves it
        }
    }
}
