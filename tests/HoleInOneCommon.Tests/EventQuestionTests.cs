/*
 * Checks what EventQuestion offers a quote: the scheme's events and venue countries, the sums
 * insured and attendance bands that can be priced, a quote's currency, tax rate and categories,
 * and the referral groups and postcode limits. Each test builds a scheme for a fresh policy id
 * using the mapping saves of EventMaster, CountryMaster and PublicEmployerMaster.
 * RatingTests.MappedEvent supplies an event mapped to cover groups in the venue country's rating
 * table. Countries come from NewCountry, and results are compared by id through Ids; where
 * Assert.Equal is used, the order of the ids matters too.
 */
using System;
using System.Data;
using System.Linq;
using HoleInOneCommon.DataObjects;
using HoleInOneCommon.DataObjects.Windows;
using Xunit;

namespace HoleInOneCommon.Tests
{
    public class EventQuestionTests
    {
        /// <summary>
        /// Saves an active insured country and returns its id; callers vary only the event-location
        /// flag, the currency and the tax rate.
        /// </summary>
        internal static int NewCountry(bool isEventLocation, string currency = "GBP", string taxRate = "6")
        {
            return new CountryMaster { countryName = TestData.Unique("Land"), currency = currency, exchangeRate = "1.5", taxRate = taxRate, isInsuredCountry = true, isEventLocationCountry = isEventLocation, isActive = true }
                .SaveCountryDetails(null);
        }

        /// <summary>
        /// Reads one integer column from the first table, in the order the rows come back, such as
        /// the EventListId of each row of an event list.
        /// </summary>
        static int[] Ids(DataSet list, string column)
        {
            return list.Tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[column])).ToArray();
        }

        [Fact]
        public void EventAndCountryPickLists_AreTheSchemes()
        {
            int policy = new Random(Guid.NewGuid().GetHashCode()).Next(20000, 32767);
            int offered = EventMasterTests.NewEvent(TestData.Unique("Offered")), other = EventMasterTests.NewEvent(TestData.Unique("Other"));
            new EventMaster { xmlString = $"<Root><PolicyMasterId>{policy}</PolicyMasterId><Row><EventListId>{offered}</EventListId></Row></Root>" }.SaveSchemeEventMapping(null);
            // venue is an event location mapped to the scheme, notVenue is mapped but is not an
            // event location, and outside is an event location left off the scheme, so only venue
            // should be offered.
            int venue = NewCountry(true), notVenue = NewCountry(false), outside = NewCountry(true);
            new CountryMaster { policyId = policy, xmlString = $"<Root><Row><CountryId>{venue}</CountryId></Row><Row><CountryId>{notVenue}</CountryId></Row></Root>" }.SaveSchemeCountryMapping(null);
            var quote = TestData.NewQuotation(policy);

            var question = new EventQuestion { policyMasterId = policy };
            Assert.Contains(offered, Ids(question.PolpulateEventList(null), "EventListId"));
            Assert.DoesNotContain(other, Ids(question.PolpulateEventList(null), "EventListId"));
            Assert.Contains(venue, Ids(question.PolpulateEventCountryNames(null), "CountryId"));
            Assert.DoesNotContain(notVenue, Ids(question.PolpulateEventCountryNames(null), "CountryId"));
            Assert.DoesNotContain(outside, Ids(question.PolpulateEventCountryNames(null), "CountryId"));

            // Given only the quotation number, the lists come from the scheme the quotation was
            // made under.
            var byQuote = new EventQuestion { quotationNo = quote.quotationNo };
            Assert.Contains(offered, Ids(byQuote.PolpulateEventList(null), "EventListId"));
            Assert.Equal(Ids(question.PolpulateEventCountryNames(null), "CountryId"), Ids(byQuote.PolpulateEventCountryNamesBasedOnQuotation(null), "CountryId"));
        }

        [Fact]
        public void SumInsuredAndAttendanceLists_AreTheSchemesActiveLevelsPricedInTheVenueCountrysRatingTable()
        {
            int policy = EventMasterTests.NewPolicyId(), venue = NewCountry(true);
            // groups holds the cover groups returned by MappedEvent, and groups[0] is the event's
            // public/employer group.
            int ev = RatingTests.MappedEvent(policy, venue, out var groups);
            // A false argument saves the level or band as inactive.
            int level = PublicEmployerMasterTests.NewLiabilityLevel(1000000), inactiveLevel = PublicEmployerMasterTests.NewLiabilityLevel(2000000, false),
                unpricedLevel = PublicEmployerMasterTests.NewLiabilityLevel(3000000), fireworkLevel = PublicEmployerMasterTests.NewLiabilityLevel(4000000),
                unofferedLevel = PublicEmployerMasterTests.NewLiabilityLevel(5000000);
            int band = PublicEmployerMasterTests.NewAttendance(100), inactiveBand = PublicEmployerMasterTests.NewAttendance(200, false), fireworkBand = PublicEmployerMasterTests.NewAttendance(300);
            var master = new PublicEmployerMaster { PolicyId = policy };
            master.xmlString = "<Root>" + string.Concat(new[] { level, inactiveLevel, unpricedLevel, fireworkLevel }.Select(l => $"<Row><LiabilityLevelId>{l}</LiabilityLevelId></Row>")) + "</Root>";
            master.SaveSchemeLiabilityLevelMapping(null);
            master.xmlString = "<Root>" + string.Concat(new[] { band, inactiveBand, fireworkBand }.Select(a => $"<Row><AttendanceId>{a}</AttendanceId></Row>")) + "</Root>";
            master.SaveSchemeAttendanceMapping(null);
            // Only the level-and-band pair priced in the event's own group meets every rule. The
            // inactive pair, the level priced but not mapped to the scheme, and the firework pair
            // priced in groups[1] each fail one rule, and unpricedLevel is mapped but has no
            // premium.
            PublicEmployerMasterTests.SavePremium(policy, groups[0], 1, level, band, 100m);
            PublicEmployerMasterTests.SavePremium(policy, groups[0], 1, inactiveLevel, inactiveBand, 100m);
            PublicEmployerMasterTests.SavePremium(policy, groups[0], 1, unofferedLevel, band, 100m);
            PublicEmployerMasterTests.SavePremium(policy, groups[1], 1, fireworkLevel, fireworkBand, 100m);

            // The event's public/employer group prices level and band; with the firework flag, any group of the table.
            var question = new EventQuestion { policyMasterId = policy, venueCountryId = venue, eventTypeId = ev, isFromFirework = false };
            Assert.Equal(new[] { level }, Ids(question.PopulatePublicLiabilitySumInsured(null), "LiabilityLevelId"));
            Assert.Equal(new[] { band }, Ids(question.PopulatePublicLiabilityAttendance(null), "AttendanceId"));
            question.isFromFirework = true;
            // With the firework flag the groups[1] level and band join the lists; Assert.Equal
            // compares order, which here follows the order these rows were created.
            Assert.Equal(new[] { level, fireworkLevel }, Ids(question.PopulatePublicLiabilitySumInsured(null), "LiabilityLevelId"));
            Assert.Equal(new[] { band, fireworkBand }, Ids(question.PopulatePublicLiabilityAttendance(null), "AttendanceId"));
            question.venueCountryId = NewCountry(true);
            // A new venue country has no rating table mapping, so nothing can be priced.
            Assert.Empty(Ids(question.PopulatePublicLiabilitySumInsured(null), "LiabilityLevelId"));
        }

        [Fact]
        public void QuoteSettings_GiveCurrencyGroupsCategoriesAndTheSavedAnswers()
        {
            int policy = EventMasterTests.NewPolicyId();
            int insured = NewCountry(false, "EUR"), venue = NewCountry(true, "GBP", "12");
            int ev = RatingTests.MappedEvent(policy, venue, out var groups);
            // Allows public liability and cancellation for this insured-and-venue pair only; the
            // reversed pair has no row and gives the empty result below.
            TestData.Insert("INSERT INTO AllowedCategory (InsuredCountryId, EventLocationCountryId, IsPublicLiability, IsCancellation) VALUES (@p0, @p1, TRUE, TRUE)", insured, venue);

            var question = new EventQuestion { insuredCountryId = insured, venueCountryId = venue, eventTypeId = ev, policyMasterId = policy, isFromFirework = false };
            var settings = question.GetGeneralDetails(null).Tables[0].Rows[0];
            // GetGeneralDetails sets selectedCurrency from the insured country, while the tax rate
            // comes from the venue country: 12 rather than the default 6.
            Assert.Equal("EUR", question.selectedCurrency);
            Assert.Equal(12m, Convert.ToDecimal(settings["TaxRate"]));
            Assert.Equal(groups[0], Convert.ToInt32(settings["PublicEmployerGroup"]));

            var categories = question.CheckActiveCategories(null).Tables[0];
            Assert.True(Convert.ToBoolean(categories.Rows[0]["IsCancellation"]));
            // Property liability was not allowed in the inserted row.
            Assert.False(Convert.ToBoolean(categories.Rows[0]["IsPropertyLiability"]));
            Assert.Empty(new EventQuestion { insuredCountryId = venue, venueCountryId = insured }.CheckActiveCategories(null).Tables[0].Rows);

            var quote = EventMasterTests.NewQuoteForEvent(ev, policy, venue);
            quote.generalQuestionObj = new GeneralQuestion { quotationId = quote.quotationId, insuredCompany = "Fairs Ltd", insuredCountryId = insured };
            quote.SaveGeneralDetails(null);
            // The general and event answers saved for the quotation come back together in one row.
            var answers = new EventQuestion { quotationId = quote.quotationId }.GetGeneralndEventDetails(null).Rows[0];
            Assert.Equal("Fairs Ltd", answers["InsuredCompany"]);
            Assert.Equal(ev, Convert.ToInt32(answers["EventTypeId"]));
            Assert.Equal(venue, Convert.ToInt32(answers["VenueCountryId"]));
        }

        [Fact]
        public void ReferralChecks_GiveTheEventsGroupsAndThePostcodeLimit()
        {
            int policy = EventMasterTests.NewPolicyId(), venue = NewCountry(true);
            int ev = RatingTests.MappedEvent(policy, venue, out var groups);
            // Only groups[1] is marked as needing referral.
            TestData.Sql("UPDATE CoverGroup SET IsReferral = TRUE WHERE CoverGroupId = @p0", groups[1]);
            var referral = new EventQuestion { eventTypeId = ev, policyMasterId = policy, venueCountryId = venue }.GetGroupDetailsForReferral(null);
            Assert.Equal(groups, referral.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["CoverGroupId"])));
            // The mapped event has four groups, returned in the order of groups, with only the
            // second one flagged.
            Assert.Equal(new[] { false, true, false, false }, referral.Rows.Cast<DataRow>().Select(r => Convert.ToBoolean(r["IsReferral"])));
            Assert.Empty(new EventQuestion { eventTypeId = ev, policyMasterId = policy, venueCountryId = NewCountry(true) }.GetGroupDetailsForReferral(null).Rows);

            // Eight hex characters of a new Guid give a postcode that no other test uses.
            var postcode = Guid.NewGuid().ToString("N").Substring(0, 8);
            TestData.Insert("INSERT INTO PostCodeLimit (PostCode, OnlineAggregateLimit, CurrentOnlineAggregation) VALUES (@p0, 50000, 12500.50)", postcode);
            var question = new EventQuestion { postcode = postcode };
            question.PopulateAggregatePostCodeLimit(null);
            Assert.Equal(50000m, question.onlineAggregateLimit);
            Assert.Equal(12500.50m, question.currentOnlineAggregation);
            var unknown = new EventQuestion { postcode = postcode + "X" };
            unknown.PopulateAggregatePostCodeLimit(null);
            // An unknown postcode leaves the limit null and the current aggregation at 0.
            Assert.Null(unknown.onlineAggregateLimit);
            Assert.Equal(0m, unknown.currentOnlineAggregation);
        }
    }
}
