/*
 * Exercises CountryMaster's country, venue, invoice company, currency and mapping methods against
 * the database, passing a null transaction to every call. Each test first saves its own rows under
 * fresh names from TestData.Unique and numbers from UniqueNumber. It then reads them back through
 * the matching populate or get methods, finding its row by id with TestData.Find, which gives null
 * when the row is absent. Rows that the CountryMaster methods have no saver for, such as quotation
 * answers, currencies and rating matrices, are written with raw SQL through TestData.Insert.
 */
using System;
using System.Data;
using System.Linq;
using HoleInOneCommon.DataObjects.Windows;
using Xunit;

namespace HoleInOneCommon.Tests
{
    public class CountryMasterTests
    {
        static readonly Random random = new Random();

        // A number no other test uses, for venue codes and policy ids.
        static int UniqueNumber()
        {
            // Random is not thread-safe and xUnit may run test classes in parallel, hence the
            // lock. Next excludes its upper bound, so results run from 1000000 to int.MaxValue -
            // 1.
            lock (random) return random.Next(1000000, int.MaxValue);
        }

        static int NewCountry(string name, string currency = "GBP", string exchangeRate = "1")
        {
            // countryId is left at 0, which makes SaveCountryDetails insert a new row and return
            // its id. Only the exchange-rate test passes a currency and rate other than GBP and
            // "1".
            var country = new CountryMaster { countryName = name, countrycode = "TC", currency = currency, exchangeRate = exchangeRate, taxRate = "5", isActive = true };
            return country.SaveCountryDetails(null);
        }

        [Fact]
        public void Countries_AreListedSavedAndDeleted()
        {
            var name = TestData.Unique("Country");
            var country = new CountryMaster { countryName = name, countrycode = "TC", currency = "EUR", exchangeRate = "1.15", taxRate = "12.5", isInsuredCountry = true, isActive = true };
            int id = country.SaveCountryDetails(null);
            Assert.True(id > 0);

            var all = country.PopulateCountryList(null).Tables[0];
            var row = TestData.Find(all, "CountryId", id);
            Assert.Equal(name, row["CountryName"]);
            // The rate is set as the string "1.15" but comes back as the decimal 1.15m, so the
            // save turns the text into a decimal column value.
            Assert.Equal(1.15m, row["ExchangeRate"]);
            Assert.True(Convert.ToBoolean(row["IsInsuredCountry"]));
            // An id of 0 lists every country, like the overload without an id, while a real id
            // gives just that one row.
            Assert.NotNull(TestData.Find(country.PopulateCountryList(null, 0).Tables[0], "CountryId", id));

            country.countryId = id;
            country.countryName = name + " renamed";
            country.isActive = false;
            // With countryId set, the same save updates the row and returns its id instead of
            // adding a new one.
            Assert.Equal(id, country.SaveCountryDetails(null));
            var one = country.PopulateCountryList(null, id).Tables[0];
            Assert.Equal(1, one.Rows.Count);
            Assert.Equal(name + " renamed", one.Rows[0]["CountryName"]);
            Assert.False(Convert.ToBoolean(one.Rows[0]["IsActive"]));

            // DeleteCountry returns the rows it removed: 1 the first time and 0 once the country
            // is gone, without throwing.
            Assert.Equal(1, country.DeleteCountry(null));
            Assert.Equal(0, country.PopulateCountryList(null, id).Tables[0].Rows.Count);
            Assert.Equal(0, country.DeleteCountry(null));
        }

        [Fact]
        public void CountryIsInUse_WhenQuotationAnswersNameItAsInsuredOrVenueCountry()
        {
            var insured = new CountryMaster { countryId = NewCountry(TestData.Unique("Insured")) };
            var venue = new CountryMaster { countryId = NewCountry(TestData.Unique("Venue")) };
            Assert.Equal(0, insured.CheckCountryIdInEventTypeAndGeneralQuestion(null));
            Assert.Equal(0, venue.CheckCountryIdInEventTypeAndGeneralQuestion(null));

            var quote = TestData.NewQuotation();
            TestData.Insert("INSERT INTO GeneralQuestion (QuotationId, InsuredCountryId) VALUES (@p0, @p1)", quote.quotationId, insured.countryId);
            TestData.Insert("INSERT INTO EventQuestion (QuotationId, VenueCountryId) VALUES (@p0, @p1)", quote.quotationId, venue.countryId);
            // The insured country is referenced only from GeneralQuestion and the venue country
            // only from EventQuestion, so each result of 1 shows that one of the two tables is
            // checked.
            Assert.Equal(1, insured.CheckCountryIdInEventTypeAndGeneralQuestion(null));
            Assert.Equal(1, venue.CheckCountryIdInEventTypeAndGeneralQuestion(null));
        }

        [Fact]
        public void Venues_AreListedSavedReadAndDeleted()
        {
            var countryName = TestData.Unique("Venue country");
            var name = TestData.Unique("Venue");
            var venue = new CountryMaster { countryId = NewCountry(countryName), venueName = name, venueAddress1 = "1 Green Lane", venueCity = "Leeds", venuePostCode = "LS1 1AA", venueContact = "Ann", isActive = true, venueCode = UniqueNumber() };
            int id = venue.SaveVenueDetails(null);
            Assert.True(id > 0);

            var row = TestData.Find(venue.PopulateVenueList(null).Tables[0], "VenueId", id);
            Assert.Equal(name, row["VenueName"]);
            // CountryName is not a venue field, so the venue list carries its country's name
            // alongside the venue.
            Assert.Equal(countryName, row["CountryName"]);

            venue.venueId = id;
            venue.venueCity = "York";
            Assert.Equal(id, venue.SaveVenueDetails(null));
            // GetVenueDetailsById returns a single DataRow whose columns are City and VenueCode,
            // not the venueCity and venueCode property names.
            row = venue.GetVenueDetailsById(null);
            Assert.Equal("York", row["City"]);
            Assert.Equal(venue.venueCode, Convert.ToInt32(row["VenueCode"]));

            Assert.Equal(1, venue.DeleteVenue(null));
            // Once the venue is deleted, reading it by id throws rather than giving null, so any
            // exception is accepted.
            Assert.ThrowsAny<Exception>(() => venue.GetVenueDetailsById(null));
        }

        [Fact]
        public void VenueCode_IsSavedOnceAndDeletedByCode()
        {
            var venue = new CountryMaster { venueCode = UniqueNumber() };
            int id = venue.SaveVenueCodeDetails(null);
            Assert.True(id > 0);
            // Saving the same code a second time returns 0, so a code gets one row only.
            Assert.Equal(0, venue.SaveVenueCodeDetails(null));
            venue.venueId = id;
            Assert.Equal(venue.venueCode, Convert.ToInt32(venue.GetVenueDetailsById(null)["VenueCode"]));

            // Deleting by code reports 1 and then 0 once no row has that code.
            Assert.Equal(1, venue.DeleteVenueByCode(null));
            Assert.Equal(0, venue.DeleteVenueByCode(null));
        }

        [Fact]
        public void InvoiceCompanies_AreListedSavedAndDeleted()
        {
            var name = TestData.Unique("Invoice company");
            var company = new CountryMaster { countryId = NewCountry(TestData.Unique("Invoice country")), invoiceName = name, invoiceSuperOfficeNumber = 4711, invoiceCity = "Bath", isActive = true };
            int id = company.SaveInvoiceCompanyDetails(null);
            Assert.True(id > 0);

            company.invoiceId = id;
            company.invoiceCity = "Bristol";
            Assert.Equal(id, company.SaveInvoiceCompanyDetails(null));
            var row = TestData.Find(company.PopulateInvoiceCompanyList(null).Tables[0], "InvoiceId", id);
            Assert.Equal(name, row["Name"]);
            Assert.Equal("Bristol", row["City"]);
            Assert.Equal(4711, Convert.ToInt32(row["SuperOfficeNumber"]));

            Assert.Equal(1, company.DeleteInvoice(null));
            // After the delete, the company is absent from the list, so Find gives null.
            Assert.Null(TestData.Find(company.PopulateInvoiceCompanyList(null).Tables[0], "InvoiceId", id));
        }

        [Fact]
        public void ExchangeRate_ChangesForEveryCountryOfTheCurrency()
        {
            var code = TestData.Unique("C");
            int currencyId = TestData.Insert("INSERT INTO Currency (Currency) VALUES (@p0)", code);
            int first = NewCountry(TestData.Unique("First"), code, "1.5");
            int second = NewCountry(TestData.Unique("Second"), code, "1.5");
            // This country has the same rate of 1.5 but the GBP currency, and it must keep its
            // rate after the change below.
            int other = NewCountry(TestData.Unique("Other"), "GBP", "1.5");

            // ChangeExchangeRate is driven only by the currency code and the new rate. For
            // example, code C… with 2.25 updates the Currency row and both countries first and
            // second.
            new CountryMaster { currency = code, exchangeRate = "2.25" }.ChangeExchangeRate(null);

            var currencies = new CountryMaster().PopulateCurrency(null);
            Assert.Equal(2.25m, TestData.Find(currencies, "CurrencyId", currencyId)["ExchangeRate"]);
            foreach (var id in new[] { first, second })
            {
                // GetCompanyWiseCurrency gives exactly one row per country, checked with Single,
                // holding that country's currency code and rate.
                var row = new CountryMaster { countryId = id }.GetCompanyWiseCurrency(null).Rows.Cast<DataRow>().Single();
                Assert.Equal(code, row["Currency"]);
                Assert.Equal(2.25m, row["ExchangeRate"]);
            }
            Assert.Equal(1.5m, new CountryMaster { countryId = other }.GetCompanyWiseCurrency(null).Rows[0]["ExchangeRate"]);
        }

        [Fact]
        public void InsuredAndEventLocationLists_FollowTheSavedFlags()
        {
            int a = NewCountry(TestData.Unique("A")), b = NewCountry(TestData.Unique("B"));
            var master = new CountryMaster { xmlString = FlagXml(a, true, b, false) };
            // Both saves return 2, one per Row element in the XML. The insured list takes a on and
            // b off, while the event location list takes the opposite flags.
            Assert.Equal(2, master.SaveInsuredCountryDetails(null));
            master.xmlString = FlagXml(a, false, b, true);
            Assert.Equal(2, master.SaveEventLocationCountryDetails(null));

            var insured = master.PopulateInsuredCountryDetails(null).Tables[0];
            var location = master.PopulateEventLocationCountryDetails(null).Tables[0];
            Assert.NotNull(TestData.Find(insured, "CountryId", a));
            Assert.Null(TestData.Find(insured, "CountryId", b));
            Assert.Null(TestData.Find(location, "CountryId", a));
            Assert.NotNull(TestData.Find(location, "CountryId", b));

            // Re-saving the insured list with flipped flags drops a and adds b, so each save sets
            // the list from the flags rather than only adding to it.
            master.xmlString = FlagXml(a, false, b, true);
            master.SaveInsuredCountryDetails(null);
            insured = master.PopulateInsuredCountryDetails(null).Tables[0];
            Assert.Null(TestData.Find(insured, "CountryId", a));
            Assert.NotNull(TestData.Find(insured, "CountryId", b));
        }

        static string FlagXml(int a, bool aOn, int b, bool bOn)
        {
            // a's flag is written as 1 or 0 and b's as true or false, so both spellings are
            // exercised. For example, FlagXml(5, true, 6, false) gives Flag 1 for country 5 and
            // Flag false for country 6.
            return string.Format("<Root><Row><CountryId>{0}</CountryId><Flag>{1}</Flag></Row><Row><CountryId>{2}</CountryId><Flag>{3}</Flag></Row></Root>", a, aOn ? 1 : 0, b, bOn ? "true" : "false");
        }

        [Fact]
        public void SchemeCountries_ReplaceThePolicysList()
        {
            int a = NewCountry(TestData.Unique("Scheme A")), b = NewCountry(TestData.Unique("Scheme B"));
            var scheme = new CountryMaster { policyId = UniqueNumber(), xmlString = string.Format("<Root><Row><CountryId>{0}</CountryId></Row><Row><CountryId>{1}</CountryId></Row></Root>", a, b) };
            // Two countries are saved, yet the call returns 1, unlike the per-row counts of the
            // flag and rating saves.
            Assert.Equal(1, scheme.SaveSchemeCountryMapping(null));
            Assert.Equal(new[] { a, b }.OrderBy(x => x), scheme.PopulateSchemeCountryMapping(null).Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["CountryId"])).OrderBy(x => x));

            scheme.xmlString = string.Format("<Root><Row><CountryId>{0}</CountryId></Row></Root>", b);
            // Saving a list of only b replaces the policy's mapping, so a is no longer listed
            // afterwards.
            scheme.SaveSchemeCountryMapping(null);
            var rows = scheme.PopulateSchemeCountryMapping(null);
            Assert.Equal(b, Convert.ToInt32(rows.Rows.Cast<DataRow>().Single()["CountryId"]));
            // A policy with no mapping gives an empty table here, whereas
            // PopulateRatingMatrixEventMapping gives null for one.
            Assert.Equal(0, new CountryMaster { policyId = UniqueNumber() }.PopulateSchemeCountryMapping(null).Rows.Count);
        }

        [Fact]
        public void CountryRatings_AreSavedPerPolicyAndCountry()
        {
            int a = NewCountry(TestData.Unique("Rated A")), b = NewCountry(TestData.Unique("Rated B"));
            int policy = UniqueNumber(), otherPolicy = UniqueNumber();
            var rating = new CountryMaster { policyId = policy, xmlString = "<Root>" + RatingXml(policy, a, 1) + RatingXml(policy, b, 2) + RatingXml(otherPolicy, a, 3) + "</Root>" };
            // The count of 3 includes the row for otherPolicy, so one call can save rows for
            // several policies.
            Assert.Equal(3, rating.SaveCountryRatingDetails(null));
            rating.xmlString = "<Root>" + RatingXml(policy, b, 4) + "</Root>";
            // Only b is resent, now with matrix 4. The listing below still has a with matrix 1, so
            // rows are updated per policy and country rather than the policy's whole list being
            // replaced.
            Assert.Equal(1, rating.SaveCountryRatingDetails(null));

            var rows = rating.PopulateCountryRatingMapping(null).Tables[0];
            // Two rows come back, a and b for this policy, because the row saved under otherPolicy
            // is not listed.
            Assert.Equal(2, rows.Rows.Count);
            Assert.Equal(1, Convert.ToInt32(TestData.Find(rows, "CountryId", a)["RatingMatrixId"]));
            Assert.Equal(4, Convert.ToInt32(TestData.Find(rows, "CountryId", b)["RatingMatrixId"]));
        }

        static string RatingXml(int policy, int country, int matrix)
        {
            return string.Format("<Row><PolicyMasterId>{0}</PolicyMasterId><CountryId>{1}</CountryId><RatingMatrixId>{2}</RatingMatrixId></Row>", policy, country, matrix);
        }

        [Fact]
        public void RatingMatrixEventMapping_ListsThePolicysRatingTablesOrNull()
        {
            int policy = UniqueNumber();
            var matrices = Enumerable.Range(0, 3).Select(i => TestData.Insert("INSERT INTO RatingMatrix (TableName) VALUES (@p0)", TestData.Unique("Table"))).ToArray();
            // This builds three event mappings for the policy: events 1 and 2 use matrices[0] and
            // event 3 uses matrices[1], with EventListId being the index plus one. matrices[2] is
            // never mapped.
            var rows = string.Concat(new[] { matrices[0], matrices[0], matrices[1] }.Select((m, e) =>
                string.Format("<Row><RatingMatrixId>{0}</RatingMatrixId><PolicyMasterId>{1}</PolicyMasterId><EventListId>{2}</EventListId></Row>", m, policy, e + 1)));
            new EventMaster { xmlString = "<Root>" + rows + "</Root>" }.SaveEventTableMapping(null);

            var table = new CountryMaster { policyId = policy }.PopulateRatingMatrixEventMapping(null);
            // matrices[0] appears once even though two events use it, so the list holds each
            // rating table a single time.
            Assert.Equal(new[] { matrices[0], matrices[1] }.OrderBy(x => x), table.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["RatingMatrixId"])).OrderBy(x => x));
            // A policy with no event mappings gives a null table rather than an empty one.
            Assert.Null(new CountryMaster { policyId = UniqueNumber() }.PopulateRatingMatrixEventMapping(null));
        }
    }
}
