using System;
using System.Data;
using HoleInOneCommon.DataObjects;
using HoleInOneCommon.DataObjects.Windows;

namespace HoleInOneCommon.Example
{
    /// <summary>
    /// Saves a cover type inside a transaction, commits it, then lists the cover types.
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
        }
    }
}
