/*
 * Exercises the read side of QuestionTransaction. This covers the underwriter and generated-quote
 * lists, the view-quote, venue, hole and prize screens, and sign delivery and upgrade-sign orders.
 * It also covers the payment and document data sets and document-library matching. Most tests
 * build a quotation with NewAnsweredQuotation, which saves general, event and hole-in-one answers
 * through the library so the joined reads have rows to return. Rows the library has no save for
 * are inserted with TestData SQL, and the last test checks that link tokens survive an encryption
 * round trip.
 */
using System;
using System.Data;
using System.Linq;
using HoleInOneCommon.DataObjects;
using HoleInOneCommon.DataObjects.PaymentGateway;
using HoleInOneCommon.DataObjects.Windows;
using Xunit;

namespace HoleInOneCommon.Tests
{
    /// <summary>
    /// Reads are checked against data written moments earlier, and unique names keep rows from
    /// other runs out of the matches.
    /// </summary>
    public class QuoteScreenTests
    {
        /// <summary>
        /// Saves a country and returns its id. Callers pass a unique name so the joins to country
        /// names can be checked.
        /// </summary>
        private static int NewCountry(string name)
        {
            return new CountryMaster { countryName = name, countrycode = "TC", currency = "EUR", exchangeRate = "1", taxRate = "5", isActive = true }.SaveCountryDetails(null);
        }

        /// <summary>A quote with general, event and hole-in-one answers, saved through the library.</summary>
        private static QuestionTransaction NewAnsweredQuotation(int insuredCountryId = 0, int venueCountryId = 0)
        {
            // Each answer object carries the id of the quotation saved just above. Country ids are
            // 0 unless the caller passes saved countries.
            var quote = TestData.NewQuotation();
            quote.generalQuestionObj = new GeneralQuestion { quotationId = quote.quotationId, insuredCompany = TestData.Unique("Golf Ltd"), firstName = "Ann", lastName = "Lee", email = TestData.Unique("ann") + "@example.com", insuredCountryId = insuredCountryId };
            quote.SaveGeneralDetails(null);
            quote.eventQuestionObj = new EventQuestion { quotationId = quote.quotationId, eventName = "Spring Open", venueName = "Old Course", venueCountryId = venueCountryId, eventFromDate = DateTime.Today.AddDays(40), eventToDate = DateTime.Today.AddDays(41) };
            quote.SaveEventDetails(null);
            quote.holeInOneObj = new HoleInOne { quotationId = quote.quotationId, NoOfPlayers = 80, MainHoleNumber = 7, MainHoleLength = 165, MainHolePrizeValue = "25000", MainHolePrizeDescription = "Car" };
            quote.SaveHoleInOneDetails(null);
            return quote;
        }

        private static DataRow Single(DataTable table)
        {
            // Assert.Single fails unless the table holds exactly one row, and it returns that row.
            return Assert.Single(table.Rows.Cast<DataRow>());
        }

        [Fact]
        public void UserGuid_IsFoundByEmail()
        {
            var userId = Guid.NewGuid();
            var email = TestData.Unique("user") + "@example.com";
            // UserId is stored in its string form, and the lookup must turn it back into a Guid.
            TestData.Sql("INSERT INTO WebUser (UserId, Email) VALUES (@p0, @p1)", userId.ToString(), email);

            Assert.Equal(userId, new QuestionTransaction { searchEmailID = email }.GetUserGUIDFromEmailId(null));
            // An email that matches no user gives Guid.Empty.
            Assert.Equal(Guid.Empty, new QuestionTransaction { searchEmailID = "nobody." + email }.GetUserGUIDFromEmailId(null));
        }

        [Fact]
        public void RejectedQuote_LeavesTheUnderwriterAndGeneratedLists()
        {
            var quote = NewAnsweredQuotation();
            quote.IsUnderWriterRefer = true;
            // The underwriter list holds only quotations referred to the underwriter; the
            // not-referred quote at the end confirms this.
            quote.UpdateQuoteReferrelFlag(null);
            Assert.NotNull(TestData.Find(quote.PopulateQuotationDetailsForUnderwriter(null), "QuotationId", quote.quotationId));
            var generated = TestData.Find(quote.getGeneratedQuotationDetails(), "QuotationId", quote.quotationId);
            // The generated list carries the email from the general answers.
            Assert.Equal(quote.generalQuestionObj.email, generated["Email"]);

            // Rejecting a quotation removes it from both lists.
            quote.UpdateQuotationRejectFlag(null);
            Assert.Null(TestData.Find(quote.PopulateQuotationDetailsForUnderwriter(null), "QuotationId", quote.quotationId));
            Assert.Null(TestData.Find(quote.getGeneratedQuotationDetails(), "QuotationId", quote.quotationId));

            var notReferred = NewAnsweredQuotation();
            Assert.Null(TestData.Find(notReferred.PopulateQuotationDetailsForUnderwriter(null), "QuotationId", notReferred.quotationId));
        }

        [Fact]
        public void ViewQuoteAndAdditionalQuestions_ShowTheAnswers()
        {
            string insured = TestData.Unique("Insured"), venue = TestData.Unique("Venue");
            // Distinct country names show that the view joins the insured country and the venue
            // country separately.
            var quote = NewAnsweredQuotation(NewCountry(insured), NewCountry(venue));
            var view = Single(quote.getViewQuoteDetails(null));
            Assert.Equal(quote.quotationNo, view["QuotationNo"]);
            Assert.Equal(quote.generalQuestionObj.insuredCompany, view["InsuredCompany"]);
            Assert.Equal(insured, view["InsuredCountryName"]);
            Assert.Equal(venue, view["VenueCountryName"]);
            Assert.Equal("Spring Open", view["EventName"]);
            // Certificate details for the same quotation report the same quotation number.
            Assert.Equal(view["QuotationNo"], Single(quote.GetCertificateDetailsByQuotationId(null))["QuotationNo"]);

            // Ancillary prizes have no library save, so two are inserted directly and their ids
            // are used below.
            int car = TestData.Insert("INSERT INTO AncillaryPrize (AncillaryPrizeDescription) VALUES (@p0)", "Car");
            int clubs = TestData.Insert("INSERT INTO AncillaryPrize (AncillaryPrizeDescription) VALUES (@p0)", "Golf clubs");
            // The replacement objects carry no quotation id, so the update keys on
            // quote.quotationId. It writes every venue field, including a venue country of 0.
            quote.eventQuestionObj = new EventQuestion { eventName = "Summer Open", venueName = "New Links", venueAddress1 = "1 Tee Road", venueCity = "Ayr", venueCounty = "Ayrshire", venuePostcode = "KA7 1AA" };
            quote.holeInOneObj = new HoleInOne { Hole2HoleNumber = 12, Hole2HoleLenght = 140, Hole2AncillaryPrizeId = clubs, Hole2PrizeValue = "1500", Hole4HoleNumber = 16, Hole4HoleLenght = 180, Hole4AncillaryPrizeId = car, Hole4PrizeValue = "20000" };
            quote.UpdateAdditionalQuestionsDetailsByQuatationId(null);

            var venueRow = Single(quote.getVenueDetails(null));
            Assert.Equal("Summer Open", venueRow["EventName"]);
            Assert.Equal("New Links", venueRow["VenueName"]);
            Assert.Equal("Ayrshire", venueRow["VenueCounty"]);
            // venueCountryId was left at its default, and the update wrote that 0 over the earlier
            // value.
            Assert.Equal(0, Convert.ToInt32(venueRow["VenueCountryId"]));

            var holes = Single(quote.getHoleAndLengthDetails(null));
            // The additional-questions update does not touch the main hole, so 7 from the first
            // save remains; extra holes that were not set read back as 0.
            Assert.Equal(7, Convert.ToInt32(holes["MainHoleNumber"]));
            Assert.Equal(16, Convert.ToInt32(holes["HoleNumber4"]));
            Assert.Equal(180, Convert.ToInt32(holes["HoleLength4"]));
            Assert.Equal(0, Convert.ToInt32(holes["HoleNumber1"]));

            var prizes = quote.getAncillaryPrizeDetails(null).Rows.Cast<DataRow>().ToList();
            // Only holes given a prize id appear, and the expected order is hole 2's prize before
            // hole 4's.
            Assert.Equal(new[] { "Golf clubs", "Car" }, prizes.Select(r => (string)r["AncillaryPrizeDescription"]));
            Assert.Equal(new[] { 12, 16 }, prizes.Select(r => Convert.ToInt32(r["HoleNumber"])));
            Assert.Equal("20000", prizes[1]["AncillaryPrizeValue"]);

            var main = Single(quote.GetMainHole(null));
            Assert.Equal("Car", main["MainHolePrizeDescription"]);
            Assert.Equal(165, Convert.ToInt32(main["MainHoleLength"]));
            var details = Single(quote.GetHoleInOneDetails(null));
            // NoOfPlayers keeps the first save's 80, although the replacement object left it at 0,
            // so the update does not write it.
            Assert.Equal(80, Convert.ToInt32(details["NoOfPlayers"]));
            // The hole-in-one details show the prize id written by the update.
            Assert.Equal(clubs, Convert.ToInt32(details["Hole2AncillaryPrizeId"]));
        }

        [Fact]
        public void Summary_IsRead()
        {
            var quote = TestData.NewQuotation();
            quote.propertyLiabilityQuestionObj = new PropertyLiabilityQuestion { quotationId = quote.quotationId, isLossHistroy = true, reasonForLoss = "Storm", isDeclaration = true };
            // The summary is saved from the property object's loss and declaration answers.
            quote.SaveSummaryDetails(null);

            var summary = Single(quote.getSummaryDetails(null));
            Assert.Equal("Storm", summary["ReasonForLoss"]);
            Assert.True(Convert.ToBoolean(summary["IsDeclaration"]));
        }

        [Fact]
        public void SignDelivery_IsSavedUpdatedAndOnThePaymentScreen()
        {
            var quote = NewAnsweredQuotation();
            quote.objPaymentCustomer = new PaymentCustomer { CompanyName = "Golf Ltd", Address1 = "1 Tee Road", City = "Ayr", County = "Ayrshire", PostCode = "KA7 1AA", CountryId = 44, InsuredBusinessType = 2, InsuredFSAStatus = 1 };
            quote.SignDeliveryDetails(null);
            var saved = Single(quote.getSignDeliveryDetails(null));
            // Column names are as the query returns them, ComapnyName included. County is read
            // back under Country, and the numeric CountryId comes back as the text "44" in
            // OtherCountry.
            Assert.Equal("Golf Ltd", saved["ComapnyName"]);
            Assert.Equal("Ayrshire", saved["Country"]);
            Assert.Equal("44", saved["OtherCountry"]);
            Assert.Equal(2, Convert.ToInt32(saved["InsuredBusinessTypes"]));

            // The update takes a new PaymentCustomer, so otherSignCountry now fills OtherCountry;
            // the sign-order flag comes from the quote itself.
            quote.objPaymentCustomer = new PaymentCustomer { CompanyName = "Golf Ltd", Address1 = "2 Green Lane", City = "Troon", otherSignCountry = "Isle of Man", contactName = "Bob", contactTelephone = "0123" };
            quote.IsSignOrderCompleted = true;
            quote.UpdateSignDeliveryDetails(null);
            var updated = Single(quote.getSignDeliveryDetails(null));
            Assert.Equal("2 Green Lane", updated["Address1"]);
            Assert.Equal("Isle of Man", updated["OtherCountry"]);
            Assert.Equal("Bob", updated["ContactName"]);
            Assert.True(Convert.ToBoolean(updated["IsSignOrderCompleted"]));

            var payment = quote.getPaymentScreenDetails(null);
            // The payment screen returns three tables. The quotation is first and the sign
            // delivery address is third, showing the updated city.
            Assert.Equal(3, payment.Tables.Count);
            Assert.Equal(quote.quotationNo, Single(payment.Tables[0])["QuotationNo"]);
            Assert.Equal("Troon", Single(payment.Tables[2])["City"]);
        }

        [Fact]
        public void UpgradeSign_FlagAndOrderMakeTheSignOrder()
        {
            var quote = NewAnsweredQuotation();
            quote.IsUpgradeSignChecked = true;
            quote.SignCost = 49.50m;
            quote.SignPackageVersionId = 3;
            // The flag, sign cost and package version are saved together and read back as
            // IsUpgrade, SignCost and SignPackageVersionId.
            quote.UpdateUpgradeSignFlagByQuotationId(null);
            var flag = Single(quote.getIsUpgradeFlag(null));
            Assert.True(Convert.ToBoolean(flag["IsUpgrade"]));
            Assert.Equal(49.50m, flag["SignCost"]);
            Assert.Equal(3, Convert.ToInt32(flag["SignPackageVersionId"]));

            quote.UpgradeSignPrizeDescription = "Win a car";
            quote.UpgradeSignSponsorsName = "Acme";
            quote.UpgradeSignSponsorsLogoFileName = "logo.png";
            quote.IsUpgradeSignPack = true;
            quote.UpgradeSignCreatedDate = new DateTime(2026, 5, 1, 10, 30, 0);
            quote.SaveUpgradeSignOrder(null);
            quote.UpgradeSignSponsorsName = "Acme Cars";
            // Save followed by Update leaves one order row, with the sponsor name from the update
            // and the other fields from the save.
            quote.UpdateUpgradeSignOrder(null);
            var order = Single(quote.getUpgradeSignOrderDetails(null));
            Assert.Equal("Acme Cars", order["SponsorsName"]);
            Assert.Equal("logo.png", order["SponsorsLogoFileName"]);
            // The created date is stored with its time of day.
            Assert.Equal(quote.UpgradeSignCreatedDate, order["CreatedDate"]);

            quote.objPaymentCustomer = new PaymentCustomer { CompanyName = "Golf Ltd", City = "Ayr" };
            quote.SignDeliveryDetails(null);
            // The sign order combines the delivery address with the upgrade order's prize
            // description and the sign cost from the flag update.
            var signOrder = Single(quote.signOrderDetails(null));
            Assert.Equal("Ayr", signOrder["City"]);
            Assert.Equal("Win a car", signOrder["PrizeDescription"]);
            Assert.Equal(49.50m, signOrder["SignCost"]);

            var document = quote.getQuotationDetailsForSignOrderDetails(null);
            // The sign-order document holds the event, main hole and upgrade order tables, in that
            // order.
            Assert.Equal(3, document.Tables.Count);
            Assert.Equal("Spring Open", Single(document.Tables[0])["EventName"]);
            Assert.Equal(7, Convert.ToInt32(Single(document.Tables[1])["MainHoleNumber"]));
            Assert.Equal("Acme Cars", Single(document.Tables[2])["SponsorsName"]);
        }

        [Fact]
        public void QuoteEmailAndCertificateDocuments_HaveTheQuoteHoleAndPremium()
        {
            var quote = NewAnsweredQuotation();
            quote.entryListObj = new EntryList { quotationId = quote.quotationId };
            quote.insurancePremium = 100m;
            quote.policyFeeAmount = 10m;
            quote.SaveEntryDetails(null);

            // One lookup uses only the quotation number and the other uses the quotation id; both
            // must return the same three tables.
            var byNumber = new QuestionTransaction { quotationNo = quote.quotationNo }.getQuotationDetailsForQuoteEmailDocument(null);
            var byId = quote.getQuotationDetailsForCertificate(null);
            foreach (var document in new[] { byNumber, byId })
            {
                Assert.Equal(3, document.Tables.Count);
                Assert.Equal(quote.quotationId, Convert.ToInt32(Single(document.Tables[0])["QuotationId"]));
                Assert.Equal("Car", Single(document.Tables[1])["MainHolePrizeDescription"]);
                // The premium table shows the premium saved with the entry details.
                Assert.Equal(100m, Single(document.Tables[2])["InsurancePremium"]);
            }
        }

        [Fact]
        public void DocumentLibrary_MatchesPolicyAndCountries()
        {
            // A random high policy id keeps these rows apart from other data.
            int policy = 900000 + new Random().Next(99999);
            string name = TestData.Unique("Doc");
            // Inserts three library rows: one for any country, one for insured country 1 with any
            // venue, and one for insured country 2 with venue 5.
            TestData.Sql("INSERT INTO DocumentLibrary (PolicyMasterId, InsuredCountryId, VenueCountryId, DocumentName, DocumentPath) VALUES (@p0, NULL, NULL, @p1, 'all.pdf'), (@p0, 1, NULL, @p2, 'uk.pdf'), (@p0, 2, 5, @p3, 'us5.pdf')",
                policy, name + " all", name + " insured 1", name + " insured 2 venue 5");

            // Only names with this run's prefix are kept, so other rows for the same policy id do
            // not disturb the comparison.
            Func<int, int, string[]> documents = (insured, venue) => new QuestionTransaction { policyMasterId = policy, insuredCountryId = insured, venueCountryId = venue }
                .getDocumentLibraryPath(null).Rows.Cast<DataRow>().Select(r => (string)r["DocumentName"]).Where(n => n.StartsWith(name)).ToArray();
            // NULL country columns act as wildcards, so insured 1 with venue 5 matches both the
            // general row and the insured-1 row.
            Assert.Equal(new[] { name + " all", name + " insured 1" }, documents(1, 5));
            Assert.Equal(new[] { name + " all", name + " insured 2 venue 5" }, documents(2, 5));
            // Venue 6 misses the venue-5 row, which leaves only the general document.
            Assert.Equal(new[] { name + " all" }, documents(2, 6));
        }

        [Fact]
        public void OutboundEmail_IsRecorded()
        {
            var quote = TestData.NewQuotation();
            quote.SEFirstName = "Ann";
            quote.SELastName = "Lee";
            quote.SEEmailTo = TestData.Unique("to") + "@example.com";
            quote.SEEmailFrom = "quotes@example.com";
            quote.SEEmailSubject = "Your quote " + quote.quotationNo;
            quote.SEEventDate = new DateTime(2026, 6, 1);
            // This save takes no transaction argument; the stored row is found by recipient and
            // subject.
            quote.SaveOutboundEmailDetails();

            // The date literal in the SQL must match SEEventDate.
            Assert.Equal(quote.quotationId, Convert.ToInt32(TestData.Sql("SELECT QuotationId FROM OutboundEmail WHERE EmailTo = @p0 AND EmailSubject = @p1 AND EventDate = '2026-06-01'", quote.SEEmailTo, quote.SEEmailSubject)));
        }

        [Fact]
        public void PolicyDetails_AreFoundByQuotationNumber()
        {
            // The saved master policy's id links the new quotation to that policy.
            int policyId = new MasterPolicyDetails { certificateNo = TestData.Unique("CERT") }.SaveWebPolicyDetails(null);
            var quote = TestData.NewQuotation(policyId);

            Assert.Equal(policyId, Convert.ToInt32(Single(quote.PopulatePolicyDetailsByQuotationId(null))["MasterPolicyId"]));
        }

        [Fact]
        public void LinkToken_DecryptsBackEvenWithSpacesForPluses()
        {
            var quote = new QuestionTransaction();
            string text = "QuotationNo=Q123&Email=ann@example.com";
            // For this text the token contains a plus sign.
            string token = quote.Encrypt(text);
            Assert.NotEqual(text, token);
            Assert.Contains("+", token);
            Assert.Equal(text, quote.Decrypt(token));
            // A plus in a query string is decoded as a space, and Decrypt still returns the
            // original text after that substitution.
            Assert.Equal(text, quote.Decrypt(token.Replace("+", " ")));
        }
    }
}
