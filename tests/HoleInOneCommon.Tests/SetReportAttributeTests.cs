/*
 * Exercises SetReportAttribute against small report layouts built in code, where only control
 * names, band names and cell order matter. The helpers at the bottom build the bands, labels and
 * one-row tables that each method looks up by name. They also pack DataTables into a DataSet whose
 * table order is the index each method reads. After each call the tests read back label text, data
 * bindings, summary settings, group fields and whether a subreport stays in its footer.
 * AssertBound and AssertTotals hold the shared expectations: detail cells bind Text with the n2
 * format string, and total cells sum their column with no format.
 */
using System;
using System.Data;
using System.Linq;
using DevExpress.XtraReports.UI;
using HoleInOneCommon.Utils;
using Xunit;

namespace HoleInOneCommon.Tests
{
    public class SetReportAttributeTests
    {
        /// <summary>
        /// Built once from the local clock in dd MMM yyyy form, with the prefix the date labels are
        /// expected to carry.
        /// </summary>
        private static readonly string CurrentDate = "Current Date :- " + DateTime.Now.ToString("dd MMM yyyy");
        /// <summary>
        /// xUnit creates a new class instance for each test, so every test gets its own
        /// SetReportAttribute.
        /// </summary>
        private readonly SetReportAttribute attribute = new SetReportAttribute();

        [Fact]
        public void AggregationReport_BindsMainTablesAndSubreport()
        {
            XRTable sumAssured = Table("xrTableSumAssured", Cell("SumInsured"), Cell("Premium"));
            XRTable total = Table("xrTableSummaryTotal", Cell("lblCaption", "Total"), Cell("lblSumInsured"));
            XRTable aggregate = Table("xrTableAggregate", Cell("Venue"), Cell("SumInsured"));
            XRTable aggregateTotal = Table("xrTableAggregateTotal", Cell("lblCaption", "Total"), Cell("lblSumInsured"));
            // The aggregate tables live only inside the subreport's ReportSource, not in the main
            // report's bands, so the method has to reach them through the subreport.
            var subreport = new XRSubreport { Name = "xrSubreport", ReportSource = Report(Band("Detail", aggregate), Band("ReportFooter", aggregateTotal)) };
            XtraReport report = Report(Header("lblActArtist", "lblUnderwriter", "lblCurrentDate"), Band("Detail", sumAssured), Band("ReportFooter", total, subreport));
            // Table 0 feeds the main report and table 1 the subreport.
            DataTable main = Values("SumInsured", 1000m, 2500.5m), aggregates = Values("SumInsured", 300m);

            attribute.SetAggregatesArtistAttribute(report, Data(main, aggregates), "The Band", "Lloyd's");

            Assert.Equal("The Band", Text(report, "lblActArtist"));
            Assert.Equal("Lloyd's", Text(report, "lblUnderwriter"));
            Assert.Equal(CurrentDate, Text(report, "lblCurrentDate"));
            AssertBound(sumAssured.Rows.FirstRow.Cells[1], main, "Premium", "{0:n2}");
            AssertTotals(total, main, SummaryRunning.Report, "SumInsured");
            // Assert.Same checks the subreport gets the very table instance from the DataSet.
            Assert.Same(aggregates, subreport.ReportSource.DataSource);
            Assert.Contains(subreport, report.Bands["ReportFooter"].Controls);
            AssertBound(aggregate.Rows.FirstRow.Cells[0], aggregates, "Venue", "{0:n2}");
            AssertTotals(aggregateTotal, aggregates, SummaryRunning.Report, "SumInsured");
        }

        [Fact]
        public void AggregationReportWithoutAggregates_TakesSubreportOffFooter()
        {
            XRTable aggregate = Table("xrTableAggregate", Cell("Venue"));
            var subreport = new XRSubreport { Name = "xrSubreport", ReportSource = Report(Band("Detail", aggregate)) };
            XtraReport report = Report(Header("lblUnderwriterText", "lblEventNameText"), Band("ReportFooter", subreport));

            // The second table has a column but no rows; that emptiness is what takes the
            // subreport off the footer, clears its source and leaves its cells unbound.
            attribute.SetNamedEventAggregationReportAttribute(report, Data(Values("SumInsured", 1m), Values("SumInsured")), "Open", "Lloyd's");

            Assert.Equal("Lloyd's", Text(report, "lblUnderwriterText"));
            Assert.Equal("Open", Text(report, "lblEventNameText"));
            Assert.DoesNotContain(subreport, report.Bands["ReportFooter"].Controls);
            Assert.Null(subreport.ReportSource.DataSource);
            Assert.Empty(aggregate.Rows.FirstRow.Cells[0].DataBindings);
        }

        [Fact]
        public void AggregationSummary_FeedsEachSubreportFromItsTable()
        {
            string[] names = { "ActArtist", "MajorEvent", "Venue", "VenueCity" };
            // One shared placeholder source lets the test tell which subreports had their source
            // replaced and which were left alone.
            var designerSource = new DataTable();
            var tables = new XRTable[4];
            var subreports = new XRSubreport[4];
            var footer = Band("ReportFooter");
            for (int i = 0; i < 4; i++)
            {
                tables[i] = Table("xrTable" + names[i], Cell(names[i]), Cell("SumInsured"));
                subreports[i] = new XRSubreport { Name = "xrSubreport" + names[i], ReportSource = Report(Band("Detail", tables[i])) };
                subreports[i].ReportSource.DataSource = designerSource;
                footer.Controls.Add(subreports[i]);
            }
            XtraReport report = Report(Header("lblUnderwriter", "lblCurrentDate"), footer);
            // Tables line up with names by index, and table 1 has no rows.
            DataSet ds = Data(Values("SumInsured", 1m, 2m), Values("SumInsured"), Values("SumInsured", 3m), Values("SumInsured", 4m));

            attribute.SetAggregationSummaryReportAttribute(report, ds, "Lloyd's");

            Assert.Equal("Lloyd's", Text(report, "lblUnderwriter"));
            Assert.Equal(CurrentDate, Text(report, "lblCurrentDate"));
            foreach (int i in new[] { 0, 2, 3 })
            {
                Assert.Same(ds.Tables[i], subreports[i].ReportSource.DataSource);
                // The first cell binds to the column named after its subreport, the second to
                // SumInsured.
                AssertBound(tables[i].Rows.FirstRow.Cells[0], ds.Tables[i], names[i], "{0:n2}");
                AssertBound(tables[i].Rows.FirstRow.Cells[1], ds.Tables[i], "SumInsured", "{0:n2}");
            }
            // The empty major event table leaves the designer's data source and the subreport in place.
            Assert.Same(designerSource, subreports[1].ReportSource.DataSource);
            Assert.Contains(subreports[1], footer.Controls);
        }

        [Fact]
        public void ClaimsByBroker_FillsHeadingsProfileClaimsAndTotals()
        {
            XRTable profile = Table("xrTablePolicyProfile", Cell("PolicyNo"), Cell("Premium"));
            XRTable claims = Table("xrTableClaims", Cell("ClaimNo"), Cell("Paid"));
            XRTable total = Table("xrTableBrokerTotal", Cell("lblCaption", "Total"), Cell("lblPremium"));
            var subreport = new XRSubreport { Name = "ClaimsByBrokerSubreport", ReportSource = Report(Band("Detail", claims)) };
            XtraReport report = Report(Header("lblBrokerNameText", "lblAddressText", "lblContactNames", "lblCurrentDate"),
                Band("Detail", profile), Band("ReportFooter", total, subreport));
            // BrokerId comes before Address, so the address is not the first column of this table.
            var address = new DataTable();
            address.Columns.Add("BrokerId", typeof(int));
            address.Columns.Add("Address", typeof(string));
            address.Rows.Add(7, "1 Lime Street, London");
            // Table order is profile rows, claims, address, then contact names.
            DataSet ds = Data(Values("Premium", 100m), Values("Paid", 40m), address, Values("ContactNames", "Ann Lee, Bob Ray"));

            attribute.SetBrokerAttribute(report, ds, "Acme Brokers");

            Assert.Equal("Acme Brokers", Text(report, "lblBrokerNameText"));
            Assert.Equal("1 Lime Street, London", Text(report, "lblAddressText"));
            Assert.Equal("Ann Lee, Bob Ray", Text(report, "lblContactNames"));
            Assert.Equal(CurrentDate, Text(report, "lblCurrentDate"));
            AssertBound(profile.Rows.FirstRow.Cells[0], ds.Tables[0], "PolicyNo", "{0:n2}");
            Assert.Same(ds.Tables[1], subreport.ReportSource.DataSource);
            AssertBound(claims.Rows.FirstRow.Cells[1], ds.Tables[1], "Paid", "{0:n2}");
            Assert.Contains(subreport, report.Bands["ReportFooter"].Controls);
            AssertTotals(total, ds.Tables[0], SummaryRunning.Report, "Premium");
        }

        [Fact]
        public void ClaimsByAssuredWithoutClaims_TakesSubreportOffFooter()
        {
            XRTable profile = Table("xrTablePolicyProfile", Cell("Premium"));
            var subreport = new XRSubreport { Name = "ClaimsByAssuredSubreport", ReportSource = Report(Band("Detail", Table("xrTableClaims", Cell("Paid")))) };
            XtraReport report = Report(Header("lblAssuredNameText", "lblAddressText"), Band("Detail", profile), Band("ReportFooter", subreport));
            // The address table's column is called Line, so the label's text cannot depend on a
            // column named Address.
            DataSet ds = Data(Values("Premium", 100m), Values("Paid"), Values("Line", "2 Mill Lane, Leeds"));

            attribute.SetAssuredAttribute(report, ds, "Jo Smith");

            Assert.Equal("Jo Smith", Text(report, "lblAssuredNameText"));
            Assert.Equal("2 Mill Lane, Leeds", Text(report, "lblAddressText"));
            AssertBound(profile.Rows.FirstRow.Cells[0], ds.Tables[0], "Premium", "{0:n2}");
            // An empty claims table removes the claims subreport, as in the aggregation case.
            Assert.DoesNotContain(subreport, report.Bands["ReportFooter"].Controls);
        }

        [Fact]
        public void GroupedReport_GroupsByCurrencyThenMonthWithThreeTotals()
        {
            var month = new GroupHeaderBand { Name = "GroupHeaderMonth" };
            // Starting at level 3 lets the assertions show the method resets the currency band to
            // the outer level 0.
            var currency = new GroupHeaderBand { Name = "GroupHeaderCurrency", Level = 3 };
            XRTable detail = Table("xrTableEntryByDateOriginalCurr", Cell("Currency"), Cell("Premium"));
            XRTable byCurrency = Table("xrTableSummaryTotalByCurrency", Cell("lblCaption", "Currency Total"), Cell("lblPremium"));
            // The three total cells have different names but all sum Premium; only the running
            // scope differs by band.
            XRTable byMonth = Table("xrTableSummaryTotalByMonth", Cell("lblCaption", "Month Total"), Cell("lbl1Premium"));
            XRTable total = Table("xrTableSummaryTotal", Cell("lblCaption", "Total"), Cell("lbl2Premium"));
            XtraReport report = Report(Header("lblFromdate", "lblUnderwriter", "lblCurrentDate"), currency, month,
                Band("Detail", detail), Band("GroupFooterMonth", byMonth), Band("GroupFooterCurrency", byCurrency), Band("ReportFooter", total));
            DataTable rows = Values("Premium", 10m, 20m);

            attribute.SetEntryByDateNetOriginalCurrencyAttribute(report, Data(rows), "01/01/2024", "31/12/2024", "Lloyd's");

            // The header joins the from and to strings with " to ".
            Assert.Equal("01/01/2024 to 31/12/2024", Text(report, "lblFromdate"));
            Assert.Equal("Lloyd's", Text(report, "lblUnderwriter"));
            Assert.Equal(CurrentDate, Text(report, "lblCurrentDate"));
            Assert.Equal(0, currency.Level);
            Assert.Equal(new[] { "Currency" }, currency.GroupFields.ConvertAll(f => f.FieldName));
            Assert.Equal(1, month.Level);
            Assert.Equal(new[] { "Month", "Year" }, month.GroupFields.ConvertAll(f => f.FieldName));
            AssertBound(detail.Rows.FirstRow.Cells[1], rows, "Premium", "{0:n2}");
            // Group footers sum within their group, the report footer over all rows.
            AssertTotals(byCurrency, rows, SummaryRunning.Group, "Premium");
            AssertTotals(byMonth, rows, SummaryRunning.Group, "Premium");
            AssertTotals(total, rows, SummaryRunning.Report, "Premium");
        }

        [Fact]
        public void BrokerStatement_BindsAddressAndSkipsBlankTotalCells()
        {
            var group = new GroupHeaderBand { Name = "GroupHeaderBrokerStatement" };
            // The spacer cell is blank and the balance cell shows 0.00; the null then Balance
            // passed to AssertTotals expects the spacer unbound and only the balance cell summed.
            XRTable byCurrency = Table("xrTableSummaryTotalByCurrency", Cell("lblCaption", "Currency Total"), Cell("lblSpacer"), Cell("lblBalance", "0.00"));
            XRTable detail = Table("xrTableBrokerStatement", Cell("Balance"));
            XtraReport report = Report(Header("lblBrokerName", "lblAddress"), group, Band("Detail", detail), Band("GroupFooter", byCurrency));
            DataTable rows = Values("Balance", 5m);

            attribute.SetBrokerStatementAttribute(report, Data(rows), "Acme Brokers");

            Assert.Equal("Acme Brokers", Text(report, "lblBrokerName"));
            // Only the binding is checked: the address label points at an Address column with no
            // format, though this test's table has no such column.
            AssertBound(report.FindControl("lblAddress", true), rows, "Address", null);
            Assert.Equal(new[] { "Currency" }, group.GroupFields.ConvertAll(f => f.FieldName));
            AssertBound(detail.Rows.FirstRow.Cells[0], rows, "Balance", "{0:n2}");
            AssertTotals(byCurrency, rows, SummaryRunning.Group, null, "Balance");
        }

        /// <summary>
        /// Each listed method takes the same five arguments, report, data, from, to and
        /// underwriter, so one reflective call serves them all; a name with no matching public
        /// method makes GetMethod return null and the Invoke line throw.
        /// </summary>
        [Theory]
        [InlineData("SetEntryByDateNetSterlingCurrencyAttribute")]
        [InlineData("SetEntryByDateOriginalCurrencyAttribute")]
        [InlineData("SetEntryByDateSterlingCurrencyAttribute")]
        [InlineData("SetFSAAccountingReportAttribute")]
        [InlineData("SetPaymentDueOriginalCurrencyAttribute")]
        [InlineData("SetRetainedCommissionOriginalCurrencyAttribute")]
        [InlineData("SetRetainedCommissionSterlingCurrencyAttribute")]
        public void CurrencyAndMonthTotals_SumWithinTheirGroup(string reportMethod)
        {
            XRTable byCurrency = Table("xrTableSummaryTotalByCurrency", Cell("lblCaption", "Currency Total"), Cell("lblPremium", "0.00"));
            XRTable byMonth = Table("xrTableSummaryTotalByMonth", Cell("lblCaption", "Month Total"), Cell("lbl1Premium", "0.00"));
            XtraReport report = Report(Band("GroupFooterMonth", byMonth), Band("GroupFooterCurrency", byCurrency));

            typeof(SetReportAttribute).GetMethod(reportMethod).Invoke(attribute, new object[] { report, Data(Values("Premium", 10m)), "01/01/2024", "31/12/2024", "Lloyd's" });

            // Only cells the method bound are checked, since a method may leave some total cells
            // unbound.
            var sums = new[] { byCurrency, byMonth }.SelectMany(t => t.Rows.FirstRow.Cells).Where(c => c.DataBindings.Count > 0).ToList();
            // Without this, Assert.All would pass on an empty list when nothing was bound at all.
            Assert.NotEmpty(sums);
            Assert.All(sums, c => Assert.Equal(SummaryRunning.Group, c.Summary.Running));
        }

        [Fact]
        public void FlatReport_BindsDetailAndOneTotal()
        {
            XRTable detail = Table("xrTableLinesizeReport", Cell("Linesize"), Cell("Premium"));
            XRTable total = Table("xrTableSummaryTotal", Cell("lblCaption", "Total"), Cell("lblPremium"));
            XtraReport report = Report(Header("lblFromdate", "lblUnderwriter", "lblCurrentDate"), Band("Detail", detail), Band("ReportFooter", total));
            DataTable rows = Values("Premium", 10m);

            attribute.SetLinesizeSterlingCurrencyAttribute(report, Data(rows), "01/04/2024", "30/04/2024", "Lloyd's");

            Assert.Equal("01/04/2024 to 30/04/2024", Text(report, "lblFromdate"));
            Assert.Equal("Lloyd's", Text(report, "lblUnderwriter"));
            Assert.Equal(CurrentDate, Text(report, "lblCurrentDate"));
            AssertBound(detail.Rows.FirstRow.Cells[0], rows, "Linesize", "{0:n2}");
            AssertTotals(total, rows, SummaryRunning.Report, "Premium");
        }

        [Fact]
        public void RenewalReport_FillsHeadingsAndDetail()
        {
            XRTable detail = Table("xrTableRenewal", Cell("PolicyNo"), Cell("RenewalDate"));
            XtraReport report = Report(Header("lblRenewal", "lblInceptionDate", "lblEndDate", "lblCurrentDate"), Band("Detail", detail));
            DataTable rows = Values("PolicyNo", "P1");

            // The fourth argument, the start of the end-date range, is empty.
            attribute.SetRenewalAttribute(report, Data(rows), "Due for renewal", "01/01/2024", "31/03/2024", "", "30/06/2024");

            Assert.Equal("Due for renewal", Text(report, "lblRenewal"));
            Assert.Equal("01/01/2024 to 31/03/2024", Text(report, "lblInceptionDate"));
            // An empty start still gets the joiner, so the text begins with a space.
            Assert.Equal(" to 30/06/2024", Text(report, "lblEndDate"));
            Assert.Equal(CurrentDate, Text(report, "lblCurrentDate"));
            AssertBound(detail.Rows.FirstRow.Cells[0], rows, "PolicyNo", "{0:n2}");
            // The date column is expected to carry the same n2 format as the text column.
            AssertBound(detail.Rows.FirstRow.Cells[1], rows, "RenewalDate", "{0:n2}");
        }

        /// <summary>
        /// A report holding only the given bands, in the given order.
        /// </summary>
        private static XtraReport Report(params Band[] bands)
        {
            var report = new XtraReport();
            report.Bands.AddRange(bands);
            return report;
        }

        private static Band Band(string name, params XRControl[] controls)
        {
            var band = new Band { Name = name };
            band.Controls.AddRange(controls);
            return band;
        }

        private static Band Header(params string[] labels)
        {
            // All labels go into one band named PageHeader, each named as given.
            return Band("PageHeader", Array.ConvertAll(labels, name => (XRControl)new XRLabel { Name = name }));
        }

        /// <summary>
        /// Text defaults to empty, so a cell reads as blank unless a caption or 0.00 is given.
        /// </summary>
        private static XRTableCell Cell(string name, string text = "")
        {
            return new XRTableCell { Name = name, Text = text };
        }

        /// <summary>
        /// Each table has exactly one row, which the assertions reach through Rows.FirstRow.
        /// </summary>
        private static XRTable Table(string name, params XRTableCell[] cells)
        {
            var row = new XRTableRow();
            row.Cells.AddRange(cells);
            var table = new XRTable { Name = name };
            table.Rows.Add(row);
            return table;
        }

        /// <summary>
        /// The column type comes from the first value; with no values the column is decimal and the
        /// table has no rows, which is how the tests build an empty source.
        /// </summary>
        private static DataTable Values(string column, params object[] values)
        {
            var table = new DataTable();
            table.Columns.Add(column, values.Length > 0 ? values[0].GetType() : typeof(decimal));
            foreach (object value in values)
                table.Rows.Add(value);
            return table;
        }

        /// <summary>
        /// Tables keep argument order, which is the index the methods under test read.
        /// </summary>
        private static DataSet Data(params DataTable[] tables)
        {
            var ds = new DataSet();
            ds.Tables.AddRange(tables);
            return ds;
        }

        private static string Text(XtraReport report, string name)
        {
            // FindControl with true searches nested controls, so labels inside bands and cells
            // inside tables are found.
            return report.FindControl(name, true).Text;
        }

        private static void AssertBound(XRControl control, DataTable table, string column, string format)
        {
            // Assert.Single fails on zero bindings or on more than one, so a duplicated binding is
            // caught too.
            XRBinding binding = Assert.Single(control.DataBindings);
            Assert.Equal("Text", binding.PropertyName);
            Assert.Same(table, binding.DataSource);
            Assert.Equal(column, binding.DataMember);
            // Exact match, so totals pass null and detail cells pass {0:n2}.
            Assert.Equal(format, binding.FormatString);
        }

        /// <summary>
        /// The first cell is the caption and stays unbound; each further cell sums the given column,
        /// or stays unbound where the column is null.
        /// </summary>
        private static void AssertTotals(XRTable table, DataTable rows, SummaryRunning running, params string[] columns)
        {
            var cells = table.Rows.FirstRow.Cells;
            // One caption plus one cell per entry in columns; a table with extra cells fails here.
            Assert.Equal(columns.Length + 1, cells.Count);
            for (int i = 0; i < cells.Count; i++)
            {
                // Index 0 is the caption and is handled like a null entry in columns.
                string column = i == 0 ? null : columns[i - 1];
                if (column == null)
                {
                    Assert.Empty(cells[i].DataBindings);
                    // An unbound cell must also carry no running summary.
                    Assert.Equal(SummaryRunning.None, cells[i].Summary.Running);
                    continue;
                }
                AssertBound(cells[i], rows, column, null);
                Assert.Equal(running, cells[i].Summary.Running);
                Assert.Equal(SummaryFunc.Sum, cells[i].Summary.Func);
            }
        }
    }
}
