using System;
using System.Data;
using HoleInOneCommon.DataObjects;
using HoleInOneCommon.DataObjects.Windows;

namespace HoleInOneCommon.Example
{
    /// <summary>
    /// Saves a cover type inside a transaction, commits it, then lists the cover types and the
    /// first page of master policies.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            string name = args.Length > 0 ? args[0] : "Example cover " + DateTime.Now.ToString("yyyyMMddHHmmss");

            var transaction = new TransactionManager();
            transaction.BeginTransaction();
            var coverType = new CoverTypeStaticValueMaster { CoverTypeStaticCategoryId = 1, CoverTypeName = name, CoverTypeIsActive = true };
            int id = coverType.SaveStaticValuesForCoverType(transaction);
            transaction.Commit();
            Console.WriteLine("Saved cover type {0}: {1}", id, name);

            foreach (DataRow row in coverType.PopulateStaticValuesForCoverType(null, true, 0).Rows)
                Console.WriteLine("{0,6}  {1}", row["CoverTypeStaticValueId"], row["CoverTypeName"]);

            // The policy list reads its filters as (ColumnName, Value) rows and its sort order as
            // (ColumnName, Direction) rows.
            var filters = new DataTable();
            filters.Columns.Add("ColumnName");
            filters.Columns.Add("Value");
            var sort = new DataTable();
            sort.Columns.Add("ColumnName");
            sort.Columns.Add("Direction");
            sort.Rows.Add("CertificateNo", "ASC");
            var policies = new MasterPolicyDetails { startRow = 1, endRow = 10 };
            Console.WriteLine("First master policies by certificate number:");
            foreach (DataRow row in policies.PopulatePolicyDetails(null, filters, sort).Rows)
                Console.WriteLine("{0,6}  {1}", row["MasterPolicyId"], row["CertificateNo"]);
        }
    }
}
