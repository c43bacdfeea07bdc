/*
 * Covers MasterPolicyDetails end to end. It saves new and existing policies, refuses duplicate
 * certificate numbers, copies and deletes policies, reads the filtered, sorted and paged policy
 * list, looks policies up by broker or assured with underwriter narrowing, and reads the policy
 * form pick lists and the web policy save. NewPolicy saves a full policy and copies
 * newMasterPolicyId into masterPolicyId, so later saves on the same object update that row.
 * SavePolicyDetails returns 0 on success and 1 when the certificate number belongs to another
 * policy. The list tests pass their filter and sort conditions as two-column DataTables built by
 * Table.
 */
using System;
using System.Data;
using System.Linq;
using HoleInOneCommon.DataObjects.Windows;
using Xunit;

namespace HoleInOneCommon.Tests
{
    public class MasterPolicyDetailsTests
    {
        /// <summary>
        /// SavePolicyDetails signals success with 0 and reports the new row's id through
        /// newMasterPolicyId.
        /// </summary>
        private static MasterPolicyDetails NewPolicy(string certificateNo, decimal sumInsured = 1000m)
        {
            var policy = new MasterPolicyDetails
            {
                certificateNo = certificateNo, sOBTypeId = 1, sOBBrokerId = 7001, reassuranceTypeId = 1, policyTypeId = 2, renewalTypeId = 1,
                invoiceMethodId = 1, invoiceAssuredId = 8001, startDate = new DateTime(2026, 1, 1), endDate = new DateTime(2026, 12, 31),
                totalSumInsured = sumInsured, consultantId = 3, divisionId = 1, UMR = "B0001", RenewedAnnual = true, PromoCode = "GOLF", policyBasisId = 2
            };
            Assert.Equal(0, policy.SavePolicyDetails(null));
            Assert.True(policy.newMasterPolicyId > 0);
            policy.masterPolicyId = policy.newMasterPolicyId;
            return policy;
        }

        private static DataRow ById(MasterPolicyDetails policy)
        {
            // Returns null once the policy has been deleted.
            return policy.PopulatePolicyDetailsByID(null).Rows.Cast<DataRow>().SingleOrDefault();
        }

        [Fact]
        public void Policies_AreSavedNewAndExistingAndRead()
        {
            var certificateNo = TestData.Unique("CERT");
            var policy = NewPolicy(certificateNo);
            int id = policy.newMasterPolicyId;

            policy.totalSumInsured = 2500m;
            policy.RenewedAnnual = false;
            // Zeroing newMasterPolicyId shows that an update writes the existing id back rather
            // than a new one.
            policy.newMasterPolicyId = 0;
            Assert.Equal(0, policy.SavePolicyDetails(null));
            Assert.Equal(id, policy.newMasterPolicyId);

            var row = ById(policy);
            Assert.Equal(certificateNo, row["CertificateNo"]);
            Assert.Equal(2500m, Convert.ToDecimal(row["TotalSumInsured"]));
            Assert.False(Convert.ToBoolean(row["RenewedAnnual"]));
            Assert.Equal(2, Convert.ToInt32(row["PolicyBasisId"]));
            Assert.Equal(new DateTime(2026, 1, 1), row["StartDate"]);
        }

        [Fact]
        public void SaveWithAnotherPolicysCertificateNo_SavesNothing()
        {
            var certificateNo = TestData.Unique("CERT");
            var first = NewPolicy(certificateNo);
            var second = NewPolicy(certificateNo + "B");

            second.certificateNo = certificateNo;
            // The certificate number already belongs to first, so the save returns 1 and the row
            // keeps its own number.
            Assert.Equal(1, second.SavePolicyDetails(null));
            Assert.Equal(certificateNo + "B", ById(second)["CertificateNo"]);

            var duplicate = new MasterPolicyDetails { certificateNo = certificateNo };
            // A new policy with a used certificate number is refused as well and gets no id.
            Assert.Equal(1, duplicate.SavePolicyDetails(null));
            Assert.Equal(0, duplicate.newMasterPolicyId);
            // Re-saving a policy with its own certificate number does not count as a clash.
            Assert.Equal(0, first.SavePolicyDetails(null));
        }

        [Fact]
        public void Policies_AreCopiedAndDeleted()
        {
            var policy = NewPolicy(TestData.Unique("CERT"), 1234m);
            // A broker id of 10000000 plus this policy's id is not shared with other policies, so
            // the broker lookup finds only this policy and its copy.
            policy.sOBBrokerId = 10000000 + policy.masterPolicyId;
            Assert.Equal(0, policy.SavePolicyDetails(null));
            Assert.Equal(1, policy.CopyPolicyDetails(null));

            var copyRow = policy.PopulatePolicyDetailsByBrokerId(null).Rows.Cast<DataRow>().Single(r => !r["MasterPolicyId"].Equals(policy.masterPolicyId));
            // The copy carries no certificate number but keeps the other details, such as the sum
            // insured.
            Assert.Equal(DBNull.Value, copyRow["CertificateNo"]);
            Assert.Equal(1234m, Convert.ToDecimal(copyRow["TotalSumInsured"]));
            var copy = new MasterPolicyDetails { masterPolicyId = Convert.ToInt32(copyRow["MasterPolicyId"]) };

            Assert.Equal(1, copy.DeletePolicyDetails(null));
            Assert.Null(ById(copy));
            Assert.NotNull(ById(policy));
            // Delete returns the number of rows removed, so deleting again gives 0.
            Assert.Equal(0, copy.DeletePolicyDetails(null));
        }

        /// <summary>
        /// Builds a two-column table from flat value pairs. The first column is string-typed and
        /// the second object-typed, so decimals and dates keep their type. For example,
        /// ("ColumnName", "Value", "CertificateNo", "X") gives one row holding CertificateNo and X.
        /// An odd number of values throws IndexOutOfRangeException.
        /// </summary>
        private static DataTable Table(string first, string second, params object[] values)
        {
            var table = new DataTable();
            table.Columns.Add(first);
            table.Columns.Add(second, typeof(object));
            for (int i = 0; i < values.Length; i += 2)
                table.Rows.Add(values[i], values[i + 1]);
            return table;
        }

        [Fact]
        public void PolicyList_IsFilteredSortedAndPaged()
        {
            int countBefore = new MasterPolicyDetails().TotalPolicyCount(null);
            var prefix = TestData.Unique("LIST");
            var small = NewPolicy(prefix + "-1", 100m);
            var large = NewPolicy(prefix + "-2", 300m);
            var middle = NewPolicy(prefix + "-3", 200m);
            NewPolicy(TestData.Unique("OTHER"), 250m);
            // Other tests may add policies at the same time, so only a lower bound is checked.
            Assert.True(new MasterPolicyDetails().TotalPolicyCount(null) >= countBefore + 4);

            var list = new MasterPolicyDetails { startRow = 1, endRow = 10 };
            // The certificate filter matches all three prefixed policies but not the other one,
            // and an empty ConsultantId value does not narrow the list.
            var filters = Table("ColumnName", "Value", "CertificateNo", prefix, "ConsultantId", "");
            var rows = list.PopulatePolicyDetails(null, filters, Table("ColumnName", "Direction", "TotalSumInsured", "DESC"));
            // Sorting by TotalSumInsured descending gives 300, 200, 100, which is large, middle,
            // small.
            Assert.Equal(new[] { large.masterPolicyId, middle.masterPolicyId, small.masterPolicyId },
                rows.Rows.Cast<DataRow>().Select(r => (int?)Convert.ToInt32(r["MasterPolicyId"])).ToArray());

            list.startRow = 2;
            list.endRow = 3;
            // All three share PolicyTypeId 2, so CertificateNo descending orders them -3, -2, -1,
            // and rows 2 to 3 are -2 and -1.
            rows = list.PopulatePolicyDetails(null, filters, Table("ColumnName", "Direction", "PolicyTypeId", "ASC", "CertificateNo", "DESC"));
            Assert.Equal(new[] { prefix + "-2", prefix + "-1" }, rows.Rows.Cast<DataRow>().Select(r => r["CertificateNo"]).ToArray());

            // startRow is still 2 and only one policy matches, so the page comes back empty.
            rows = list.PopulatePolicyDetails(null, Table("ColumnName", "Value", "CertificateNo", prefix, "TotalSumInsured", "300"), null);
            Assert.Empty(rows.Rows);
            list.startRow = 1;
            // The filter values keep their types here, and with startRow back at 1 only the policy
            // insured for 300 is found.
            var typed = Table("ColumnName", "Value", "CertificateNo", prefix, "TotalSumInsured", 300m, "StartDate", new DateTime(2026, 1, 1));
            rows = list.PopulatePolicyDetails(null, typed, new DataTable());
            Assert.Equal(large.masterPolicyId, Convert.ToInt32(rows.Rows.Cast<DataRow>().Single()["MasterPolicyId"]));
        }

        [Fact]
        public void PolicyList_RejectsAColumnNotInTheList()
        {
            var list = new MasterPolicyDetails { startRow = 1, endRow = 10 };
            // A sort column outside the allowed list, a direction with extra text and a filter
            // column that is not a column name each make the call throw.
            Assert.ThrowsAny<Exception>(() => list.PopulatePolicyDetails(null, null, Table("ColumnName", "Direction", "GeneralQuestion", "ASC")));
            Assert.ThrowsAny<Exception>(() => list.PopulatePolicyDetails(null, null, Table("ColumnName", "Direction", "CertificateNo", "ASC, 1")));
            Assert.ThrowsAny<Exception>(() => list.PopulatePolicyDetails(null, Table("ColumnName", "Value", "SELECT 1", "x"), null));
        }

        [Fact]
        public void Policies_AreListedByBrokerAndAssuredAndNarrowedByUnderwriter()
        {
            var policy = NewPolicy(TestData.Unique("CERT"));
            var other = NewPolicy(TestData.Unique("CERT"));
            int broker = 10000000 + policy.newMasterPolicyId;
            // Both policies get the same broker and assured ids, so the lookups return both unless
            // an underwriter narrows them.
            foreach (var p in new[] { policy, other })
            {
                p.sOBBrokerId = broker;
                p.invoiceAssuredId = broker + 10000000;
                Assert.Equal(0, p.SavePolicyDetails(null));
            }
            // Only the first policy gets a quotation, a declaration and an underwriter reference
            // with underwriter 31001.
            int declaration = DeclarationTests.NewDeclaration(TestData.NewQuotation(policy.newMasterPolicyId).quotationId);
            int reference = TestData.Insert("INSERT INTO UnderwriterReference (UnderwriterReference, UnderwriterId, DeclarationId) VALUES (@p0, 31001, @p1)", TestData.Unique("Ref"), declaration);
            Func<DataTable, int[]> ids = t => t.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["MasterPolicyId"])).ToArray();

            // Both policies come back, in the order they were saved.
            Assert.Equal(new[] { policy.newMasterPolicyId, other.newMasterPolicyId }, ids(new MasterPolicyDetails { sOBBrokerId = broker }.PopulatePolicyDetailsByBrokerId(null)));
            Assert.Equal(new[] { policy.newMasterPolicyId }, ids(new MasterPolicyDetails { sOBBrokerId = broker, UnderwriterId = 31001 }.PopulatePolicyDetailsByBrokerId(null)));
            Assert.Empty(ids(new MasterPolicyDetails { sOBBrokerId = broker, UnderwriterId = 31002 }.PopulatePolicyDetailsByBrokerId(null)));
            // The matching reference narrows the assured list to the first policy; a reference
            // that does not exist gives nothing, even with the right underwriter.
            Assert.Equal(new[] { policy.newMasterPolicyId }, ids(new MasterPolicyDetails { assuredId = broker + 10000000, UnderwriterReferenceId = reference }.PopulatePolicyDetailsByAssuredId(null)));
            Assert.Empty(ids(new MasterPolicyDetails { assuredId = broker + 10000000, UnderwriterId = 31001, UnderwriterReferenceId = reference + 1 }.PopulatePolicyDetailsByAssuredId(null)));
            // No policy has the broker id as its assured id.
            Assert.Empty(new MasterPolicyDetails { assuredId = broker }.PopulatePolicyDetailsByAssuredId(null).Rows);
        }

        [Fact]
        public void PolicyFormLookUps_AreListed()
        {
            var name = TestData.Unique("Look-up");
            TestData.Insert("INSERT INTO AdvertiseLink (AdvertiseLinkName) VALUES (@p0)", name);
            // The reason is saved as inactive but is still expected in the list.
            TestData.Insert("INSERT INTO NonRenewalReason (NonRenewalReason, IsActive) VALUES (@p0, FALSE)", name);
            TestData.Insert("INSERT INTO ApplicationSource (ApplicationSourceName) VALUES (@p0)", name);
            TestData.Insert("INSERT INTO ClassOfBusiness (ClassOfBusinessName) VALUES (@p0)", name);
            TestData.Insert("INSERT INTO Consultant (ConsultantName) VALUES (@p0)", name);
            int holder = TestData.Insert("INSERT INTO CoverHolder (CoverholderName) VALUES (@p0)", name);
            TestData.Insert("INSERT INTO CoverHolder (CoverholderName) VALUES (@p0)", name + " 2");

            var policy = new MasterPolicyDetails();
            Assert.NotNull(TestData.Find(policy.PopulateAdvertiseLink(null), "AdvertiseLinkName", name));
            Assert.NotNull(TestData.Find(policy.PopulateNonRenewalReason(null), "NonRenewalReason", name));
            Assert.NotNull(TestData.Find(policy.PopulateApplicationSource(null), "ApplicationSourceName", name));
            Assert.NotNull(TestData.Find(policy.PopulateClassofBusiness(null), "ClassOfBusinessName", name));
            Assert.NotNull(TestData.Find(policy.PopulateConsultantList(null), "ConsultantName", name));

            // Passing 0 lists every cover holder, while a cover holder's id gives only that one.
            var all = policy.PopulateCoverHolder(null, 0);
            Assert.Equal(holder, Convert.ToInt32(TestData.Find(all, "CoverholderName", name)["CoverholderID"]));
            Assert.NotNull(TestData.Find(all, "CoverholderName", name + " 2"));
            Assert.Equal(name, policy.PopulateCoverHolder(null, holder).Rows.Cast<DataRow>().Single()["CoverholderName"]);
        }

        [Fact]
        public void WebPolicy_IsCreated()
        {
            var quote = TestData.NewQuotation();
            var policy = new MasterPolicyDetails
            {
                certificateNo = TestData.Unique("WEB"), sOBTypeId = 2, policyTypeId = 3, consultantId = 4, divisionId = 1,
                GeneralQuestion = "<General><Email>a@b.c</Email></General>", quotationId = quote.quotationId
            };
            // SaveWebPolicyDetails returns the new policy's id.
            int id = policy.SaveWebPolicyDetails(null);
            Assert.True(id > 0);

            var row = ById(new MasterPolicyDetails { masterPolicyId = id });
            Assert.Equal(policy.certificateNo, row["CertificateNo"]);
            Assert.Equal(quote.quotationId, Convert.ToInt32(row["QuotationId"]));
            // The GeneralQuestion XML is stored exactly as given.
            Assert.Equal(policy.GeneralQuestion, row["GeneralQuestion"]);
        }
    }
}
