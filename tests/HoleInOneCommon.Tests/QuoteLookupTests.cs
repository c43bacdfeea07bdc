/*
 * Integration tests for QuestionTransaction covering quotation lookups, numbering, stored answers,
 * special conditions, status flags, user links and list queries. They run against a database, and
 * TestData seeds rows with raw SQL where no library save is used. Most tests create quotations
 * through TestData.NewQuotation, set fields on a QuestionTransaction, call a method with a null
 * argument, then read back through Get or Populate methods. The One helper demands exactly one
 * row, so a query that pulls in rows from other quotations fails the test. Some properties, such
 * as IsPolicyPurchased, are filled by a lookup call, so assertions on them come after that call.
 */
using System;
using System.Data;
using System.Linq;
using HoleInOneCommon.DataObjects;
using Xunit;

namespace HoleInOneCommon.Tests
{
    public class QuoteLookupTests
    {
        /// <summary>
        /// Fails the test unless the table has exactly one row, then returns that row.
        /// </summary>
        private static DataRow One(DataTable table)
        {
            Assert.Single(table.Rows);
            return table.Rows[0];
        }

        /// <summary>
        /// Returns the QuotationNo column as strings in row order, so list comparisons below are
        /// order-sensitive.
        /// </summary>
        private static string[] Numbers(DataTable table)
        {
            return table.Rows.Cast<DataRow>().Select(r => r["QuotationNo"].ToString()).ToArray();
        }

        /// <summary>
        /// Adds general answers with a fixed company name and the given email. The user-link test
        /// matches quotations through this email, and the cover-page test overwrites the company.
        /// </summary>
        private static int AddGeneral(QuestionTransaction quote, string email)
        {
            return TestData.Insert("INSERT INTO GeneralQuestion (QuotationId, Email, InsuredCompany) VALUES (@p0, @p1, 'Old Ltd')", quote.quotationId, email);
        }

        [Fact]
        public void QuotationLookUps_FindByNumberIdAndCertificate()
        {
            var quote = TestData.NewQuotation();
            var byNo = new QuestionTransaction { quotationNo = quote.quotationNo };
            // With only the number set, the lookup returns the quotation and also fills
            // IsPolicyPurchased from it, which is false for a fresh quotation.
            Assert.Equal(quote.quotationId, Convert.ToInt32(One(byNo.GetQuotationDetailsByNo(null))["QuotationId"]));
            Assert.False(byNo.IsPolicyPurchased);

            // Marks the quotation as bought and gives it certificate "C" plus its number, for the
            // certificate lookup further down.
            TestData.Sql("UPDATE Quotation SET IsPolicyPurchased = TRUE, CertificateNo = @p1 WHERE QuotationId = @p0", quote.quotationId, "C" + quote.quotationNo);
            var byId = new QuestionTransaction { quotationId = quote.quotationId };
            // GetQuotationDetailsByNo also finds the quotation when only quotationId is set, and
            // it picks up the purchased flag just stored.
            Assert.Equal(quote.quotationNo, One(byId.GetQuotationDetailsByNo(null))["QuotationNo"]);
            Assert.True(byId.IsPolicyPurchased);
            Assert.Equal(quote.quotationNo, One(byId.GetQuotationDetailsById(null))["QuotationNo"]);
            Assert.Equal(quote.quotationNo, byId.GetQuotationNoByQuotationId(null));

            // The firework lookup goes by certificate number and returns the firework answers
            // joined to the quotation.
            TestData.Insert("INSERT INTO FireworkAdditionalEventQuestion (QuotationId, FireworkCompanyName) VALUES (@p0, 'Bangs Ltd')", quote.quotationId);
            var byCertificate = new QuestionTransaction { certificateNo = "C" + quote.quotationNo };
            var firework = One(byCertificate.GetFireworkQuotationDetails(null));
            Assert.Equal(quote.quotationNo, firework["QuotationNo"]);
            Assert.Equal("Bangs Ltd", firework["FireworkCompanyName"]);

            // The existence check returns 1 for a stored number and 0 for an unknown one.
            Assert.Equal(1, byNo.CheckIfQuotationExists(null));
            Assert.Equal(0, new QuestionTransaction { quotationNo = TestData.Unique("none") }.CheckIfQuotationExists(null));
        }

        [Fact]
        public void QuotationNumbers_AreComputedFromStoredNumbers()
        {
            var quote = new QuestionTransaction();
            // GetQuotationNo computes the next number without storing it: two calls agree, and the
            // number is not yet in use.
            string next = quote.GetQuotationNo(null);
            Assert.Equal(next, quote.GetQuotationNo(null));
            Assert.Equal(0, new QuestionTransaction { quotationNo = next }.CheckIfQuotationExists(null));

            new QuestionTransaction { quotationNo = next, quoteDate = DateTime.Today }.SaveHoleInOneQuotationDetails(null);
            // After the number is saved, the next one drops its first character, adds one and pads
            // to six digits after Q; for example Q000041 saved gives Q000042.
            Assert.Equal("Q" + (long.Parse(next.Substring(1)) + 1).ToString("D6"), quote.GetQuotationNo(null));

            // Edited numbers add a "-n" suffix. The base number gives "-1"; once "-1" is stored,
            // passing it gives "-2".
            Assert.Equal(next + "-1", quote.GetEditedQuotationNumber(next));
            new QuestionTransaction { quotationNo = next + "-1", quoteDate = DateTime.Today }.SaveHoleInOneQuotationDetails(null);
            Assert.Equal(next + "-2", quote.GetEditedQuotationNumber(next + "-1"));
        }

        [Fact]
        public void SavedAnswers_AreReloadedForTheirQuotationOnly()
        {
            // Two quotations receive the same kinds of answers, each marked with its own id, so
            // every read below must return only the first quotation's values.
            var quote = TestData.NewQuotation();
            var other = TestData.NewQuotation();
            foreach (var q in new[] { quote, other })
            {
                string mark = "M" + q.quotationId;
                q.generalQuestionObj = new GeneralQuestion { quotationId = q.quotationId, insuredCompany = mark };
                q.eventQuestionObj = new EventQuestion { quotationId = q.quotationId, eventName = mark };
                // Prize is set to the quotation id so the entry read-back can be told apart by
                // number.
                q.entryListObj = new HoleInOneCommon.DataObjects.Windows.EntryList { quotationId = q.quotationId, Prize = q.quotationId };
                q.publicLiabilityQuestionObj = new PublicLiabilityQuestion { quotationId = q.quotationId, celebritiesInformation = mark };
                q.employerLiabilityQuestionObj = new EmployerLiabilityQuestion { quotationId = q.quotationId, sumInsured = mark };
                q.fireworkAdditionalEventObj = new FireworkAdditionalEventQuestion { QuotationId = q.quotationId, FireworkCompanyName = mark };
                q.cancellationLiabilityQuestionObj = new CancellationLiabilityQuestion { quotationId = q.quotationId, floodDescription = mark };
                q.propertyLiabilityQuestionObj = new PropertyLiabilityQuestion { quotationId = q.quotationId, audioVisualAggregate = q.quotationId, reasonForLoss = mark };
                // Non-appearance people go in as XML that carries the quotation id in its root.
                q.XmlNonAppearanceString = "<Root><QuotationId>" + q.quotationId + "</QuotationId><Row><PersonName>" + mark + "</PersonName></Row></Root>";
                q.SaveGeneralDetails(null);
                q.SaveEventDetails(null);
                q.SaveEntryDetails(null);
                q.SavePublicLiabilityDetails(null);
                q.SaveEmployerLiabilityDetails(null);
                q.SaveFireworkAdditionalEventDetails(null);
                q.SaveCancellationLiabilityDetails(null);
                q.SavePropertyDetails(null);
                q.SaveSummaryDetails(null);
                q.SaveNonAppearanceDetails(null);
            }

            var reader = new QuestionTransaction { quotationId = quote.quotationId };
            string expected = "M" + quote.quotationId;
            Assert.Equal(expected, One(reader.GetGeneralQuestionDetailsByQuotationId(null))["InsuredCompany"]);
            // General answers can also be reached by quotation number instead of id.
            Assert.Equal(expected, One(new QuestionTransaction { quotationNo = quote.quotationNo }.GetGeneralQuestionDetails(null))["InsuredCompany"]);
            Assert.Equal(expected, One(reader.GetEventQuestionDetails(null))["EventName"]);
            // The entry prize set as Prize comes back in a column named PrizeAmount.
            Assert.Equal(quote.quotationId, Convert.ToInt32(One(reader.GetEntryQuoteDetails(null))["PrizeAmount"]));
            Assert.Equal(expected, One(reader.GetPublicLiabilityQuestionDetails(null))["CelebritiesInformation"]);
            Assert.Equal(expected, One(reader.GetEmployerLiabilityQuestionDetails(null))["SumInsured"]);
            Assert.Equal(expected, One(reader.GetFireworkQuestionDetails(null))["FireworkCompanyName"]);
            Assert.Equal(expected, One(reader.GetCancellationQuestionDetails(null))["FloodDescription"]);
            Assert.Equal(quote.quotationId, Convert.ToInt32(One(reader.GetPropertyQuestionDetails(null))["AudioVisualAggregate"]));
            // Summary details come back with the ReasonForLoss that was set on the property
            // answers.
            Assert.Equal(expected, One(reader.GetSummaryQuestionDetails(null))["ReasonForLoss"]);
            Assert.Equal(expected, One(reader.GetNonAppearanceDetails(null))["PersonName"]);
        }

        [Fact]
        public void SpecialConditions_ListedByIdAndByQuotation()
        {
            var name = TestData.Unique("Condition");
            // One active condition with a description and one stored with IsActive false.
            int id = TestData.Insert("INSERT INTO SpecialCondition (SpecialConditionName, SpecialConditionDescription) VALUES (@p0, 'No fireworks after 10pm')", name);
            int inactive = TestData.Insert("INSERT INTO SpecialCondition (SpecialConditionName, IsActive) VALUES (@p0, FALSE)", name + " old");
            // The picker list holds active conditions only.
            var list = new QuestionTransaction().PopulateSpecialConditions(null);
            Assert.NotNull(TestData.Find(list, "SpecialConditionId", id));
            Assert.Null(TestData.Find(list, "SpecialConditionId", inactive));
            // Lookup by id returns the condition's description, not its name.
            Assert.Equal("No fireworks after 10pm", new QuestionTransaction { specialConditionId = id }.GetSpecialConditionByID(null));

            var quote = TestData.NewQuotation();
            // The quotation's conditions go in as XML with their own description per row, and that
            // text is what the read-back returns instead of the master description.
            quote.XmlSpecialConditions = "<Root><QuotationId>" + quote.quotationId + "</QuotationId><Row><SpecialConditionId>" + id
                + "</SpecialConditionId><SpecialConditionDescription>Stewards at the gate</SpecialConditionDescription></Row></Root>";
            quote.SaveSpecialConditions(null);
            var row = One(quote.GetSpecialConditionsByQuotationId(null));
            Assert.Equal(id, Convert.ToInt32(row["SpecialConditionId"]));
            Assert.Equal("Stewards at the gate", row["SpecialConditionDescription"]);
        }

        [Fact]
        public void StatusUpdatesAndSubjectTo_AreStored()
        {
            var quote = TestData.NewQuotation();
            quote.IsUnderWriterRefer = true;
            quote.isCurrent = false;
            // UpdateQuotationDetails stores the underwriter-refer and current flags; expiry is
            // stored by its own update call.
            quote.UpdateQuotationDetails(null);
            quote.isExpired = true;
            quote.UpdateExpiredQuotationDetails(null);
            var row = One(quote.GetQuotationDetailsById(null));
            Assert.True(Convert.ToBoolean(row["IsUnderWriterRefer"]));
            Assert.False(Convert.ToBoolean(row["IsCurrent"]));
            Assert.True(Convert.ToBoolean(row["IsExpired"]));

            quote.eventQuestionObj = new EventQuestion { venueName = "Old Course", venueCity = "St Andrews" };
            quote.publicLiabilityQuestionObj = new PublicLiabilityQuestion { publicLiabilitySuppliersPL = 2 };
            // SaveSubjectTo takes the venue from the event answers, leaves the firework company
            // empty and sets IsFirework to 0.
            quote.SaveSubjectTo(null);
            Assert.Equal("Old Course||0", TestData.Sql("SELECT CONCAT(VenueName, '|', FireworkCompanyName, '|', IsFirework) FROM SubjectToList WHERE QuotationId = @p0", quote.quotationId));
            quote.fireworkAdditionalEventObj = new FireworkAdditionalEventQuestion { FireworkCompanyName = "Bangs Ltd", InsurancIndemnityLimit = "5m" };
            // SaveSubjectToFirework fills in the firework company and indemnity limit and sets
            // IsFirework to 1. It keeps the venue and takes suppliers 2 from the public-liability
            // answers set earlier.
            quote.SaveSubjectToFirework(null);
            Assert.Equal("Old Course|Bangs Ltd|5m|2|1", TestData.Sql("SELECT CONCAT_WS('|', VenueName, FireworkCompanyName, InsurancIndemnityLimit, PublicLiabilitySuppliersPL, IsFirework) FROM SubjectToList WHERE QuotationId = @p0", quote.quotationId));
            // Saving subject-to also flags the quotation itself as IsSubjectTo.
            Assert.True(Convert.ToBoolean(One(quote.GetQuotationDetailsById(null))["IsSubjectTo"]));
        }

        [Fact]
        public void UserLinksAndAccessChecks()
        {
            // A unique address with spaces removed, so only this test's quotations share it.
            var email = TestData.Unique("insured").Replace(" ", "") + "@example.com";
            var first = TestData.NewQuotation();
            var second = TestData.NewQuotation();
            AddGeneral(first, email);
            AddGeneral(second, email);
            // Reads UserId as text, so it can be compared with Guid.ToString.
            Func<QuestionTransaction, string> userOf = q => One(q.GetQuotationDetailsById(null))["UserId"].ToString();

            var guest = new QuestionTransaction { insuredEmailID = email, searchEmailID = email, quotationNo = first.quotationNo };
            // The email check returns 0 while no user is linked to quotations with this email, and
            // 1 after the update below.
            Assert.Equal(0, guest.ValidateInsuredEmailID(null));
            // The guest check matches the quotation number against the general-answer email; a
            // different email gives 0.
            Assert.Equal(1, guest.checkQuotationExistsForUnLoggedUser(null));
            Assert.Equal(0, new QuestionTransaction { searchEmailID = "x" + email, quotationNo = first.quotationNo }.checkQuotationExistsForUnLoggedUser(null));

            Guid user = Guid.NewGuid(), otherUser = Guid.NewGuid();
            // Links every quotation whose general answers carry this email to the user, so both
            // quotations change owner.
            new QuestionTransaction { email = email, userIdGuid = user }.UpdateEmailForAlreadyExistingUser(null);
            Assert.Equal(user.ToString(), userOf(first));
            Assert.Equal(user.ToString(), userOf(second));
            Assert.Equal(1, guest.ValidateInsuredEmailID(null));
            // The logged-in check returns 1 for the owner and 0 for another user with a
            // non-matching email.
            Assert.Equal(1, new QuestionTransaction { userIdGuid = user, quotationNo = first.quotationNo }.checkQuotationExistsForLoggedInUser(null));
            Assert.Equal(0, new QuestionTransaction { userIdGuid = otherUser, quotationNo = first.quotationNo, searchEmailID = "x" + email }.checkQuotationExistsForLoggedInUser(null));

            // quotationIds is a comma list, and a space after the comma is accepted; both
            // quotations move to the other user.
            new QuestionTransaction { userIdGuid = otherUser, quotationIds = first.quotationId + ", " + second.quotationId }.InsertUserGUIDIntoQuotation(null);
            Assert.Equal(otherUser.ToString(), userOf(first));
            Assert.Equal(otherUser.ToString(), userOf(second));

            // Ownership can be set back by quotation number or by quotation id.
            new QuestionTransaction { quotationNo = first.quotationNo, userIdGuid = user }.UpdateQuotationUserId(null);
            new QuestionTransaction { quotationId = second.quotationId, userIdGuid = user }.UpdateQuotationForUnloggedUser(null);
            Assert.Equal(user.ToString(), userOf(first));
            Assert.Equal(user.ToString(), userOf(second));
        }

        [Fact]
        public void QuoteAndPolicyLists_SplitLiveExpiredCancelledAndBought()
        {
            var user = Guid.NewGuid();
            // Four quotations for one user, each pushed into a different state: live, expired,
            // cancelled and bought.
            var quotes = Enumerable.Range(0, 4).Select(i => TestData.NewQuotation()).ToArray();
            new QuestionTransaction { userIdGuid = user, quotationIds = string.Join(",", quotes.Select(q => q.quotationId)) }.InsertUserGUIDIntoQuotation(null);
            quotes[1].isExpired = true;
            quotes[1].UpdateExpiredQuotationDetails(null);
            TestData.Sql("UPDATE Quotation SET IsCancelQuote = TRUE WHERE QuotationId = @p0", quotes[2].quotationId);
            TestData.Sql("UPDATE Quotation SET IsPolicyPurchased = TRUE WHERE QuotationId = @p0", quotes[3].quotationId);

            var mine = new QuestionTransaction { userIdGuid = user, IsLiveQuotes = true };
            // The live list shows only the untouched quotation. The non-live list shows the
            // expired one but neither the cancelled nor the bought one, and the bought one appears
            // only among policies.
            Assert.Equal(new[] { quotes[0].quotationNo }, Numbers(mine.PopulateQuotationDetails(null)));
            mine.IsLiveQuotes = false;
            Assert.Equal(new[] { quotes[1].quotationNo }, Numbers(mine.PopulateQuotationDetails(null)));
            Assert.Equal(new[] { quotes[2].quotationNo }, Numbers(mine.PopulateCancelledQuotationDetails(null)));
            Assert.Equal(new[] { quotes[3].quotationNo }, Numbers(mine.PopulatePolicyDetails(null)));

            // PopulateAllPolicies includes the bought quotation but not a live one, while
            // PopulateAllQuotations includes all four.
            var policies = Numbers(mine.PopulateAllPolicies(null));
            Assert.Contains(quotes[3].quotationNo, policies);
            Assert.DoesNotContain(quotes[0].quotationNo, policies);
            Assert.Empty(quotes.Select(q => q.quotationNo).Except(Numbers(mine.PopulateAllQuotations(null))));
        }

        [Fact]
        public void CoverPageDetails_AreSaved()
        {
            var quote = TestData.NewQuotation();
            AddGeneral(quote, "cover@example.com");
            // General and public-liability rows are seeded first, and SaveCoverPageDetails then
            // writes to them and to the quotation: company and city, employee reference, and the
            // firework and risk-assessment flags.
            TestData.Insert("INSERT INTO PublicLiabilityQuestion (QuotationId) VALUES (@p0)", quote.quotationId);
            quote.insuredCompany = "New Ltd";
            quote.insuredCity = "Leeds";
            quote.employeeReferenceNumber = "EMP-7";
            quote.isCategoryFirework = true;
            quote.isRiskAssessmentProduced = false;
            quote.SaveCoverPageDetails(null);

            var general = One(quote.GetGeneralQuestionDetailsByQuotationId(null));
            Assert.Equal("New Ltd", general["InsuredCompany"]);
            Assert.Equal("Leeds", general["InsuredCity"]);
            Assert.Equal("EMP-7", One(quote.GetQuotationDetailsById(null))["EmployeeReferenceNumber"]);
            var liability = One(quote.GetPublicLiabilityQuestionDetails(null));
            Assert.True(Convert.ToBoolean(liability["IsCategoryFirework"]));
            Assert.False(Convert.ToBoolean(liability["IsRiskAssessmentProduced"]));
        }

        [Fact]
        public void PopulateQuotationDetailsByQuotationNo_ReturnsThatQuotation()
        {
            var quote = TestData.NewQuotation();
            Assert.Equal(quote.quotationNo, One(quote.PopulateQuotationDetailsByQuotationNo(null))["QuotationNo"]);
        }
    }
}
