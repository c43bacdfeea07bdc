/*
 * Checks that rating lookups for an event reach the premiums and rates stored against that event's
 * cover groups. The groups are found through the rating table linked to the venue country under
 * the policy. MappedEvent builds that chain for a test: a rating table, four cover groups in it,
 * the country-to-table link and the event-to-groups link, the two links saved through the
 * library's XML save methods. Each test then inserts rates against the returned groups and queries
 * through the question objects. It then changes one input at a time to show that a mismatch gives
 * an empty table or zero.
 */
using System;
using System.Data;
using System.Linq;
using HoleInOneCommon.DataObjects;
using HoleInOneCommon.DataObjects.Windows;
using Xunit;

namespace HoleInOneCommon.Tests
{
    public class RatingTests
    {
        /// <summary>
        /// The event (a new one when 0) mapped under the policy, through the library, to new cover groups of
        /// a new rating table, which becomes the venue country's rating table under the policy; groups holds
        /// the public/employer, cancellation, property and prize groups.
        /// </summary>
        internal static int MappedEvent(int policy, int venue, out int[] groups, int ev = 0)
        {
            // The rating table row is inserted first because every cover group row below carries
            // its id.
            int matrix = TestData.Insert("INSERT INTO RatingMatrix (TableName) VALUES (@p0)", TestData.Unique("Table"));
            // CoverFlag runs 1 to 4, so groups[0] to groups[3] come out in flag order, which is
            // the order the mapping XML below hands them out.
            groups = Enumerable.Range(1, 4).Select(flag => TestData.Insert("INSERT INTO CoverGroup (RatingMatrixId, CoverFlag, GroupName) VALUES (@p0, @p1, 'G')", matrix, flag)).ToArray();
            // Passing an existing event lets a second call map the same event to another venue
            // country with its own table and groups, as the first test does.
            ev = ev != 0 ? ev : EventMasterTests.NewEvent(TestData.Unique("Rated"));
            // Links the venue country to the new table under the policy; the tests below show
            // lookups pick the table by policy and venue country together.
            new CountryMaster { xmlString = $"<Root><Row><PolicyMasterId>{policy}</PolicyMasterId><CountryId>{venue}</CountryId><RatingMatrixId>{matrix}</RatingMatrixId></Row></Root>" }
                .SaveCountryRatingDetails(null);
            new EventMaster
            {
                // Each group element takes one id in flag order, so the public/employer element
                // gets groups[0] and the prize element groups[3].
                xmlString = $"<Root><Row><RatingMatrixId>{matrix}</RatingMatrixId><PolicyMasterId>{policy}</PolicyMasterId><EventListId>{ev}</EventListId><PublicEmployerGroup>{groups[0]}</PublicEmployerGroup>"
                    + $"<CancellationGroup>{groups[1]}</CancellationGroup><PropertyGroup>{groups[2]}</PropertyGroup><PriceHNOGroup>{groups[3]}</PriceHNOGroup></Row></Root>"
            }.SaveEventTableMapping(null);
            return ev;
        }

        [Fact]
        public void PublicLiabilityPremium_IsTheSavedPremiumOfTheEventsGroupInTheVenueCountrysRatingTable()
        {
            int policy = EventMasterTests.NewPolicyId();
            int venue = EventQuestionTests.NewCountry(true), otherVenue = EventQuestionTests.NewCountry(true);
            // Same event under two venue countries, each with its own table and groups, so only
            // the venue decides which premium comes back.
            int ev = MappedEvent(policy, venue, out var groups);
            MappedEvent(policy, otherVenue, out var otherGroups, ev);
            int level = PublicEmployerMasterTests.NewLiabilityLevel(5000000), band = PublicEmployerMasterTests.NewAttendance(500), unpricedBand = PublicEmployerMasterTests.NewAttendance(900);
            // Two premiums share group, level and band and differ only in the third argument; the
            // question asks for type 1, so 210 must win over 99, and Single() fails if both rows
            // come back.
            PublicEmployerMasterTests.SavePremium(policy, groups[0], 1, level, band, 210.00m);
            PublicEmployerMasterTests.SavePremium(policy, groups[0], 2, level, band, 99.00m);
            // The other venue's group gets 480, so a lookup that ignored the venue country would
            // return the wrong figure.
            PublicEmployerMasterTests.SavePremium(policy, otherGroups[0], 1, level, band, 480.00m);

            var question = new PublicLiabilityQuestion { policyMasterId = policy, venueCountryId = venue, eventTypeId = ev, liabilityLevelId = level, attendanceId = band, publicLiabilitytype = 1 };
            Assert.Equal(210.00m, question.GetPremiumDetails(null).Tables[0].Rows.Cast<DataRow>().Single()["Premium"]);
            // The firework lookup is checked on its first row only, so the test allows it more
            // rows than the main lookup.
            Assert.Equal(210.00m, question.GetFireworkPremiumDetails(null).Tables[0].Rows[0]["Premium"]);
            question.venueCountryId = otherVenue;
            Assert.Equal(480.00m, question.GetPremiumDetails(null).Tables[0].Rows.Cast<DataRow>().Single()["Premium"]);
            Assert.Equal(480.00m, question.GetFireworkPremiumDetails(null).Tables[0].Rows[0]["Premium"]);

            // A venue country with no rating table under the policy, and a band with no premium, find nothing.
            question.venueCountryId = EventQuestionTests.NewCountry(true);
            Assert.Empty(question.GetPremiumDetails(null).Tables[0].Rows);
            Assert.Empty(question.GetFireworkPremiumDetails(null).Tables[0].Rows);
            question.venueCountryId = venue;
            // Band 900 has no premium saved in either table.
            question.attendanceId = unpricedBand;
            Assert.Empty(question.GetPremiumDetails(null).Tables[0].Rows);
            Assert.Empty(question.GetFireworkPremiumDetails(null).Tables[0].Rows);
        }

        [Fact]
        public void PropertyCancellationNonAppearanceAndPrizeRates_AreLookedUpThroughTheEventsGroups()
        {
            int policy = EventMasterTests.NewPolicyId(), venue = EventQuestionTests.NewCountry(true);
            int ev = MappedEvent(policy, venue, out var groups);
            // Rows for months 6 and 7 under type 1 and month 6 under type 2, so type 1 with month
            // 7 matches only 1.75.
            TestData.Insert("INSERT INTO CancellationRate (CoverGroupId, CancellationType, EventMonth, Rate) VALUES (@p0, 1, 6, 1.25), (@p0, 1, 7, 1.75), (@p0, 2, 6, 3.5)", groups[1]);
            TestData.Insert("INSERT INTO NonAppearanceRate (CoverGroupId, NoOfPersons, Rate) VALUES (@p0, 1, 2.5), (@p0, 2, 4)", groups[1]);
            TestData.Insert("INSERT INTO PropertyRate (CoverGroupId, ItemId, Rate, Excess) VALUES (@p0, 1, 0.75, 250), (@p0, 2, 1.1, 500)", groups[2]);
            // Two hole-length bands, 100 to 149 and 150 to 199; a hole of 150 sits on the lower
            // edge of the second and must give multiple 1.5, so the band minimum counts as inside.
            TestData.Insert("INSERT INTO PrizeHNOLiability (CoverGroupId, MinHoleLength, MaxHoleLength, RatingPerShot, MultipleForAmateurs) VALUES (@p0, 100, 149, 0.02, 1), (@p0, 150, 199, 0.01, 1.5)", groups[3]);

            // Month 7 and 2 persons pick out 1.75 and 4 from the rows inserted above.
            var cancellation = new CancellationLiabilityQuestion { policyMasterId = policy, venueCountryId = venue, eventTypeId = ev, cancellationTypeFlag = 1, monthId = 7, noOFPersons = 2 };
            Assert.Equal(1.75m, cancellation.GetCancellationRating(null).Rows.Cast<DataRow>().Single()["Rate"]);
            // Non-appearance returns a single value rather than a table.
            Assert.Equal(4m, cancellation.GetNonAppearanceRating(null));
            var property = new PropertyLiabilityQuestion { policyMasterId = policy, venueCountryId = venue, eventTypeId = ev, itemId = 2 };
            Assert.Equal(500m, property.GetPropertyRating(null).Rows.Cast<DataRow>().Single()["Excess"]);
            var prize = new PrizeHNOLiability { policyMasterId = policy, venueCountryId = venue, eventTypeId = ev, MainHoleLength = 150 };
            Assert.Equal(1.5m, prize.GetPrizeHNORating(null).Tables[0].Rows.Cast<DataRow>().Single()["MultipleForAmateurs"]);

            // No rate for these inputs: empty tables, and 0 for non-appearance.
            cancellation.monthId = 12;
            // Month 12 and 3 persons have no rows, so the table is empty and non-appearance gives
            // 0.
            cancellation.noOFPersons = 3;
            Assert.Empty(cancellation.GetCancellationRating(null).Rows);
            Assert.Equal(0m, cancellation.GetNonAppearanceRating(null));
            property.itemId = 3;
            Assert.Empty(property.GetPropertyRating(null).Rows);
            // 220 is past the highest band maximum of 199.
            prize.MainHoleLength = 220;
            Assert.Empty(prize.GetPrizeHNORating(null).Tables[0].Rows);
            // A fresh policy has no country link, so even a hole length that matched before finds
            // nothing.
            Assert.Empty(new PrizeHNOLiability { policyMasterId = EventMasterTests.NewPolicyId(), venueCountryId = venue, eventTypeId = ev, MainHoleLength = 150 }.GetPrizeHNORating(null).Tables[0].Rows);
        }
    }
}
