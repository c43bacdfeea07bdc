/*
 * Exercises the quotation, declaration-detail and entry methods of the data objects against a live
 * database, creating the rows it needs through TestData or the objects themselves so each test
 * works on fresh ids. The declaration-level tests start from NewDeclaration and call a save method
 * twice. The first call inserts. Setting the id read back from the matching Populate method turns
 * the second call into an update of the same row, which the Single() reads confirm. Optional
 * fields left unset are checked to come back as DBNull.
 */
using System;
using System.Data;
using System.Linq;
using HoleInOneCommon.DataObjects;
using HoleInOneCommon.DataObjects.Windows;
using Xunit;

namespace HoleInOneCommon.Tests
{
    public class DeclarationTests
    {
        /// <summary>
        /// Inserts a bare Declaration row and returns what TestData.Insert gives back, which
        /// callers use as the declaration id. A null quotation id is passed as DBNull.Value so the
        /// column is stored as SQL NULL.
        /// </summary>
        internal static int NewDeclaration(object quotationId = null)
        {
            return TestData.Insert("INSERT INTO Declaration (QuotationId) VALUES (@p0)", quotationId ?? DBNull.Value);
        }

        [Fact]
        public void Quotations_AreListedAndAssigned()
        {
            var live = TestData.NewQuotation();
            var expired = TestData.NewQuotation();
            // Moving the valid date to yesterday makes this quotation expired while the first one
            // stays live.
            TestData.Sql("UPDATE Quotation SET QuoteValidDate = @p0 WHERE QuotationId = @p1", DateTime.Today.AddDays(-1), expired.quotationId);

            var quotation = new Quotation();
            // The full list holds both quotations, but only the live one may appear in the live
            // list and in the assignment list below.
            var all = quotation.PopulateQuotationDetails(null).Tables[0];
            Assert.Equal(live.quotationId, Convert.ToInt32(TestData.Find(all, "QuotationNo", live.quotationNo)["QuotationId"]));
            Assert.NotNull(TestData.Find(all, "QuotationNo", expired.quotationNo));
            var one = live.PopulateQuotationDetailsByQuotationNo(null);
            Assert.Equal(live.quotationNo, one.Rows.Cast<DataRow>().Single()["QuotationNo"]);

            var liveList = quotation.PopulateLiveQuotationDetails(null);
            Assert.NotNull(TestData.Find(liveList, "QuotationNo", live.quotationNo));
            Assert.Null(TestData.Find(liveList, "QuotationNo", expired.quotationNo));

            var user = Guid.NewGuid();
            var name = TestData.Unique("Underwriter");
            var assignment = new Quotation { QuotationId = live.quotationId, QuotationNo = live.quotationNo, userIdGuid = user, UserName = name };
            // SaveQuoteAssignmentDetails reports the rows it touched, so 1 means the quotation
            // found by id was assigned.
            Assert.Equal(1, assignment.SaveQuoteAssignmentDetails(null));
            var row = TestData.Find(quotation.PopulateQuotationAssignmentDetails(null).Tables[0], "QuotationNo", live.quotationNo);
            // Both sides are turned into strings so the check does not depend on the type the
            // UserId column is read back as.
            Assert.Equal(user.ToString(), row["UserId"].ToString());
            Assert.Equal(name, row["UserName"]);
            Assert.Null(TestData.Find(quotation.PopulateQuotationAssignmentDetails(null).Tables[0], "QuotationNo", expired.quotationNo));

            // By number when no id is given; 0 when there is no such quotation.
            Assert.Equal(1, new Quotation { QuotationNo = expired.quotationNo, userIdGuid = user, UserName = name }.SaveQuoteAssignmentDetails(null));
            Assert.Equal(0, new Quotation { QuotationNo = "no such quote", userIdGuid = user, UserName = name }.SaveQuoteAssignmentDetails(null));
        }

        [Fact]
        public void HoleInOneDetails_AreSavedAndUpdated()
        {
            int declarationId = NewDeclaration();
            // HoleInOneDetailsId is left unset, so this call inserts a new row.
            var holeInOne = new HoleInOne { DeclarationId = declarationId, NoOfPlayers = 72, FirstTeeTime = "08:30", MainHoleNumber = 7, MainHolePrizeValue = "25000", Hole1HoleLenght = 150, SignRequired = 'Y' };
            holeInOne.CreateUpdateHoleInOne(null);

            var row = holeInOne.PopulateHoleInOne(null).Rows.Cast<DataRow>().Single();
            Assert.Equal(72, Convert.ToInt32(row["NoOfPlayers"]));
            Assert.Equal(150, Convert.ToInt32(row["Hole1HoleLenght"]));
            Assert.Equal("Y", row["SignRequired"]);
            // SignOrderDate was never set, so it is stored as NULL.
            Assert.Equal(DBNull.Value, row["SignOrderDate"]);

            // Taking the id from the saved row makes the next call update that row, and Single()
            // below proves no second row was added.
            holeInOne.HoleInOneDetailsId = Convert.ToInt32(row["HoleInOneDetailsId"]);
            holeInOne.NoOfPlayers = 80;
            holeInOne.SignOrderDate = new DateTime(2026, 5, 1);
            holeInOne.CreateUpdateHoleInOne(null);

            row = holeInOne.PopulateHoleInOne(null).Rows.Cast<DataRow>().Single();
            Assert.Equal(80, Convert.ToInt32(row["NoOfPlayers"]));
            Assert.Equal(new DateTime(2026, 5, 1), row["SignOrderDate"]);
        }

        [Fact]
        public void SupportServices_AreSavedAndUpdated()
        {
            int declarationId = NewDeclaration();
            var services = new SupportService { DeclarationId = declarationId, EnvelopeRequired = 'Y', EquipmentRequired = true, WitnessDetails = "Two witnesses", SignInvoiceBrokerId = 5, SponsorName = "Sponsor" };
            services.CreateUpdateSupportServices(null);

            var row = services.PopulateSupportServices(null).Rows.Cast<DataRow>().Single();
            Assert.Equal("Y", row["EnvelopeRequired"]);
            // The SignInvoiceBrokerId property is stored in the SignBrokerId column.
            Assert.Equal(5, Convert.ToInt32(row["SignBrokerId"]));
            Assert.Equal(DBNull.Value, row["AHNODate"]);

            services.SupportServicesId = Convert.ToInt32(row["SupportServicesId"]);
            services.SponsorName = "Other sponsor";
            services.AHNODate = new DateTime(2026, 6, 2);
            services.CreateUpdateSupportServices(null);

            row = services.PopulateSupportServices(null).Rows.Cast<DataRow>().Single();
            Assert.Equal("Other sponsor", row["SponsorName"]);
            Assert.Equal(new DateTime(2026, 6, 2), row["AHNODate"]);
        }

        [Fact]
        public void Entries_AreSavedReadUpdatedAndDeleted()
        {
            int declarationId = NewDeclaration();
            var entry = new EntryList { declarationId = declarationId, creationDate = DateTime.Today, OrderDate = DateTime.Today, premium = 1234.56m, exchangeRate = 1.25, cancellationAmount = 500m, Comment = "First", SignCost = 49.50m };
            // An insert reports its new id through newEntryId.
            entry.CreateUpdateEntryDetails(null);
            Assert.True(entry.newEntryId > 0);

            entry.entryId = entry.newEntryId;
            var row = entry.GetEntryDetailsById(null).Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal(1234.56m, row["Premium"]);
            Assert.Equal(500m, row["CancellationAmount"]);
            Assert.Equal(49.50m, row["SignCost"]);
            Assert.Equal(DBNull.Value, row["TerrorismAmount"]);

            entry.premium = 99m;
            // Clearing newEntryId shows that the update call writes the existing entryId back into
            // it rather than a fresh id.
            entry.newEntryId = null;
            entry.CreateUpdateEntryDetails(null);
            Assert.Equal(entry.entryId, entry.newEntryId);
            row = entry.PopulateEntry().Rows.Cast<DataRow>().Single();
            Assert.Equal(99m, row["Premium"]);

            // Delete returns the number of rows removed, and PopulateEntry then returns no rows.
            Assert.Equal(1, entry.DeleteEntryDetails(null));
            Assert.Equal(0, entry.PopulateEntry().Rows.Count);
        }

        [Fact]
        public void WebEntries_AreSavedAndUpdatedForTheirQuotation()
        {
            var quote = TestData.NewQuotation();
            int declarationId = NewDeclaration(quote.quotationId);
            // The declaration is tied to a quotation so that UpdateWebEntryDetails can be tried
            // with both a matching and a non-matching quotation id.
            var entry = new EntryList { declarationId = declarationId, creationDate = DateTime.Today, premium = 100m, taxAmount = 12m, aggregate = 5000m };
            entry.SaveWebEntryDetails(null);
            var row = entry.PopulateEntry().Rows.Cast<DataRow>().Single();
            Assert.Equal(12m, row["TaxAmount"]);

            entry.premium = 150m;
            entry.UpdateWebEntryDetails(null, quote.quotationId);
            entry.premium = 999m;
            // With another quotation's id the update leaves the row alone, so the premium stays
            // 150 and the untouched aggregate stays 5000.
            entry.UpdateWebEntryDetails(null, TestData.NewQuotation().quotationId);

            row = entry.PopulateEntry().Rows.Cast<DataRow>().Single();
            Assert.Equal(150m, row["Premium"]);
            Assert.Equal(5000m, row["Aggregate"]);
        }
    }
}
