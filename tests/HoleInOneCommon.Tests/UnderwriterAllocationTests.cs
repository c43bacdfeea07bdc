/*
 * Checks underwriter allocations against a live database: each test makes its own risk types,
 * underwriter references, entries or claim entries, with unique names and fresh ids, so the rows
 * it asserts on belong to it alone. It then saves, lists, totals and clears allocations through
 * UnderwriterAllocation and compares the counts, return codes and premiums with values traced from
 * those inserts. Save calls return 0 for an insert or an update and 1 when the same allocation is
 * saved again without its id.
 */
using System;
using System.Data;
using System.Linq;
using HoleInOneCommon.DataObjects.Windows;
using Xunit;

namespace HoleInOneCommon.Tests
{
    public class UnderwriterAllocationTests
    {
        /// <summary>
        /// Passing false makes a retired risk type, which only the grid form of the claim-entry
        /// risk-type list includes.
        /// </summary>
        private static int NewRiskType(bool isActive = true)
        {
            return TestData.Insert("INSERT INTO RiskType (RiskType, IsActive) VALUES (@p0, @p1)", TestData.Unique("Risk"), isActive);
        }

        private static int NewReference(int riskTypeId, int declarationId)
        {
            // The reference links one risk type to one declaration, which is how the declaration's
            // risk-type list finds it. Underwriter 3 and 50 percent are fixed values.
            return TestData.Insert("INSERT INTO UnderwriterReference (UnderwriterReference, UnderwriterId, RiskTypeId, DeclarationId, RiskPercentage) VALUES (@p0, 3, @p1, @p2, 50)",
                TestData.Unique("Ref"), riskTypeId, declarationId);
        }

        private static int NewEntry(int declarationId)
        {
            var entry = new EntryList { declarationId = declarationId, creationDate = DateTime.Today, OrderDate = DateTime.Today };
            entry.CreateUpdateEntryDetails(null);
            // The save is expected to fill newEntryId; if it stayed null, reading Value would
            // throw.
            return entry.newEntryId.Value;
        }

        private static string RiskTypesXml(params int[] riskTypeIds)
        {
            // For ids 4 and 7 this gives
            // <Root><Row><RiskTypeId>4</RiskTypeId></Row><Row><RiskTypeId>7</RiskTypeId></Row></Root>.
            return "<Root>" + string.Concat(riskTypeIds.Select(id => "<Row><RiskTypeId>" + id + "</RiskTypeId></Row>")) + "</Root>";
        }

        [Fact]
        public void EntryAllocations_AreSavedListedAggregatedAndCleared()
        {
            // A new declaration has only the one reference made below, so Single holds.
            int declarationId = DeclarationTests.NewDeclaration();
            int fire = NewRiskType(), theft = NewRiskType();
            int reference = NewReference(fire, declarationId);
            int entryId = NewEntry(declarationId), otherEntryId = NewEntry(declarationId);

            var riskTypes = new UnderwriterAllocation { DeclarationId = declarationId }.PopulateRiskType();
            Assert.Equal(reference, Convert.ToInt32(riskTypes.Rows.Cast<DataRow>().Single()["UnderwriterReferenceId"]));

            var allocation = new UnderwriterAllocation { UnderwriterReferenceId = reference, EntryId = entryId, RiskType = fire, RiskPercentage = 50m, UnderwriterPremium = 100m, PC = true, UnderwriterId = 3 };
            Assert.Equal(0, allocation.CreateUpdateUnderwriterAllocation(null));
            // Saving the same allocation again without its id returns 1, and no second row is
            // added, as the Single below shows.
            Assert.Equal(1, allocation.CreateUpdateUnderwriterAllocation(null));
            var row = allocation.PopulateUnderwriterAllocation().Rows.Cast<DataRow>().Single();
            Assert.Equal(100m, row["UnderwriterPremium"]);

            // With the id from the listed row set, the next save updates that row and returns 0.
            allocation.UnderwriterAllocationId = Convert.ToInt32(row["UnderwriterAllocationId"]);
            allocation.UnderwriterPremium = 120m;
            Assert.Equal(0, allocation.CreateUpdateUnderwriterAllocation(null));
            Assert.Equal(120m, allocation.PopulateUnderwriterAllocation().Rows.Cast<DataRow>().Single()["UnderwriterPremium"]);

            // The other entry gets both risk types at once; fire totals over both entries.
            var assignAll = new UnderwriterAllocation { UnderwriterReferenceId = reference, EntryId = otherEntryId, UnderwriterPremium = 30m, Xml = RiskTypesXml(fire, theft) };
            Assert.Equal(2, assignAll.AssignAllRiskType(null));
            Assert.Equal(2, assignAll.PopulateUnderwriterAllocation().Rows.Count);

            var aggregate = new UnderwriterAllocation { DeclarationId = declarationId, RiskType = fire };
            // Fire totals 120 from the first entry plus 30 from the other, which gives 150. Theft
            // has only the other entry's 30.
            Assert.Equal(150m, TestData.Find(aggregate.PopulateRiskTypeForAggregate(), "RiskTypeId", fire)["UnderwriterPremium"]);
            Assert.Equal(30m, TestData.Find(aggregate.PopulateRiskTypeForAggregate(), "RiskTypeId", theft)["UnderwriterPremium"]);
            Assert.Equal(150m, aggregate.PopulateRiskTypeForAggregateByRiskType().Rows.Cast<DataRow>().Single()["UnderwriterPremium"]);

            // Clearing by reference and entry removes both rows from the assign-all, but the first
            // entry's allocation stays.
            Assert.Equal(2, assignAll.ClearAllUnderwriterReferences(null));
            Assert.Equal(0, assignAll.PopulateUnderwriterAllocation().Rows.Count);
            Assert.Equal(1, allocation.PopulateUnderwriterAllocation().Rows.Count);
        }

        [Fact]
        public void ClaimEntryAllocations_AreSavedAssignedAndCleared()
        {
            int fire = NewRiskType(), retired = NewRiskType(false);
            int reference = NewReference(fire, DeclarationTests.NewDeclaration());
            // The claim takes its first entry's id as its own, so it is unique.
            int claimEntryId = TestData.Insert("INSERT INTO ClaimEntry (ClaimId) VALUES (NULL)"), claimId = claimEntryId;
            // Both claim entries now share a claim id that no other test can have.
            TestData.Sql("UPDATE ClaimEntry SET ClaimId = @p0 WHERE ClaimEntryId = @p0", claimId);
            int otherClaimEntryId = TestData.Insert("INSERT INTO ClaimEntry (ClaimId) VALUES (@p0)", claimId);

            // IsFromGrid includes inactive risk types. The next line shows that without it the
            // retired one is left out.
            Assert.NotNull(TestData.Find(new UnderwriterAllocation { IsFromGrid = true }.PopulateClaimEntryRiskType(), "RiskTypeId", retired));
            Assert.Null(TestData.Find(new UnderwriterAllocation().PopulateClaimEntryRiskType(), "RiskTypeId", retired));
            // The new fire risk type has only this one reference, so row 0 is it.
            Assert.Equal(reference, Convert.ToInt32(new UnderwriterAllocation { RiskTypeId = fire }.PopulateClaimEntryUnderwriterReferencesForEntries().Rows[0]["UnderwriterReferenceId"]));

            var allocation = new UnderwriterAllocation { UnderwriterReferenceId = reference, ClaimEntryId = claimEntryId, RiskType = fire, RiskPercentage = 40m, UCR = "UCR1" };
            Assert.Equal(0, allocation.CreateUpdateClaimEntryUnderwriterAllocation(null));
            Assert.Equal(1, allocation.CreateUpdateClaimEntryUnderwriterAllocation(null));

            // Assigning to all the claim's entries updates the existing allocation and adds the other.
            new UnderwriterAllocation { UnderwriterReferenceId = reference, ClaimEntryId = claimEntryId, ClaimId = claimId, IsAssignAllEntryUW = true, RiskPercentage = 60m, UCR = "UCR2", Xml = RiskTypesXml(fire) }
                .AssignClaimEntryAllRiskType(null);
            // Still one row, now with UCR2, so the assign-all updated the existing allocation and
            // did not add a second one.
            var row = allocation.PopulateUnderwriterClaimEntryAllocation().Rows.Cast<DataRow>().Single();
            Assert.Equal("UCR2", row["UCR"]);
            var other = new UnderwriterAllocation { ClaimEntryId = otherClaimEntryId, ClaimId = claimId };
            Assert.Equal(60m, other.PopulateUnderwriterClaimEntryAllocation().Rows.Cast<DataRow>().Single()["RiskPercentage"]);

            Assert.Equal(1, allocation.ClearAllClaimEntryUnderwriterReferences(null));
            // Clearing by claim removes the allocation on the other entry, which was the one left
            // after the per-entry clear.
            Assert.Equal(1, other.ClearAllClaimEntryUnderwriterReferencesForClaims(null));
            Assert.Equal(0, other.PopulateUnderwriterClaimEntryAllocation().Rows.Count);
        }
    }
}
