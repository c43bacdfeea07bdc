using System;
using System.Data;
using System.Linq;
using HoleInOneCommon.DataObjects;
using HoleInOneCommon.DataObjects.Windows;
using Xunit;

namespace HoleInOneCommon.Tests
{
    public class StaticValueMasterTests
    {
        [Fact]
        public void CoverTypes_AreListedSavedAndDeleted()
        {
            var name = TestData.Unique("Cover");
            var coverType = new CoverTypeStaticValueMaster { CoverTypeStaticCategoryId = 3, CoverTypeName = name, CoverTypeIsActive = true };
            int id = coverType.SaveStaticValuesForCoverType(null);
            Assert.True(id > 0);

            coverType.CoverTypeStaticValueId = id;
            coverType.CoverTypeName = name + " renamed";
            coverType.CoverTypeIsActive = false;
            Assert.Equal(id, coverType.SaveStaticValuesForCoverType(null));

            var grid = coverType.PopulateStaticValuesForCoverType(null, true, 3);
            var row = TestData.Find(grid, "CoverTypeName", name + " renamed");
            Assert.Equal(id, Convert.ToInt32(row["CoverTypeStaticValueId"]));
            Assert.Null(TestData.Find(grid, "CoverTypeName", name));
            Assert.Null(TestData.Find(coverType.PopulateStaticValuesForCoverType(null, false, 3), "CoverTypeName", name + " renamed"));
            Assert.Null(TestData.Find(coverType.PopulateStaticValuesForCoverType(null, true, 4), "CoverTypeName", name + " renamed"));

            Assert.Equal(1, coverType.DeleteStaticValuesForCoverType(null));
            Assert.Null(TestData.Find(coverType.PopulateStaticValuesForCoverType(null, true, 3), "CoverTypeName", name + " renamed"));
        }

        [Fact]
        public void SaveInsideRolledBackTransaction_DoesNotStay()
        {
            var name = TestData.Unique("Rolled back");
            var transaction = new TransactionManager();
            transaction.BeginTransaction();
            var coverType = new CoverTypeStaticValueMaster { CoverTypeStaticCategoryId = 1, CoverTypeName = name, CoverTypeIsActive = true };
            Assert.True(coverType.SaveStaticValuesForCoverType(transaction) > 0);
            Assert.NotNull(TestData.Find(coverType.PopulateStaticValuesForCoverType(transaction, true, 0), "CoverTypeName", name));
            transaction.Rollback();

            Assert.Null(TestData.Find(coverType.PopulateStaticValuesForCoverType(null, true, 0), "CoverTypeName", name));
        }
    }
}
