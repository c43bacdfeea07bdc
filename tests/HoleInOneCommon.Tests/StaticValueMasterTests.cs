/*
 * Checks the save, list and delete round trip for several lookup-value classes through one shared
 * helper that each test feeds with lambdas. The setter lambda loads id, name and active flag into
 * the object. The list lambda calls its populate method with true for the full grid list or false
 * for the drop-down list, which holds only active entries. An id of 0 means a new entry, and a
 * later save with the returned id updates that same row. The last test shows that a save passed a
 * TransactionManager is visible through that transaction and is gone after Rollback.
 */
using System;
using System.Data;
using HoleInOneCommon.DataObjects;
using HoleInOneCommon.DataObjects.Windows;
using Xunit;

namespace HoleInOneCommon.Tests
{
    public class StaticValueMasterTests
    {
        /// <summary>
        /// Saves a new active entry, then renames and deactivates it, checking the grid and
        /// drop-down lists each time (a class without a drop-down form passes null), then deletes it.
        /// </summary>
        private static void AssertListSaveDelete(Action<int, string, bool> set, Func<int> save, Func<bool, DataTable> list, Func<int> delete, string idColumn, string nameColumn)
        {
            // A unique name keeps rows left by other runs from matching the lookups below.
            var name = TestData.Unique("Entry");
            set(0, name, true);
            int id = save();
            Assert.True(id > 0);
            // A class without a drop-down list returns null for false, so the grid list is
            // searched instead.
            Assert.NotNull(TestData.Find(list(false) ?? list(true), nameColumn, name));

            set(id, name + " renamed", false);
            // Saving with an existing id returns that id rather than a new one.
            Assert.Equal(id, save());
            var row = TestData.Find(list(true), nameColumn, name + " renamed");
            Assert.Equal(id, Convert.ToInt32(row[idColumn]));
            // The old name must be gone, so the update did not add a second row.
            Assert.Null(TestData.Find(list(true), nameColumn, name));
            // The drop-down list leaves out the now inactive entry, while the grid list above
            // still shows it.
            if (list(false) != null)
                Assert.Null(TestData.Find(list(false), nameColumn, name + " renamed"));

            // Delete acts on the id the setter left in the object and is expected to return 1.
            Assert.Equal(1, delete());
            Assert.Null(TestData.Find(list(true), nameColumn, name + " renamed"));
        }

        [Fact]
        public void CoverTypes_AreListedSavedAndDeleted_ByLevel()
        {
            // Category 3 is passed again as the level argument of the grid list.
            var coverType = new CoverTypeStaticValueMaster { CoverTypeStaticCategoryId = 3 };
            AssertListSaveDelete((id, name, active) => { coverType.CoverTypeStaticValueId = id; coverType.CoverTypeName = name; coverType.CoverTypeIsActive = active; },
                () => coverType.SaveStaticValuesForCoverType(null), grid => coverType.PopulateStaticValuesForCoverType(null, grid, 3),
                () => coverType.DeleteStaticValuesForCoverType(null), "CoverTypeStaticValueId", "CoverTypeName");

            // A second entry saved in category 3 is listed under level 0 but not under level 4.
            coverType.CoverTypeStaticValueId = 0;
            coverType.CoverTypeName = TestData.Unique("Level three");
            coverType.CoverTypeIsActive = true;
            coverType.SaveStaticValuesForCoverType(null);
            Assert.NotNull(TestData.Find(coverType.PopulateStaticValuesForCoverType(null, true, 0), "CoverTypeName", coverType.CoverTypeName));
            Assert.Null(TestData.Find(coverType.PopulateStaticValuesForCoverType(null, true, 4), "CoverTypeName", coverType.CoverTypeName));
        }

        [Fact]
        public void DistributionChannels_AreListedSavedAndDeleted()
        {
            var channel = new DistributionChannelStaticValueMaster { DistributionChannelStaticCategoryId = 1 };
            AssertListSaveDelete((id, name, active) => { channel.DistributionChannelStaticValueId = id; channel.DistributionChannelName = name; channel.DistributionChannelIsActive = active; },
                () => channel.SaveStaticValuesForDistributionChannel(null), grid => channel.PopulateStaticValuesForDistributionChannel(null, grid),
                () => channel.DeleteStaticValuesForDistributionChannel(null), "DistributionChannelStaticValueId", "DistributionChannelName");
        }

        [Fact]
        public void ExcessDeductibleBases_AreListedSavedAndDeleted()
        {
            var basis = new ExcessDedBasisStaticValueMaster { ExcessDedBasisStaticCategoryId = 1 };
            AssertListSaveDelete((id, name, active) => { basis.ExcessDedBasisStaticValueId = id; basis.ExcessDedBasisName = name; basis.ExcessDedBasisIsActive = active; },
                () => basis.SaveStaticValuesForExcessDedBasis(null), grid => basis.PopulateStaticValuesForExcessDedBasis(null, grid),
                () => basis.DeleteStaticValuesForExcessDedBasis(null), "ExcessDedBasisStaticValueId", "ExcessDedBasisName");
        }

        [Fact]
        public void EquipmentTypes_AreListedSavedAndDeleted()
        {
            var equipmentType = new EquipmentType { EquipmentTypeStaticCategoryId = 1 };
            AssertListSaveDelete((id, name, active) => { equipmentType.EquipmentTypeStaticValueId = id; equipmentType.EquipmentTypeName = name; equipmentType.EquipmentTypeIsActive = active; },
                () => equipmentType.SaveStaticValuesForEquipmentType(null), grid => equipmentType.PopulateStaticValuesForEquipmentType(null, grid),
                () => equipmentType.DeleteStaticValuesEquipmentType(null), "EquipmentTypeDescStaticValueId", "EquipmentTypeDescName");
        }

        [Fact]
        public void USClassifications_AreListedSavedAndDeleted()
        {
            var classification = new USClassification();
            // The id is nullable here, so 0 becomes null for a new entry; there is only a grid
            // list, so false yields null.
            AssertListSaveDelete((id, name, active) => { classification.USClassificationId = id == 0 ? (int?)null : id; classification.usClassification = name; classification.IsActive = active; },
                () => classification.SaveUSClassification(null), grid => grid ? classification.PopulateUSClassification(null) : null,
                () => classification.DeleteUSClassification(null), "USClassificationId", "USClassification");
        }

        [Fact]
        public void SaveInsideRolledBackTransaction_DoesNotStay()
        {
            var name = TestData.Unique("Rolled back");
            var transaction = new TransactionManager();
            transaction.BeginTransaction();
            var coverType = new CoverTypeStaticValueMaster { CoverTypeStaticCategoryId = 1, CoverTypeName = name, CoverTypeIsActive = true };
            Assert.True(coverType.SaveStaticValuesForCoverType(transaction) > 0);
            // The uncommitted row is visible to a populate call that shares the transaction.
            Assert.NotNull(TestData.Find(coverType.PopulateStaticValuesForCoverType(transaction, true, 0), "CoverTypeName", name));
            transaction.Rollback();

            // A call passed null, outside the rolled-back transaction, no longer finds the row.
            Assert.Null(TestData.Find(coverType.PopulateStaticValuesForCoverType(null, true, 0), "CoverTypeName", name));
        }
    }
}
