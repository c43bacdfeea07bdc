using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using HoleInOneCommon.DataObjects;
using Microsoft.Practices.EnterpriseLibrary.Data;
using HoleInOneCommon.Utils;

namespace HoleInOneCommon.Tests
{
    /// <summary>
    /// What the tests share: unique names, rows looked up by a column, and plain SQL for the rows
    /// that nothing in the library saves.
    /// </summary>
    internal static class TestData
    {
        public static string Unique(string prefix)
        {
            return prefix + " " + Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        public static DataRow Find(DataTable table, string column, object value)
        {
            return table.Rows.Cast<DataRow>().SingleOrDefault(r => Equals(r[column], value) || r[column].ToString() == value.ToString());
        }

        /// <summary>
        /// Starts a quote through the library with a unique quotation number; the returned object
        /// holds its quotationId and quotationNo.
        /// </summary>
        public static QuestionTransaction NewQuotation(int policyMasterId = 0)
        {
            var quote = new QuestionTransaction
            {
                quotationNo = "QT" + Guid.NewGuid().ToString("N").Substring(0, 10).ToUpperInvariant(),
                policyMasterId = policyMasterId,
                quoteDate = DateTime.Today,
                quoteValidDate = DateTime.Today.AddDays(30),
                isCurrent = true,
                isActive = true
            };
            quote.quotationId = quote.SaveHoleInOneQuotationDetails(null);
            return quote;
        }

        /// <summary>Runs SQL with @p0, @p1, ... bound to the values; returns the first value of the last result.</summary>
        public static object Sql(string sql, params object[] values)
        {
            Database database = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
            DbCommand command = database.GetSqlStringCommand(sql);
            for (int i = 0; i < values.Length; i++)
                database.AddInParameter(command, "@p" + i, DbType.Object, values[i]);
            return database.ExecuteScalar(command);
        }

        /// <summary>Inserts a row and returns its AUTO_INCREMENT id.</summary>
        public static int Insert(string sql, params object[] values)
        {
            return Convert.ToInt32(Sql(sql + "; SELECT LAST_INSERT_ID();", values));
        }
    }
}
