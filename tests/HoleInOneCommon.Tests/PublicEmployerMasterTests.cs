/*
 * Integration tests that run PublicEmployerMaster against a live database. Small helpers create
 * attendance bands, liability levels and premium rows, and each test then saves, updates, reads
 * back, checks for use and deletes through the library. A band or level only counts as in use once
 * a quotation's public-liability answer names it. Premium and scheme selections go in as XML row
 * lists in xmlString, keyed by policy, cover group, liability type, level and band. Each test
 * makes its own rows with unique descriptions or fresh policies, so results don't depend on rows
 * other tests leave behind.
 */
using System;
using System.Data;
using System.Linq;
using HoleInOneCommon.DataObjects;
using HoleInOneCommon.DataObjects.Windows;
using Xunit;

namespace HoleInOneCommon.Tests
{
    public class PublicEmployerMasterTests
    {
        /// <summary>
        /// Creates a public-liability attendance band, active unless told otherwise, with a unique
        /// description, and returns the id that SaveAttendanceData reports; the tests expect this
        /// id to be positive.
        /// </summary>
        internal static int NewAttendance(int value, bool isActive = true)
        {
            return new PublicEmployerMaster { attendanceValue = value, attendanceDescription = TestData.Unique("Band"), isActive = isActive, isPublicLiability = true }.SaveAttendanceData(null);
        }

        /// <summary>
        /// Creates a public-liability liability level the same way as NewAttendance and returns the
        /// id that SaveLiabilityLevels reports.
        /// </summary>
        internal static int NewLiabilityLevel(int value, bool isActive = true)
        {
            return new PublicEmployerMaster { liabilityLevelValue = value, liabilityLevelDescription = TestData.Unique("Level"), isActive = isActive, isPublicLiability = true }.SaveLiabilityLevels(null);
        }

        /// <summary>
        /// Wraps the six values in a one-row XML document and saves it. SaveLiabilityPremium must
        /// report 1 on every call, including a repeat save with the same policy, group, type, level
        /// and band.
        /// </summary>
        internal static void SavePremium(int policy, int group, int type, int level, int attendance, decimal premium)
        {
            var master = new PublicEmployerMaster
            {
                xmlString = $"<Root><Row><PolicyMasterId>{policy}</PolicyMasterId><CoverGroupId>{group}</CoverGroupId><LiabilityTypeId>{type}</LiabilityTypeId>"
                    + $"<LiabilityLevelId>{level}</LiabilityLevelId><AttendanceId>{attendance}</AttendanceId><Premium>{premium}</Premium></Row></Root>"
            };
            Assert.Equal(1, master.SaveLiabilityPremium(null));
        }

        /// <summary>Saves a quotation's public-liability answers naming the level and band, through the library.</summary>
        static void NewPublicLiabilityAnswer(int liabilityLevelId, int attendanceId)
        {
            // A fresh quotation is made on each call, so every answer belongs to its own
            // quotation; callers pass 0 for whichever of level or band they don't care about.
            var quote = TestData.NewQuotation();
            quote.publicLiabilityQuestionObj = new PublicLiabilityQuestion { quotationId = quote.quotationId, liabilityLevelId = liabilityLevelId, attendanceId = attendanceId };
            quote.SavePublicLiabilityDetails(null);
        }

        [Fact]
        public void AttendanceBands_AreSavedUpdatedCheckedForUseAndDeleted()
        {
            // The band starts as public liability with value 250 and is then rewritten under the
            // same id.
            int id = NewAttendance(250);
            Assert.True(id > 0);
            // The update switches the band from public to employer liability. The read-back below
            // shows both flags are replaced, not merged with the saved ones.
            var master = new PublicEmployerMaster { attendanceId = id, attendanceValue = 500, attendanceDescription = "Up to 500", isActive = true, isEmployerLiability = true };
            Assert.Equal(id, master.UpdateAttendanceData(null));
            // TestData.Find picks this band's row out of the full list, because other tests add
            // bands too.
            var row = TestData.Find(master.PopulateAttendanceData(null), "AttendanceId", id);
            // Value comes back as the text "500", so it is compared as a string.
            Assert.Equal("500", row["Value"]);
            Assert.Equal("Up to 500", row["Description"]);
            Assert.False(Convert.ToBoolean(row["IsPublicLiability"]));
            Assert.True(Convert.ToBoolean(row["IsEmployerLiability"]));

            // The use check returns 0 while no answer names the band and 1 once one quotation
            // does.
            Assert.Equal(0, master.CheckAttendanceIdInPublicLiabilityQuestion(null));
            NewPublicLiabilityAnswer(0, id);
            Assert.Equal(1, master.CheckAttendanceIdInPublicLiabilityQuestion(null));

            // The delete goes ahead even though the check above found the band in use. A second
            // delete finds nothing and returns 0, and afterwards an update of the removed id
            // returns 0 instead of the id.
            Assert.Equal(1, master.DeletePublicEmployerAttendance(null));
            Assert.Equal(0, master.DeletePublicEmployerAttendance(null));
            Assert.Null(TestData.Find(master.PopulateAttendanceData(null), "AttendanceId", id));
            Assert.Equal(0, master.UpdateAttendanceData(null));
        }

        [Fact]
        public void LiabilityLevels_AreSavedUpdatedCheckedForUseAndDeleted()
        {
            int id = NewLiabilityLevel(1000000);
            Assert.True(id > 0);
            // isActive false is stored on update, and the read-back confirms the flag is kept.
            var master = new PublicEmployerMaster { liabilityLevelId = id, liabilityLevelValue = 2000000, liabilityLevelDescription = "2m", isActive = false, isPublicLiability = true };
            Assert.Equal(id, master.UpdateLiabilityLevels(null));
            var row = TestData.Find(master.PopulateLiabilityLevels(null), "LiabilityLevelId", id);
            Assert.Equal("2000000", row["Value"]);
            Assert.False(Convert.ToBoolean(row["IsActive"]));

            Assert.Equal(0, master.CheckLiabilityLevelInPublicLiabilityQuestion(null));
            NewPublicLiabilityAnswer(id, 0);
            Assert.Equal(1, master.CheckLiabilityLevelInPublicLiabilityQuestion(null));

            // DeletePublicEmployerSumAssured is what removes liability levels: it returns 1, then
            // 0, and the level drops out of PopulateLiabilityLevels.
            Assert.Equal(1, master.DeletePublicEmployerSumAssured(null));
            Assert.Equal(0, master.DeletePublicEmployerSumAssured(null));
            Assert.Null(TestData.Find(master.PopulateLiabilityLevels(null), "LiabilityLevelId", id));
        }

        [Fact]
        public void CoverGroupsAndLiabilityPremiums_AreListedAndSavedPerPolicyGroupAndType()
        {
            // One rating matrix gets three cover groups: A and B with flag 1, C with flag 2.
            // PopulateGroupDetails filtered by matrix and flag 1 must return exactly A then B.
            int matrix = TestData.Insert("INSERT INTO RatingMatrix (TableName) VALUES (@p0)", TestData.Unique("Table"));
            int group = TestData.Insert("INSERT INTO CoverGroup (RatingMatrixId, CoverFlag, GroupName) VALUES (@p0, 1, 'A')", matrix);
            TestData.Insert("INSERT INTO CoverGroup (RatingMatrixId, CoverFlag, GroupName) VALUES (@p0, 1, 'B')", matrix);
            TestData.Insert("INSERT INTO CoverGroup (RatingMatrixId, CoverFlag, GroupName) VALUES (@p0, 2, 'C')", matrix);
            Assert.Equal(new[] { "A", "B" }, new PublicEmployerMaster { ratingMatrixId = matrix, coverFlag = 1 }.PopulateGroupDetails(null).Tables[0]
                .Rows.Cast<DataRow>().Select(r => (string)r["GroupName"]));

            int policy = EventMasterTests.NewPolicyId();
            // An inactive band is added so the premium grid can be shown to leave it out.
            int level = NewLiabilityLevel(5000000), band = NewAttendance(1000), inactiveBand = NewAttendance(2000, false);
            SavePremium(policy, group, 1, level, band, 120.50m);
            // The second save for the same key wins: the grid holds a single cell at 130.25, not
            // two rows and not 120.50.
            SavePremium(policy, group, 1, level, band, 130.25m);

            var master = new PublicEmployerMaster { PolicyId = policy, groupId = group, liabilityTypeId = 1 };
            // The grid is narrowed to the new level, since other tests add levels that also appear
            // in it.
            var grid = master.PopulateLiabilityPremium(null).Tables[0].Rows.Cast<DataRow>().Where(r => Convert.ToInt32(r["LiabilityLevelId"]) == level).ToList();
            Assert.Equal(130.25m, grid.Single(r => Convert.ToInt32(r["AttendanceId"]) == band)["Premium"]);
            Assert.DoesNotContain(grid, r => Convert.ToInt32(r["AttendanceId"]) == inactiveBand);
            // Premiums are kept per liability type: switching to type 2 shows nothing for the
            // level saved under type 1.
            master.liabilityTypeId = 2;
            Assert.DoesNotContain(master.PopulateLiabilityPremium(null).Tables[0].Rows.Cast<DataRow>(), r => Convert.ToInt32(r["LiabilityLevelId"]) == level);
        }

        [Fact]
        public void SchemeAttendanceAndLiabilityLevels_AreReplacedPerPolicy()
        {
            int policy = EventMasterTests.NewPolicyId();
            int band1 = NewAttendance(10), band2 = NewAttendance(20), level1 = NewLiabilityLevel(1), level2 = NewLiabilityLevel(2);
            var master = new PublicEmployerMaster { PolicyId = policy };

            // Saving band1 and band2 reports 1; the next save, with band2 only, replaces the whole
            // selection for the policy, so band1 ends up unselected.
            master.xmlString = $"<Root><Row><AttendanceId>{band1}</AttendanceId></Row><Row><AttendanceId>{band2}</AttendanceId></Row></Root>";
            Assert.Equal(1, master.SaveSchemeAttendanceMapping(null));
            master.xmlString = $"<Root><Row><AttendanceId>{band2}</AttendanceId></Row></Root>";
            master.SaveSchemeAttendanceMapping(null);
            master.xmlString = $"<Root><Row><LiabilityLevelId>{level1}</LiabilityLevelId></Row></Root>";
            Assert.Equal(1, master.SaveSchemeLiabilityLevelMapping(null));

            // The mapping lists every band with an IsSelected flag rather than only the chosen
            // ones, which is why band1 still has a row to check.
            var bands = master.PopulateSchemeAttendanceMapping(null);
            Assert.False(Convert.ToBoolean(TestData.Find(bands, "AttendanceId", band1)["IsSelected"]));
            Assert.True(Convert.ToBoolean(TestData.Find(bands, "AttendanceId", band2)["IsSelected"]));
            var levels = master.PopulateSchemeLiabilityLevelMapping(null);
            Assert.True(Convert.ToBoolean(TestData.Find(levels, "LiabilityLevelId", level1)["IsSelected"]));
            Assert.False(Convert.ToBoolean(TestData.Find(levels, "LiabilityLevelId", level2)["IsSelected"]));
            // Selections are kept per policy: a fresh policy sees band2 as not selected.
            master.PolicyId = EventMasterTests.NewPolicyId();
            Assert.False(Convert.ToBoolean(TestData.Find(master.PopulateSchemeAttendanceMapping(null), "AttendanceId", band2)["IsSelected"]));
        }
    }
}
