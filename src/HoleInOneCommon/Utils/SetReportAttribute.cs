/*
 * Fills prepared DevExpress report templates at run time. Each public method takes a loaded
 * report, a DataSet and caption strings. It writes the strings into header labels found by control
 * name, then binds table cells to DataSet columns whose names come from the cell names. Detail
 * cells show numbers with two decimals. Total rows carry Sum summaries that run over the whole
 * report or restart per group. The aggregation reports share one private helper, which binds a
 * main table from table 0 and an optional subreport from table 1. No fields are kept: each method
 * changes the report passed in, in place.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SqlClient;

using DevExpress.XtraReports.UI;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.Data;
using HoleInOneCommon.Utils;

namespace HoleInOneCommon.Utils
{
    /// <summary>
    /// Has no fields, so the instance methods read and write only their arguments. One instance can
    /// prepare any number of reports, one call per report.
    /// </summary>
    public class SetReportAttribute
    {

        /// <summary>
        /// Binds the table layout shared by the aggregation reports. Table 0 feeds the main table
        /// xrTableSumAssured and the report total row xrTableSummaryTotal. Table 1 feeds a
        /// subreport that has its own row table and total row. When the template has a subreport,
        /// ds needs at least two tables. When table 1 is empty the subreport is taken out of the
        /// ReportFooter band, so no empty block prints.
        /// </summary>
        private static void BindingReportTables(XtraReport report, DataSet ds)
        {
            //Bind report/subreport tables
            XRTable xrTableSumAssured = (XRTable)report.FindControl("xrTableSumAssured", true);
                       
            // These stay null unless the subreport exists and table 1 has rows. The later binding
            // block for xrTableAggregates tests this null, so an absent or empty subreport skips
            // that binding.
            XRTable xrTableAggregates = null;
            XRTable xrTableTotal = null;
          
            // FindControl searches nested bands and containers as well. It returns null
            // when no control has that name, so every control looked up here is optional on the
            // template. A control that exists under that name but is of another type makes the
            // cast throw.
            XRSubreport xrSubreport = (XRSubreport)report.FindControl("xrSubreport", true);
            // Without a subreport in the template, table 1 is never read here. Only table 0 is
            // used, by the two main-report tables below.
            if (xrSubreport != null)
            {
                // Table 1 decides whether the subreport prints. For example, with 3 rows the
                // subreport's source report receives table 1 as its data source. With 0 rows the
                // else branch removes the control.
                if (ds.Tables[1] != null && ds.Tables[1].Rows.Count > 0)
                {
                    // The data source is set on ReportSource, the report the subreport renders,
                    // not on the XRSubreport control. That is why the inner tables are looked up
                    // on ReportSource next. A subreport found by name needs a ReportSource
                    // assigned in the template for this line to work.
                    xrSubreport.ReportSource.DataSource = ds.Tables[1];
                   
                    // These names are searched in the subreport's source report, which holds its
                    // own tables. The main report's tables are looked up separately further down.
                    xrTableAggregates = (XRTable)xrSubreport.ReportSource.FindControl("xrTableAggregate", true);
                    xrTableTotal = (XRTable)xrSubreport.ReportSource.FindControl("xrTableAggregateTotal", true);
                    if (xrTableTotal != null )
                    {
                        // Only the first row of the total table is wired. Any further rows keep
                        // whatever content the template designed.
                        if (xrTableTotal.Rows.FirstRow.Cells.Count > 0)
                        {
                            foreach (XRTableCell cell in xrTableTotal.Rows.FirstRow.Cells)
                            {
                                // The caption cell whose text is exactly "Total" stays a static
                                // label, and every other cell in the row becomes a sum. The
                                // comparison is ordinal and case-sensitive, so a caption "TOTAL"
                                // would be bound like a value cell.
                                if (cell.Text != "Total")
                                {
                                    // The column name is the cell name with "lbl" removed, so a
                                    // cell named "lblAmount" binds to column "Amount". Replace
                                    // removes every occurrence of "lbl", not only a leading one.
                                    // No format string is passed here, unlike the "{0:n2}" used on
                                    // detail cells.
                                    cell.DataBindings.Add("Text", ds.Tables[1], cell.Name.Replace("lbl", string.Empty));
                                    // Running over Report with Func Sum prints the total of the
                                    // bound column over every row of the report that holds the
                                    // cell, here the subreport's source report. Example: rows with
                                    // 10.5, 20 and 4.5 show 35.
                                    cell.Summary.Running = SummaryRunning.Report;
                                    cell.Summary.Func = SummaryFunc.Sum;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Removing the subreport keeps an empty claims or aggregate block off the
                    // page. This assumes the template has a band named "ReportFooter" and that the
                    // subreport sits in it.
                    report.Bands["ReportFooter"].Controls.Remove(xrSubreport);
                }
            }


            // Detail cells bind to the table 0 column named exactly like the cell, with no "lbl"
            // stripping, so the cell and column names must match. "{0:n2}" prints two decimals
            // with digit grouping in the current culture. For example, 1234.5 prints as 1,234.50
            // where the culture groups with commas.
            if (xrTableSumAssured != null)
            {
                if (xrTableSumAssured.Rows.FirstRow.Cells.Count > 0)
                {
                    foreach (XRTableCell cell in xrTableSumAssured.Rows.FirstRow.Cells)
                    {
                        // Use the XRTableCell DataBindings.Add method to bind each cell to a column from the data source.
                       
                        cell.DataBindings.Add("Text", ds.Tables[0], cell.Name, "{0:n2}");
                    }
                }
            }
            // Set only when the subreport exists and table 1 has rows. Its cells bind to table 1
            // columns named exactly like the cells, with the same two-decimal format as the main
            // table.
            if (xrTableAggregates != null)
            {
                for (int i = 1; i <= ds.Tables[1].Rows.Count; i++)
                {
                    if (xrTableAggregates.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableAggregates.Rows.FirstRow.Cells)
                        {
                            // Use the XRTableCell DataBindings.Add method to bind each cell to a column from the data source.

                            cell.DataBindings.Add("Text", ds.Tables[1], cell.Name, "{0:n2}");
                        }
                    }

                }
            }
            // The grand total for table 0 is looked up on the main report, so it sums over the
            // main report rows, separately from the subreport's own total row.
            XRTable xrTableTotalSumAssured = (XRTable)report.FindControl("xrTableSummaryTotal", true);
            
            if (xrTableTotalSumAssured != null)
            {
                if (xrTableTotalSumAssured.Rows.FirstRow.Cells.Count > 0)
                {
                    foreach (XRTableCell cell in xrTableTotalSumAssured.Rows.FirstRow.Cells)
                    {
                        // Same caption rule as the subreport total: an exact "Total" stays text,
                        // and other cells bind to their name minus "lbl" and sum over the whole
                        // main report.
                        if (cell.Text != "Total")
                        {
                            // Use the XRTableCell DataBindings.Add method to bind each cell to a column from the data source.
                            cell.DataBindings.Add("Text", ds.Tables[0], cell.Name.Replace("lbl", string.Empty));
                            cell.Summary.Running = SummaryRunning.Report;
                            cell.Summary.Func = SummaryFunc.Sum;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Sets the artist, underwriter and date captions, then hands all table binding to
        /// BindingReportTables. Every label lookup is optional, so a template missing one of these
        /// names skips that value without error. Artist and Underwriter are copied as given; a null
        /// leaves the label with no text.
        /// </summary>
        public void SetAggregatesArtistAttribute(XtraReport report, DataSet ds, string Artist, string Underwriter)
        {
            try
            {
                XRLabel lblActArtistText = (XRLabel)report.FindControl("lblActArtist", true);
                if (lblActArtistText != null)
                {
                    lblActArtistText.Text = Artist;
                }

                XRLabel lblUnderwriter = (XRLabel)report.FindControl("lblUnderwriter", true);
                if (lblUnderwriter != null)
                {
                    lblUnderwriter.Text = Underwriter;
                }

                XRLabel lblCurrentDate = (XRLabel)report.FindControl("lblCurrentDate", true);
                if (lblCurrentDate != null)
                {
                    // The date prints as a two-digit day, abbreviated month name and four-digit
                    // year. DateTime.ToString uses the current thread culture, so the month name
                    // follows the machine's language settings.
                    lblCurrentDate.Text = "Current Date :- " + DateTime.Now.ToString("dd MMM yyyy");

                }

                // Binding runs after the captions and uses table 0 for the main table and table 1
                // for the subreport. Any exception from it passes up through the catch to the
                // caller.
                BindingReportTables(report, ds);
            }
            catch(Exception ex)
            {
                throw ex;
            }
      
        }
        /// <summary>
        /// Follows the same path as SetAggregatesArtistAttribute but has no artist caption:
        /// underwriter and date labels, then BindingReportTables with table 0 for the main table
        /// and table 1 for the subreport.
        /// </summary>
        public void SetAggregatesCommunicableDiseasesAttribute(XtraReport report, DataSet ds, string Underwriter)
        {
            try
            {
                XRLabel lblUnderwriter = (XRLabel)report.FindControl("lblUnderwriter", true);
                if (lblUnderwriter != null)
                {
                    lblUnderwriter.Text = Underwriter;
                }

                XRLabel lblCurrentDate = (XRLabel)report.FindControl("lblCurrentDate", true);
                if (lblCurrentDate != null)
                {
                    lblCurrentDate.Text = "Current Date :- " + DateTime.Now.ToString("dd MMM yyyy");

                }

                // All table wiring, including the choice to drop an empty subreport, happens
                // inside the shared helper.
                BindingReportTables(report,ds);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Same steps as SetAggregatesCommunicableDiseasesAttribute: optional underwriter and date
        /// labels, then the shared table binding from tables 0 and 1.
        /// </summary>
        public void SetAggregatesNationalMourningAttribute(XtraReport report, DataSet ds, string Underwriter)
        {
            try
            {
                XRLabel lblUnderwriter = (XRLabel)report.FindControl("lblUnderwriter", true);
                if (lblUnderwriter != null)
                {
                    lblUnderwriter.Text = Underwriter;
                }

                XRLabel lblCurrentDate = (XRLabel)report.FindControl("lblCurrentDate", true);
                if (lblCurrentDate != null)
                {
                    lblCurrentDate.Text = "Current Date :- " + DateTime.Now.ToString("dd MMM yyyy");

                }

                BindingReportTables(report, ds);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Adds a post-code caption to the usual underwriter and date labels, then uses the shared
        /// binding helper. The caption order does not affect the result, since each label is set
        /// independently.
        /// </summary>
        public void SetAggregatesPostcodeAttribute(XtraReport report, DataSet ds, string PostCode, string Underwriter)
        {
            try
            {
                XRLabel lblUnderwriter = (XRLabel)report.FindControl("lblUnderwriter", true);
                if (lblUnderwriter != null)
                {
                    lblUnderwriter.Text = Underwriter;
                }

                XRLabel lblCurrentDate = (XRLabel)report.FindControl("lblCurrentDate", true);
                if (lblCurrentDate != null)
                {
                    lblCurrentDate.Text = "Current Date :- " + DateTime.Now.ToString("dd MMM yyyy");

                }

                // PostCode is written as given, with no formatting. Without a "lblPostCode"
                // control the value is ignored.
                XRLabel lblPostCode = (XRLabel)report.FindControl("lblPostCode", true);
                if (lblPostCode != null)
                {
                    lblPostCode.Text = PostCode;
                }
                        
                BindingReportTables(report, ds);

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Underwriter and date captions, then the shared binding for table 0 and the optional
        /// table 1 subreport. This matches SetAggregatesNationalMourningAttribute step for step.
        /// </summary>
        public void SetAggregateTerrorismAttribute(XtraReport report, DataSet ds, string Underwriter)
        {
            try
            {
                XRLabel lblUnderwriter = (XRLabel)report.FindControl("lblUnderwriter", true);
                if (lblUnderwriter != null)
                {
                    lblUnderwriter.Text = Underwriter;
                }

                XRLabel lblCurrentDate = (XRLabel)report.FindControl("lblCurrentDate", true);
                if (lblCurrentDate != null)
                {
                    lblCurrentDate.Text = "Current Date :- " + DateTime.Now.ToString("dd MMM yyyy");

                }
                BindingReportTables(report, ds);


            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Adds a venue caption to the underwriter and date labels before the shared binding helper
        /// runs on tables 0 and 1.
        /// </summary>
        public void SetAggregateVenueAttribute(XtraReport report, DataSet ds,string Venue, string Underwriter)
        {
            try
            {
                XRLabel lblUnderwriter = (XRLabel)report.FindControl("lblUnderwriter", true);
                if (lblUnderwriter != null)
                {
                    lblUnderwriter.Text = Underwriter;
                }

                // Venue is copied as given into "lblVenue". A template without that control simply
                // does not show it.
                XRLabel lblVenue = (XRLabel)report.FindControl("lblVenue", true);
                if (lblVenue != null)
                {
                    lblVenue.Text = Venue;
                }

                XRLabel lblCurrentDate = (XRLabel)report.FindControl("lblCurrentDate", true);
                if (lblCurrentDate != null)
                {
                    lblCurrentDate.Text = "Current Date :- " + DateTime.Now.ToString("dd MMM yyyy");

                }

                BindingReportTables(report, ds);


            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Drives four subreports, one per DataSet table in fixed order: xrSubreportActArtist from
        /// table 0, xrSubreportMajorEvent from 1, xrSubreportVenue from 2 and xrSubreportVenueCity
        /// from 3. Unlike BindingReportTables it removes no subreport and binds no total rows. ds
        /// needs as many tables as the highest index any present subreport uses, four when all
        /// exist.
        /// </summary>
        public void SetAggregationSummaryReportAttribute(XtraReport report, DataSet ds, string Underwriter)
        {
            try
            {
                XRLabel lblUnderwriter = (XRLabel)report.FindControl("lblUnderwriter", true);
                if (lblUnderwriter != null)
                {
                    lblUnderwriter.Text = Underwriter;
                }

                XRLabel lblCurrentDate = (XRLabel)report.FindControl("lblCurrentDate", true);
                if (lblCurrentDate != null)
                {
                    lblCurrentDate.Text = "Current Date :- " + DateTime.Now.ToString("dd MMM yyyy");

                }




                // Each stays null when its subreport is missing from the template, and that skips
                // the matching binding block further down.
                XRTable xrTableActArtist = null;
                XRTable xrTableMajorEvent = null;
                XRTable xrTableVenue = null;
                XRTable xrTableVenueCity = null;

                // Each subreport is optional and found by its own name. A missing one does not
                // affect the other three.
                XRSubreport xrSubreportActArtist = (XRSubreport)report.FindControl("xrSubreportActArtist", true);
                XRSubreport xrSubreportMajorEvent = (XRSubreport)report.FindControl("xrSubreportMajorEvent", true);
                XRSubreport xrSubreportVenue = (XRSubreport)report.FindControl("xrSubreportVenue", true);
                XRSubreport xrSubreportVenueCity = (XRSubreport)report.FindControl("xrSubreportVenueCity", true);

                if (xrSubreportActArtist != null)
                {
                    // With an empty or absent table 0 the subreport keeps whatever data source the
                    // template gave it, but its inner table is still looked up on the next line.
                    if (ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0)
                    {
                        xrSubreportActArtist.ReportSource.DataSource = ds.Tables[0];
                    }
                    // Looked up on the subreport's source report. Every subreport found here
                    // therefore needs a ReportSource in the template.
                    xrTableActArtist = (XRTable)xrSubreportActArtist.ReportSource.FindControl("xrTableActArtist", true);
                }
                if (xrSubreportMajorEvent != null)
                {
                    if (ds.Tables[1] != null && ds.Tables[1].Rows.Count > 0)
                    {
                        xrSubreportMajorEvent.ReportSource.DataSource = ds.Tables[1];
                    }

                    xrTableMajorEvent = (XRTable)xrSubreportMajorEvent.ReportSource.FindControl("xrTableMajorEvent", true);
                }
                if (xrSubreportVenue != null)
                {
                    if (ds.Tables[2] != null && ds.Tables[2].Rows.Count > 0)
                    {
                        xrSubreportVenue.ReportSource.DataSource = ds.Tables[2];
                    }
                    xrTableVenue = (XRTable)xrSubreportVenue.ReportSource.FindControl("xrTableVenue", true);
                }
                if (xrSubreportVenueCity != null)
                {
                    if (ds.Tables[3] != null && ds.Tables[3].Rows.Count > 0)
                    {
                        xrSubreportVenueCity.ReportSource.DataSource = ds.Tables[3];
                    }

                    xrTableVenueCity = (XRTable)xrSubreportVenueCity.ReportSource.FindControl("xrTableVenueCity", true);
                }

                // Bindings are added only when table 0 has at least one row. With zero rows the
                // loop body never runs and the cells stay unbound. Each cell binds to the
                // same-named column with two decimals.
                if (xrTableActArtist != null)
                {
                    for (int i = 1; i <= ds.Tables[0].Rows.Count; i++)
                    {
                        if (xrTableActArtist.Rows.FirstRow.Cells.Count > 0)
                        {
                            foreach (XRTableCell cell in xrTableActArtist.Rows.FirstRow.Cells)
                            {
                                cell.DataBindings.Add("Text", ds.Tables[0], cell.Name, "{0:n2}");
                            }
                        }

                    }
                }

                // Same rule for the major event subreport: it is bound to table 1 columns only
                // when table 1 has rows.
                if (xrTableMajorEvent != null)
                {
                    for (int i = 1; i <= ds.Tables[1].Rows.Count; i++)
                    {
                        if (xrTableMajorEvent.Rows.FirstRow.Cells.Count > 0)
                        {
                            foreach (XRTableCell cell in xrTableMajorEvent.Rows.FirstRow.Cells)
                            {
                                cell.DataBindings.Add("Text", ds.Tables[1], cell.Name, "{0:n2}");
                            }
                        }

                    }

                }

                // Venue cells bind to table 2 columns named exactly like the cells, and only when
                // table 2 has rows.
                if (xrTableVenue != null)
                {
                    for (int i = 1; i <= ds.Tables[2].Rows.Count; i++)
                    {
                        if (xrTableVenue.Rows.FirstRow.Cells.Count > 0)
                        {
                            foreach (XRTableCell cell in xrTableVenue.Rows.FirstRow.Cells)
                            {
                                // Use the XRTableCell DataBindings.Add method to bind each cell to a column from the data source.

                                cell.DataBindings.Add("Text", ds.Tables[2], cell.Name, "{0:n2}");
                            }
                        }

                    }
                }

                // Venue city cells bind to table 3 in the same way. This is the last of the four
                // fixed table positions.
                if (xrTableVenueCity != null)
                {
                    for (int i = 1; i <= ds.Tables[3].Rows.Count; i++)
                    {
                        if (xrTableVenueCity.Rows.FirstRow.Cells.Count > 0)
                        {
                            foreach (XRTableCell cell in xrTableVenueCity.Rows.FirstRow.Cells)
                            {
                                // Use the XRTableCell DataBindings.Add method to bind each cell to a column from the data source.

                                cell.DataBindings.Add("Text", ds.Tables[3], cell.Name, "{0:n2}");
                            }
                        }

                    }
                }
            }
            catch(Exception ex)
            {
                throw ex;
            }


        }


        /// <summary>
        /// Prepares a per-assured report. Table 0 feeds the policy profile rows and their report
        /// total. Table 1 feeds a claims subreport. Table 2 gives the address. ds needs at least
        /// three tables. The template must contain xrTablePolicyProfile and lblAssuredNameText,
        /// because both are used directly, while the other controls are checked for null.
        /// </summary>
        public void SetAssuredAttribute(XtraReport report, DataSet ds, string assuredName)
        {
            try
            {
                // Required control: its first row is bound further down with no null test.
                XRTable xrTablePolicyProfile = (XRTable)report.FindControl("xrTablePolicyProfile", true);
                XRTable xrTableClaims = null;
                XRSubreport ClaimsByAssuredSubreport = (XRSubreport)report.FindControl("ClaimsByAssuredSubreport", true);
                if (ClaimsByAssuredSubreport != null)
                {
                    // The claims data source is set only when table 1 has rows. The empty case is
                    // handled later, when the subreport is removed from the footer.
                    if (ds.Tables[1] != null && ds.Tables[1].Rows.Count > 0)
                    {

                        ClaimsByAssuredSubreport.ReportSource.DataSource = ds.Tables[1];
                    }
                    // Looked up whenever the subreport exists, even if table 1 is empty. It is
                    // used below only in the branch where table 1 has rows.
                    xrTableClaims = (XRTable)ClaimsByAssuredSubreport.ReportSource.FindControl("xrTableClaims", true);

                }


                // Required label. assuredName is copied as given.
                XRLabel lblAssuredNameText = (XRLabel)report.FindControl("lblAssuredNameText", true);
                lblAssuredNameText.Text = assuredName;

                // The address is the first column of the first row of table 2. With zero rows the
                // label keeps its design-time text. A DBNull value turns into an empty string
                // through ToString.
                if (ds.Tables[2] != null)
                {
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        XRLabel lblAddressText = (XRLabel)report.FindControl("lblAddressText", true);
                        // When table 2 has rows, "lblAddressText" must exist in the template,
                        // because it is used without a null test.
                        lblAddressText.Text = (ds.Tables[2].Rows[0][0]).ToString();
                    }
                }

                XRLabel lblCurrentDate = (XRLabel)report.FindControl("lblCurrentDate", true);
                if (lblCurrentDate != null)
                {
                    lblCurrentDate.Text = "Current Date :- " + DateTime.Now.ToString("dd MMM yyyy");

                }


                // Policy profile cells bind to table 0 columns named exactly like the cells, using
                // two decimals.
                if (xrTablePolicyProfile.Rows.FirstRow.Cells.Count > 0)
                {
                    foreach (XRTableCell cell in xrTablePolicyProfile.Rows.FirstRow.Cells)
                    {
                        // Use the XRTableCell DataBindings.Add method to bind each cell to a column from the data source.
                        cell.DataBindings.Add("Text", ds.Tables[0], cell.Name, "{0:n2}");
                    }
                }

                // Table 1 decides a second time. With rows, the claims cells inside the subreport
                // are bound. Without rows, the claims subreport is removed from the band named
                // "ReportFooter". The rows branch relies on xrTableClaims having been found inside
                // the subreport.
                if (ds.Tables[1] != null && ds.Tables[1].Rows.Count > 0)
                {
                    // Claims cells bind to table 1 columns of the same name, with two decimals.
                    // Only the first row of the claims table is wired.
                    if (xrTableClaims.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableClaims.Rows.FirstRow.Cells)
                        {
                            // Use the XRTableCell DataBindings.Add method to bind each cell to a column from the data source.
                            cell.DataBindings.Add("Text", ds.Tables[1], cell.Name, "{0:n2}");
                        }
                    }
                }
                else
                {
                    // Removing the subreport keeps an empty claims section off the printed page.
                    report.Bands["ReportFooter"].Controls.Remove(ClaimsByAssuredSubreport);
                }

                // Optional report total row for the policy profile, named "xrTableAssuredTotal" in
                // this template.
                XRTable xrTableTotal = (XRTable)report.FindControl("xrTableAssuredTotal", true);
                if (xrTableTotal != null)
                {
                    if (xrTableTotal.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableTotal.Rows.FirstRow.Cells)
                        {
                            // The exact caption "Total" stays text. A cell such as "lblAmount"
                            // binds to table 0 column "Amount" and shows its sum over the whole
                            // report.
                            if (cell.Text != "Total")
                            {
                                cell.DataBindings.Add("Text", ds.Tables[0], cell.Name.Replace("lbl", string.Empty));
                                cell.Summary.Running = SummaryRunning.Report;
                                cell.Summary.Func = SummaryFunc.Sum;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

           

        }

        /// <summary>
        /// Broker version of SetAssuredAttribute, with one more input. Table 3 supplies contact
        /// names. The address is read from table 2 by the column name "Address", not by position.
        /// ds needs at least four tables. xrTablePolicyProfile and lblBrokerNameText must exist in
        /// the template.
        /// </summary>
        public void SetBrokerAttribute(XtraReport report, DataSet ds, string brokerName)
        {
            try
            {
                XRTable xrTablePolicyProfile = (XRTable)report.FindControl("xrTablePolicyProfile", true);
                XRTable xrTableClaims = null;
                XRSubreport ClaimsByBrokerSubreport = (XRSubreport)report.FindControl("ClaimsByBrokerSubreport", true);
                if (ClaimsByBrokerSubreport != null)
                {
                    if (ds.Tables[1] != null && ds.Tables[1].Rows.Count > 0)
                    {

                        ClaimsByBrokerSubreport.ReportSource.DataSource = ds.Tables[1];
                    }
                    xrTableClaims = (XRTable)ClaimsByBrokerSubreport.ReportSource.FindControl("xrTableClaims", true);

                }


                // Required label, used without a null test. brokerName is copied as given.
                XRLabel lblBrokerNameText = (XRLabel)report.FindControl("lblBrokerNameText", true);
                lblBrokerNameText.Text = brokerName;
             
                

                // Reads the "Address" column of the first row of table 2. If that column is
                // missing, DataRow's string indexer throws and the exception reaches the caller.
                // With zero rows the label keeps its design-time text.
                if (ds.Tables[2] != null && ds.Tables[2].Rows.Count > 0)
                {
                    XRLabel lblAddressText = (XRLabel)report.FindControl("lblAddressText", true);
                    lblAddressText.Text = (ds.Tables[2].Rows[0]["Address"]).ToString();
                }

              

                // Contact names come from the first column of the first row of table 3. The label
                // "lblContactNames" must exist whenever that table has rows.
                if (ds.Tables[3] != null)
                {
                    if (ds.Tables[3].Rows.Count > 0)
                    {
                        XRLabel lblContactNames = (XRLabel)report.FindControl("lblContactNames", true);
                        lblContactNames.Text = (ds.Tables[3].Rows[0][0]).ToString();
                    }
                }

                XRLabel lblCurrentDate = (XRLabel)report.FindControl("lblCurrentDate", true);
                if (lblCurrentDate != null)
                {
                    lblCurrentDate.Text = "Current Date :- " + DateTime.Now.ToString("dd MMM yyyy");

                }

                if (xrTablePolicyProfile.Rows.FirstRow.Cells.Count > 0)
                {
                    foreach (XRTableCell cell in xrTablePolicyProfile.Rows.FirstRow.Cells)
                    {
                        // Use the XRTableCell DataBindings.Add method to bind each cell to a column from the data source.
                        cell.DataBindings.Add("Text", ds.Tables[0], cell.Name, "{0:n2}");
                    }
                }

                // As in SetAssuredAttribute, table 1 with rows binds the claims cells. Without
                // rows the claims subreport is removed from the ReportFooter band.
                if (ds.Tables[1] != null && ds.Tables[1].Rows.Count > 0)
                {
                    if (xrTableClaims.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableClaims.Rows.FirstRow.Cells)
                        {
                            // Use the XRTableCell DataBindings.Add method to bind each cell to a column from the data source.
                            cell.DataBindings.Add("Text", ds.Tables[1], cell.Name, "{0:n2}");
                        }
                    }
                }
                else
                {
                    report.Bands["ReportFooter"].Controls.Remove(ClaimsByBrokerSubreport);
                }

                // Optional total row named "xrTableBrokerTotal". Non-caption cells drop "lbl" from
                // their names and sum table 0 over the whole report.
                XRTable xrTableTotal = (XRTable)report.FindControl("xrTableBrokerTotal", true);
                if (xrTableTotal != null)
                {
                    if (xrTableTotal.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableTotal.Rows.FirstRow.Cells)
                        {
                            if (cell.Text != "Total")
                            {
                                cell.DataBindings.Add("Text", ds.Tables[0], cell.Name.Replace("lbl", string.Empty));
                                cell.Summary.Running = SummaryRunning.Report;
                                cell.Summary.Func = SummaryFunc.Sum;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Prepares a broker statement from table 0 only. It sets the broker name and date, binds
        /// the address label to a column, adds currency grouping, binds the detail row, and wires
        /// per-currency sums. Every control is optional. A missing one just skips its step.
        /// </summary>
        public void SetBrokerStatementAttribute(XtraReport report, DataSet ds, string Broker)
        {
            try
            {
                // Both labels are looked up before either is set. The order does not matter, since
                // neither depends on the other.
                XRLabel lblBrokerName = (XRLabel)report.FindControl("lblBrokerName", true);
                XRLabel lblAddress = (XRLabel)report.FindControl("lblAddress", true);
                if (lblBrokerName != null)
                {
                    lblBrokerName.Text = Broker;
                }
                if (lblAddress != null)
                {
                    // The address is bound, not copied. Removing "lbl" from "lblAddress" gives
                    // column "Address" of table 0, and no format string is applied.
                    lblAddress.DataBindings.Add("Text", ds.Tables[0], lblAddress.Name.Replace("lbl", string.Empty));
                }

                XRLabel lblCurrentDate = (XRLabel)report.FindControl("lblCurrentDate", true);
                if (lblCurrentDate != null)
                {
                    lblCurrentDate.Text = "Current Date :- " + DateTime.Now.ToString("dd MMM yyyy");

                }

                XRTable xrTable = (XRTable)report.FindControl("xrTableBrokerStatement", true);
                // The group header is optional. Without it no currency grouping is added, and the
                // Group-running sums below have no currency groups to restart on.
                GroupHeaderBand groupHeaderBrokerStatement = (GroupHeaderBand)report.FindControl("GroupHeaderBrokerStatement", true);
                if (groupHeaderBrokerStatement != null)
                {
                    // Fields are appended, not replaced. Calling this method twice on the same
                    // report instance would add a second Currency field.
                    groupHeaderBrokerStatement.GroupFields.Add(new GroupField("Currency"));
                }
                // Detail cells bind to table 0 columns of the same name with two decimals. Only
                // the first row of the table is wired.
                if (xrTable != null)
                {
                    if (xrTable.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTable.Rows.FirstRow.Cells)
                        {
                            cell.DataBindings.Add("Text", ds.Tables[0], cell.Name, "{0:n2}");
                        }
                    }
                }

                // Per-currency total row. Its value cells use the plain "lbl" prefix.
                XRTable xrTableTotalByCurrency = (XRTable)report.FindControl("xrTableSummaryTotalByCurrency", true);
                if (xrTableTotalByCurrency != null)
                {
                    if (xrTableTotalByCurrency.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableTotalByCurrency.Rows.FirstRow.Cells)
                        {
                            // Cells with empty text or the exact caption "Currency Total" stay
                            // static, and the rest become group sums. Example: a row "Currency
                            // Total | (blank) | lblAmount" binds only the third cell, to column
                            // "Amount".
                            if (cell.Text != string.Empty && cell.Text != "Currency Total")
                            {
                                cell.DataBindings.Add("Text", ds.Tables[0], cell.Name.Replace("lbl", string.Empty));
                                // Group running restarts the sum at each new group instead of
                                // accumulating over the whole report.
                                cell.Summary.Running = SummaryRunning.Group;
                                cell.Summary.Func = SummaryFunc.Sum;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Prepares an entry-by-date report in original currency from table 0. It sets up month and
        /// currency grouping, binds the detail row, and then wires three total rows: per currency,
        /// per month and a grand total. The rows tell their cells apart by prefix: "lbl" for
        /// currency, "lbl1" for month and "lbl2" for the grand total. Every control lookup is
        /// optional.
        /// </summary>
        public void SetEntryByDateNetOriginalCurrencyAttribute(XtraReport report, DataSet ds,string FromDate, string ToDate, string Underwriter)
        {
            try
            {
                XRTable xrTableEntryByDateOriginalCurr = (XRTable)report.FindControl("xrTableEntryByDateOriginalCurr", true);
                // Both group headers are optional. A missing one simply gets no group fields or
                // level.
                GroupHeaderBand groupHeaderMonth = (GroupHeaderBand)report.FindControl("GroupHeaderMonth", true);
                GroupHeaderBand groupHeaderCurrency = (GroupHeaderBand)report.FindControl("GroupHeaderCurrency", true);

                if (groupHeaderMonth != null)
                {
                    // Both Level values are set in code, so the nesting of the month and currency
                    // groups does not depend on the order of the bands in the template.
                    groupHeaderMonth.Level = 1;
                    // Month is paired with Year so that the same month in different years forms
                    // separate groups instead of one merged group. Fields are appended, so a
                    // repeat call on the same report adds them again.
                    groupHeaderMonth.GroupFields.Add(new GroupField("Month"));
                    groupHeaderMonth.GroupFields.Add(new GroupField("Year"));
                }

                if (groupHeaderCurrency != null)
                {
                    // Level 0 for currency alongside Level 1 for month fixes the two groups'
                    // relative order. Grouping is on the "Currency" column of table 0.
                    groupHeaderCurrency.Level = 0;
                    groupHeaderCurrency.GroupFields.Add(new GroupField("Currency"));
                }

                XRLabel lblFromdate = (XRLabel)report.FindControl("lblFromdate", true);
                if (lblFromdate != null)
                {
                    // Builds the range text in two steps. Example: FromDate "A" and ToDate "B"
                    // give "A to B", the same as one concatenation.
                    lblFromdate.Text = FromDate;
                    lblFromdate.Text = lblFromdate.Text + " to " + ToDate;
                }

                XRLabel lblUnderwriter = (XRLabel)report.FindControl("lblUnderwriter", true);
                if (lblUnderwriter != null)
                {
                    lblUnderwriter.Text = Underwriter;
                }

                XRLabel lblCurrentDate = (XRLabel)report.FindControl("lblCurrentDate", true);
                if (lblCurrentDate != null)
                {
                    lblCurrentDate.Text = "Current Date :- " + DateTime.Now.ToString("dd MMM yyyy");

                }


                // Detail cells bind to same-named table 0 columns with two decimals. The table is
                // optional.
                if (xrTableEntryByDateOriginalCurr != null)
                {
                    if (xrTableEntryByDateOriginalCurr.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableEntryByDateOriginalCurr.Rows.FirstRow.Cells)
                        {
                            cell.DataBindings.Add("Text", ds.Tables[0], cell.Name, "{0:n2}");
                        }
                    }
                }



                // Per-currency totals use the plain "lbl" prefix and restart with each group.
                XRTable xrTableTotalByCurrency = (XRTable)report.FindControl("xrTableSummaryTotalByCurrency", true);
                if (xrTableTotalByCurrency != null)
                {
                    if (xrTableTotalByCurrency.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableTotalByCurrency.Rows.FirstRow.Cells)
                        {
                            // Only the exact caption "Currency Total" stays text. An empty cell in
                            // this row would still be bound, unlike the broker statement's check.
                            if (cell.Text != "Currency Total")
                            {
                                // Stripping "lbl" only fits cells named like "lblAmount". Applied
                                // to "lbl1Amount" it would leave "1Amount", which is why the month
                                // and grand-total rows strip their longer prefixes instead.
                                cell.DataBindings.Add("Text", ds.Tables[0], cell.Name.Replace("lbl", string.Empty));
                                cell.Summary.Running = SummaryRunning.Group;
                                cell.Summary.Func = SummaryFunc.Sum;
                            }
                        }
                    }
                }


                // Per-month totals. Their cells carry the "lbl1" prefix.
                XRTable xrTableTotalByMonth = (XRTable)report.FindControl("xrTableSummaryTotalByMonth", true);
                if (xrTableTotalByMonth != null)
                {
                    if (xrTableTotalByMonth.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableTotalByMonth.Rows.FirstRow.Cells)
                        {
                            // The exact caption "Month Total" stays static text, and every other
                            // cell is bound.
                            if (cell.Text != "Month Total")
                            {
                                // Example: "lbl1Amount" binds to column "Amount" and sums within
                                // each group. With Replace("lbl1"), a plain "lblAmount" cell would
                                // be left unchanged and match no "Amount" column.
                                cell.DataBindings.Add("Text", ds.Tables[0], cell.Name.Replace("lbl1", string.Empty));
                                cell.Summary.Running = SummaryRunning.Group;
                                cell.Summary.Func = SummaryFunc.Sum;
                            }
                        }
                    }
                }

                // Grand total row for table 0, wired after the group totals.
                XRTable xrTableSummaryTotal = (XRTable)report.FindControl("xrTableSummaryTotal", true);
                if (xrTableSummaryTotal != null)
                {
                    if (xrTableSummaryTotal.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableSummaryTotal.Rows.FirstRow.Cells)
                        {
                            if (cell.Text != "Total")
                            {
                                // Grand total cells carry the prefix "lbl2". For example,
                                // "lbl2Premium" binds to "Premium". This row sums with
                                // SummaryRunning.Report, while the group rows above use Group.
                                cell.DataBindings.Add("Text", ds.Tables[0], cell.Name.Replace("lbl2", string.Empty));
                                cell.Summary.Running = SummaryRunning.Report;
                                cell.Summary.Func = SummaryFunc.Sum;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                throw ex;

            }


        }

        /// <summary>
        /// Sterling version of the net entry-by-date report. It has month grouping only, with no
        /// currency group or per-currency totals. The month header's Level is left as the template
        /// sets it. It binds the detail row, the month totals ("lbl1") and the grand total ("lbl2")
        /// from table 0.
        /// </summary>
        public void SetEntryByDateNetSterlingCurrencyAttribute(XtraReport report, DataSet ds,string FromDate, string ToDate, string Underwriter)
        {
            try
            {
                // The detail table is looked up under the name "xrTableEntryByDateOriginalCurr". A
                // template without a control of that name gets no detail bindings.
                XRTable xrTableEntryByDateSterlingCurr = (XRTable)report.FindControl("xrTableEntryByDateOriginalCurr", true);
                GroupHeaderBand groupHeaderMonth = (GroupHeaderBand)report.FindControl("GroupHeaderMonth", true);
              
                // Month and Year are appended as group fields, so the same month of different
                // years stays separate.
                if (groupHeaderMonth != null)
                {

                    groupHeaderMonth.GroupFields.Add(new GroupField("Month"));
                    groupHeaderMonth.GroupFields.Add(new GroupField("Year"));
                }
              
                XRLabel lblFromdate = (XRLabel)report.FindControl("lblFromdate", true);
                if (lblFromdate != null)
                {
                    lblFromdate.Text = FromDate;
                    lblFromdate.Text = lblFromdate.Text + " to " + ToDate;
                }
                XRLabel lblUnderwriter = (XRLabel)report.FindControl("lblUnderwriter", true);
                if (lblUnderwriter != null)
                {
                    lblUnderwriter.Text = Underwriter;
                }

                XRLabel lblCurrentDate = (XRLabel)report.FindControl("lblCurrentDate", true);
                if (lblCurrentDate != null)
                {
                    lblCurrentDate.Text = "Current Date :- " + DateTime.Now.ToString("dd MMM yyyy");

                }


                if (xrTableEntryByDateSterlingCurr != null)
                {
                    if (xrTableEntryByDateSterlingCurr.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableEntryByDateSterlingCurr.Rows.FirstRow.Cells)
                        {
                            cell.DataBindings.Add("Text", ds.Tables[0], cell.Name, "{0:n2}");
                        }
                    }
                }


                // Month totals. Non-caption cells drop "lbl1" and sum within each group.
                XRTable xrTableTotalByMonth = (XRTable)report.FindControl("xrTableSummaryTotalByMonth", true);
                if (xrTableTotalByMonth != null)
                {
                    if (xrTableTotalByMonth.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableTotalByMonth.Rows.FirstRow.Cells)
                        {
                            if (cell.Text != "Month Total")
                            {
                                // Example: "lbl1Amount" binds to "Amount", with the sum restarting
                                // for every group.
                                cell.DataBindings.Add("Text", ds.Tables[0], cell.Name.Replace("lbl1", string.Empty));
                                cell.Summary.Running = SummaryRunning.Group;
                                cell.Summary.Func = SummaryFunc.Sum;
                            }
                        }
                    }
                }

                // Report-wide grand total, found by the shared name "xrTableSummaryTotal".
                XRTable xrTableSummaryTotal = (XRTable)report.FindControl("xrTableSummaryTotal", true);
                if (xrTableSummaryTotal != null)
                {
                    if (xrTableSummaryTotal.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableSummaryTotal.Rows.FirstRow.Cells)
                        {
                            if (cell.Text != "Total")
                            {
                                // The grand total uses the "lbl2" prefix with SummaryRunning.Report.
                                cell.DataBindings.Add("Text", ds.Tables[0], cell.Name.Replace("lbl2", string.Empty));
                                cell.Summary.Running = SummaryRunning.Report;
                                cell.Summary.Func = SummaryFunc.Sum;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                throw ex;

            }


        }

        /// <summary>
        /// Performs the same steps as SetEntryByDateNetOriginalCurrencyAttribute against the same
        /// control names. Month is grouped at Level 1 and currency at Level 0. Currency totals use
        /// "lbl", month totals "lbl1" and the grand total "lbl2", all summed from table 0.
        /// </summary>
        public void SetEntryByDateOriginalCurrencyAttribute(XtraReport report, DataSet ds,string FromDate, string ToDate, string Underwriter)
        {
            try
            {
                XRTable xrTableEntryByDateOriginalCurr = (XRTable)report.FindControl("xrTableEntryByDateOriginalCurr", true);
                GroupHeaderBand groupHeaderMonth = (GroupHeaderBand)report.FindControl("GroupHeaderMonth", true);
                GroupHeaderBand groupHeaderCurrency = (GroupHeaderBand)report.FindControl("GroupHeaderCurrency", true);

                // The Level values and the Month and Year fields make the month group a distinct
                // level from the currency group below.
                if (groupHeaderMonth != null)
                {

                    groupHeaderMonth.Level = 1;
                    groupHeaderMonth.GroupFields.Add(new GroupField("Month"));
                    groupHeaderMonth.GroupFields.Add(new GroupField("Year"));

                }

                if (groupHeaderCurrency != null)
                {

                    groupHeaderCurrency.Level = 0;
                    groupHeaderCurrency.GroupFields.Add(new GroupField("Currency"));
                }

                XRLabel lblFromdate = (XRLabel)report.FindControl("lblFromdate", true);
                if (lblFromdate != null)
                {
                    lblFromdate.Text = FromDate;
                    lblFromdate.Text = lblFromdate.Text + " to " + ToDate;
                }

                XRLabel lblUnderwriter = (XRLabel)report.FindControl("lblUnderwriter", true);
                if (lblUnderwriter != null)
                {
                    lblUnderwriter.Text = Underwriter;
                }
                XRLabel lblCurrentDate = (XRLabel)report.FindControl("lblCurrentDate", true);
                if (lblCurrentDate != null)
                {
                    lblCurrentDate.Text = "Current Date :- " + DateTime.Now.ToString("dd MMM yyyy");

                }


                if (xrTableEntryByDateOriginalCurr != null)
                {
                    if (xrTableEntryByDateOriginalCurr.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableEntryByDateOriginalCurr.Rows.FirstRow.Cells)
                        {
                            cell.DataBindings.Add("Text", ds.Tables[0], cell.Name, "{0:n2}");
                        }
                    }
                }

                // Currency totals, with cells named "lbl" plus the column name and sums restarted
                // per group. The exact caption "Currency Total" stays text.
                XRTable xrTableTotalByCurrency = (XRTable)report.FindControl("xrTableSummaryTotalByCurrency", true);
                if (xrTableTotalByCurrency != null)
                {
                    if (xrTableTotalByCurrency.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableTotalByCurrency.Rows.FirstRow.Cells)
                        {
                            if (cell.Text != "Currency Total")
                            {
                                cell.DataBindings.Add("Text", ds.Tables[0], cell.Name.Replace("lbl", string.Empty));
                                cell.Summary.Running = SummaryRunning.Group;
                                cell.Summary.Func = SummaryFunc.Sum;
                            }
                        }
                    }
                }


                // Month totals, with the "lbl1" prefix and sums restarted per group.
                XRTable xrTableTotalByMonth = (XRTable)report.FindControl("xrTableSummaryTotalByMonth", true);
                if (xrTableTotalByMonth != null)
                {
                    if (xrTableTotalByMonth.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableTotalByMonth.Rows.FirstRow.Cells)
                        {
                            if (cell.Text != "Month Total")
                            {
                                cell.DataBindings.Add("Text", ds.Tables[0], cell.Name.Replace("lbl1", string.Empty));
                                cell.Summary.Running = SummaryRunning.Group;
                                cell.Summary.Func = SummaryFunc.Sum;
                            }
                        }
                    }
                }

                // Grand total over the whole report: "lbl2" plus the column name. The exact
                // caption "Total" is skipped.
                XRTable xrTableSummaryTotal = (XRTable)report.FindControl("xrTableSummaryTotal", true);
                if (xrTableSummaryTotal != null)
                {
                    if (xrTableSummaryTotal.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableSummaryTotal.Rows.FirstRow.Cells)
                        {
                            if (cell.Text != "Total")
                            {
                                cell.DataBindings.Add("Text", ds.Tables[0], cell.Name.Replace("lbl2", string.Empty));
                                cell.Summary.Running = SummaryRunning.Report;
                                cell.Summary.Func = SummaryFunc.Sum;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                throw ex;

            }


        }

        /// <summary>
        /// Sterling entry-by-date report. It groups by month only, leaves Level untouched, and
        /// binds the detail row from xrTableEntryByDateSterlingCurr. Then it wires month totals
        /// ("lbl1") and a grand total ("lbl2") from table 0.
        /// </summary>
        public void SetEntryByDateSterlingCurrencyAttribute(XtraReport report, DataSet ds, string FromDate, string ToDate, string Underwriter)
        {
            try
            {
                // This variant's detail table has its own control name. A template without it gets
                // no detail bindings.
                XRTable xrTableEntryByDateSterlingCurr = (XRTable)report.FindControl("xrTableEntryByDateSterlingCurr", true);
                GroupHeaderBand groupHeaderMonth = (GroupHeaderBand)report.FindControl("GroupHeaderMonth", true);
                
                // Month and Year group fields are appended to the optional month header.
                if (groupHeaderMonth != null)
                {

                    groupHeaderMonth.GroupFields.Add(new GroupField("Month"));
                    groupHeaderMonth.GroupFields.Add(new GroupField("Year"));
                }
               
                XRLabel lblFromdate = (XRLabel)report.FindControl("lblFromdate", true);
                if (lblFromdate != null)
                {
                    lblFromdate.Text = FromDate;
                    lblFromdate.Text = lblFromdate.Text + " to " + ToDate;
                }

                XRLabel lblUnderwriter = (XRLabel)report.FindControl("lblUnderwriter", true);
                if (lblUnderwriter != null)
                {
                    lblUnderwriter.Text = Underwriter;
                }

                XRLabel lblCurrentDate = (XRLabel)report.FindControl("lblCurrentDate", true);
                if (lblCurrentDate != null)
                {
                    lblCurrentDate.Text = "Current Date :- " + DateTime.Now.ToString("dd MMM yyyy");

                }


                if (xrTableEntryByDateSterlingCurr != null)
                {
                    if (xrTableEntryByDateSterlingCurr.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableEntryByDateSterlingCurr.Rows.FirstRow.Cells)
                        {
                            cell.DataBindings.Add("Text", ds.Tables[0], cell.Name, "{0:n2}");
                        }
                    }
                }

                // Month totals. Each cell named "lbl1" plus a column becomes a group sum of that
                // column.
                XRTable xrTableTotalByMonth = (XRTable)report.FindControl("xrTableSummaryTotalByMonth", true);
                if (xrTableTotalByMonth != null)
                {
                    if (xrTableTotalByMonth.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableTotalByMonth.Rows.FirstRow.Cells)
                        {
                            if (cell.Text != "Month Total")
                            {
                                cell.DataBindings.Add("Text", ds.Tables[0], cell.Name.Replace("lbl1", string.Empty));
                                cell.Summary.Running = SummaryRunning.Group;
                                cell.Summary.Func = SummaryFunc.Sum;
                            }
                        }
                    }
                }

                // Report-wide total row, found by the shared name "xrTableSummaryTotal".
                XRTable xrTableSummaryTotal = (XRTable)report.FindControl("xrTableSummaryTotal", true);
                if (xrTableSummaryTotal != null)
                {
                    if (xrTableSummaryTotal.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableSummaryTotal.Rows.FirstRow.Cells)
                        {
                            if (cell.Text != "Total")
                            {
                                // "lbl2" + column for the grand total, with SummaryRunning.Report.
                                cell.DataBindings.Add("Text", ds.Tables[0], cell.Name.Replace("lbl2", string.Empty));
                                cell.Summary.Running = SummaryRunning.Report;
                                cell.Summary.Func = SummaryFunc.Sum;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                throw ex;

            }


        }

        /// <summary>
        /// Prepares an accounting report from table 0. It groups by month, writes the date range
        /// into "lblEntryDate", binds the detail row, and wires month totals and a grand total. Its
        /// prefix scheme differs from the entry-by-date reports: month total cells use plain "lbl"
        /// and the grand total "lbl1".
        /// </summary>
        public void SetFSAAccountingReportAttribute(XtraReport report,DataSet ds,string FromDate, string ToDate, string Underwriter)
        {
            try
            {
                // Month header only, with no currency grouping and no change to Level.
                GroupHeaderBand groupHeaderMonth = (GroupHeaderBand)report.FindControl("GroupHeaderMonth", true);
               

                if (groupHeaderMonth != null)
                {
                    groupHeaderMonth.GroupFields.Add(new GroupField("Month"));
                    groupHeaderMonth.GroupFields.Add(new GroupField("Year"));
                }
               
                // Builds the range in one step. FromDate "A" and ToDate "B" give "A to B".
                XRLabel lblDate = (XRLabel)report.FindControl("lblEntryDate", true);
                if (lblDate != null)
                {
                    lblDate.Text = FromDate + " to " + ToDate;
                }

                XRLabel lblUnderwriter = (XRLabel)report.FindControl("lblUnderwriter", true);
                if (lblUnderwriter != null)
                {
                    lblUnderwriter.Text = Underwriter;
                }
                XRLabel lblCurrentDate = (XRLabel)report.FindControl("lblCurrentDate", true);
                if (lblCurrentDate != null)
                {
                    lblCurrentDate.Text = "Current Date :- " + DateTime.Now.ToString("dd MMM yyyy");

                }




                // Detail cells bind to same-named table 0 columns with two decimals.
                XRTable xrTableFSAAccountingReport = (XRTable)report.FindControl("xrTableFSAAccountingReport", true);
              
                if (xrTableFSAAccountingReport != null)
                {
                    if (xrTableFSAAccountingReport.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableFSAAccountingReport.Rows.FirstRow.Cells)
                        {
                            cell.DataBindings.Add("Text", ds.Tables[0], cell.Name, "{0:n2}");
                        }
                    }
                }
                // Month totals for this report. The template names these cells with "lbl".
                XRTable xrTableTotalByMonth = (XRTable)report.FindControl("xrTableSummaryTotalByMonth", true);
                if (xrTableTotalByMonth != null)
                {
                    if (xrTableTotalByMonth.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableTotalByMonth.Rows.FirstRow.Cells)
                        {
                            if (cell.Text != "Month Total")
                            {
                                // Example: "lblAmount" binds to "Amount" and sums per group. A
                                // grand-total cell "lbl1Amount" would become "1Amount" under this
                                // Replace, which is why the two rows are stripped separately.
                                cell.DataBindings.Add("Text", ds.Tables[0], cell.Name.Replace("lbl", string.Empty));
                                cell.Summary.Running = SummaryRunning.Group;
                                cell.Summary.Func = SummaryFunc.Sum;
                            }
                        }
                    }
                }
                // Grand total row. Its cells use "lbl1" in this report, unlike the "lbl2" of the
                // entry-by-date reports.
                XRTable xrTableSummaryTotal = (XRTable)report.FindControl("xrTableSummaryTotal", true);
                if (xrTableSummaryTotal != null)
                {
                    if (xrTableSummaryTotal.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableSummaryTotal.Rows.FirstRow.Cells)
                        {
                            if (cell.Text != "Total")
                            {
                                // "lbl1" + column, summed with SummaryRunning.Report.
                                cell.DataBindings.Add("Text", ds.Tables[0], cell.Name.Replace("lbl1", string.Empty));
                                cell.Summary.Running = SummaryRunning.Report;
                                cell.Summary.Func = SummaryFunc.Sum;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                throw ex;

            }


        }

        /// <summary>
        /// Prepares a line-size report from table 0. It fills the range, underwriter and date
        /// labels, binds the detail row, and adds one report-wide total row whose cells use the
        /// "lbl" prefix. No grouping is set up.
        /// </summary>
        public void SetLinesizeSterlingCurrencyAttribute(XtraReport report, DataSet ds, string FromDate, string ToDate, string Underwriter)
        {
            try
            {
                XRTable xrTableLinesizeReport = (XRTable)report.FindControl("xrTableLinesizeReport", true);

                XRLabel lblFromdate = (XRLabel)report.FindControl("lblFromdate", true);
                if (lblFromdate != null)
                {
                    lblFromdate.Text = FromDate;
                    lblFromdate.Text = lblFromdate.Text + " to " + ToDate;
                }

                XRLabel lblUnderwriter = (XRLabel)report.FindControl("lblUnderwriter", true);
                if (lblUnderwriter != null)
                {
                    lblUnderwriter.Text = Underwriter;
                }
                XRLabel lblCurrentDate = (XRLabel)report.FindControl("lblCurrentDate", true);
                if (lblCurrentDate != null)
                {
                    lblCurrentDate.Text = "Current Date :- " + DateTime.Now.ToString("dd MMM yyyy");

                }


                // Detail cells bind to same-named columns with two decimals. The table is
                // optional.
                if (xrTableLinesizeReport != null)
                {
                    if (xrTableLinesizeReport.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableLinesizeReport.Rows.FirstRow.Cells)
                        {
                            cell.DataBindings.Add("Text", ds.Tables[0], cell.Name, "{0:n2}");
                        }
                    }
                }
                // The only total row here, summed over the whole report.
                XRTable xrTableTotal = (XRTable)report.FindControl("xrTableSummaryTotal", true);
                if (xrTableTotal != null)
                {
                    if (xrTableTotal.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableTotal.Rows.FirstRow.Cells)
                        {
                            if (cell.Text != "Total")
                            {
                                // Example: "lblAmount" binds to "Amount". The exact caption
                                // "Total" stays text.
                                cell.DataBindings.Add("Text", ds.Tables[0], cell.Name.Replace("lbl", string.Empty));
                                cell.Summary.Running = SummaryRunning.Report;
                                cell.Summary.Func = SummaryFunc.Sum;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                throw ex;

            }


        }

        /// <summary>
        /// Named-event aggregation report. It writes the underwriter and event captions, then the
        /// date, and hands table binding to BindingReportTables with tables 0 and 1.
        /// </summary>
        public void SetNamedEventAggregationReportAttribute(XtraReport report,DataSet ds, string Event, string Underwriter)
        {
            try
            {
                // This template names the underwriter label "lblUnderwriterText", not
                // "lblUnderwriter" as the other aggregation reports do.
                XRLabel lblUnderwriter = (XRLabel)report.FindControl("lblUnderwriterText", true);
                if (lblUnderwriter != null)
                {
                    lblUnderwriter.Text = Underwriter;
                }

                // The event caption is read from "lblEventNameText". Event is copied as given.
                XRLabel lblNamedEvent = (XRLabel)report.FindControl("lblEventNameText", true);
                if (lblNamedEvent != null)
                {
                    lblNamedEvent.Text = Event;
                }

                XRLabel lblCurrentDate = (XRLabel)report.FindControl("lblCurrentDate", true);
                if (lblCurrentDate != null)
                {
                    lblCurrentDate.Text = "Current Date :- " + DateTime.Now.ToString("dd MMM yyyy");

                }

               

                // Shared binding: table 0 feeds the main and total tables, and table 1 feeds the
                // subreport or causes its removal when it is empty.
                BindingReportTables(report, ds);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Payment-due report in original currency from table 0. It groups by currency, fills the
        /// range, PPW and date labels, binds the detail row, and wires per-currency totals ("lbl")
        /// and an overall total ("lbl1"). Both total rows leave empty-text cells unbound as well as
        /// their captions.
        /// </summary>
        public void SetPaymentDueOriginalCurrencyAttribute(XtraReport report, DataSet ds, string Fromdate, string Todate, string PPW)
        {
            try
            {
                // The currency header in this template is named "GroupHeaderPaymentDueOrigCurr".
                // It is optional.
                GroupHeaderBand groupHeaderCurrency = (GroupHeaderBand)report.FindControl("GroupHeaderPaymentDueOrigCurr", true);

                if (groupHeaderCurrency != null)
                {
                    groupHeaderCurrency.GroupFields.Add(new GroupField("Currency"));
                }
               

                XRLabel lblFromdate = (XRLabel)report.FindControl("lblFromdate", true);
                if (lblFromdate != null)
                {
                    lblFromdate.Text = Fromdate;
                    lblFromdate.Text = lblFromdate.Text + " to " + Todate;
                }
                // PPW is copied as given into "lblPPWOnly" when that label exists.
                XRLabel lblPPWOnly = (XRLabel)report.FindControl("lblPPWOnly", true);
                if (lblPPWOnly != null)
                {
                    lblPPWOnly.Text = PPW;
                }
                  

                XRLabel lblCurrentDate = (XRLabel)report.FindControl("lblCurrentDate", true);
                if (lblCurrentDate != null)
                {
                    lblCurrentDate.Text = "Current Date :- " + DateTime.Now.ToString("dd MMM yyyy");

                }




                // Detail cells bind to same-named table 0 columns, formatted with two decimals.
                XRTable xrTablePaymentDue = (XRTable)report.FindControl("xrTablePaymentDue", true);

                if (xrTablePaymentDue != null)
                {
                    if (xrTablePaymentDue.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTablePaymentDue.Rows.FirstRow.Cells)
                        {
                            cell.DataBindings.Add("Text", ds.Tables[0], cell.Name, "{0:n2}");
                        }
                    }
                }

                // Per-currency totals, which restart at each group.
                XRTable xrTableTotalByCurrency = (XRTable)report.FindControl("xrTableSummaryTotalByCurrency", true);
                if (xrTableTotalByCurrency != null)
                {
                    if (xrTableTotalByCurrency.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableTotalByCurrency.Rows.FirstRow.Cells)
                        {
                            // Empty cells and the exact caption "Currency Total" stay static.
                            // Example: "lblAmount" binds to "Amount".
                            if (cell.Text != string.Empty && cell.Text != "Currency Total")
                            {
                                cell.DataBindings.Add("Text", ds.Tables[0], cell.Name.Replace("lbl", string.Empty));
                                cell.Summary.Running = SummaryRunning.Group;
                                cell.Summary.Func = SummaryFunc.Sum;
                            }
                        }
                    }
                }

                // Overall total row, summed across the whole report.
                XRTable xrTableTotal = (XRTable)report.FindControl("xrTableSummaryTotal", true);
                if (xrTableTotal != null)
                {
                    if (xrTableTotal.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableTotal.Rows.FirstRow.Cells)
                        {
                            if (cell.Text != string.Empty && cell.Text != "Total")
                            {
                                // The overall total uses the "lbl1" prefix, keeping it distinct
                                // from the "lbl" currency total cells. It sums with
                                // SummaryRunning.Report.
                                cell.DataBindings.Add("Text", ds.Tables[0], cell.Name.Replace("lbl1", string.Empty));
                                cell.Summary.Running = SummaryRunning.Report;
                                cell.Summary.Func = SummaryFunc.Sum;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                throw ex;

            }


        }

        /// <summary>
        /// Sterling payment-due report. It has no grouping and one report-wide total row whose
        /// cells use "lbl". The labels, detail binding and date format match the original-currency
        /// version.
        /// </summary>
        public void SetPaymentDueSterlingCurrencyAttribute(XtraReport report,DataSet ds, string Fromdate, string Todate, string PPW)
        {
            try
            {

                XRLabel lblFromdate = (XRLabel)report.FindControl("lblFromdate", true);
                if (lblFromdate != null)
                {
                    lblFromdate.Text = Fromdate;
                    lblFromdate.Text = lblFromdate.Text + " to " + Todate;
                }
                XRLabel lblPPWOnly = (XRLabel)report.FindControl("lblPPWOnly", true);
                if (lblPPWOnly != null)
                {
                    lblPPWOnly.Text = PPW;
                }


                XRLabel lblCurrentDate = (XRLabel)report.FindControl("lblCurrentDate", true);
                if (lblCurrentDate != null)
                {
                    lblCurrentDate.Text = "Current Date :- " + DateTime.Now.ToString("dd MMM yyyy");

                }




                XRTable xrTablePaymentDue = (XRTable)report.FindControl("xrTablePaymentDue", true);

                if (xrTablePaymentDue != null)
                {
                    if (xrTablePaymentDue.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTablePaymentDue.Rows.FirstRow.Cells)
                        {
                            cell.DataBindings.Add("Text", ds.Tables[0], cell.Name, "{0:n2}");
                        }
                    }
                }
               

                // The only total row. Cells with empty text or the caption "Total" are skipped.
                XRTable xrTableTotal = (XRTable)report.FindControl("xrTableSummaryTotal", true);
                if (xrTableTotal != null)
                {
                    if (xrTableTotal.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableTotal.Rows.FirstRow.Cells)
                        {
                            // Example: "lblAmount" binds to column "Amount" of table 0 and shows
                            // its sum over every row.
                            if (cell.Text != string.Empty && cell.Text != "Total")
                            {
                                cell.DataBindings.Add("Text", ds.Tables[0], cell.Name.Replace("lbl", string.Empty));
                                cell.Summary.Running = SummaryRunning.Report;
                                cell.Summary.Func = SummaryFunc.Sum;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                throw ex;

            }


        }
        /// <summary>
        /// Renewal report. It writes the renewal caption and two date ranges, then binds only the
        /// detail row of table 0. There is no grouping and no totals, so nothing is summed.
        /// </summary>
        public void SetRenewalAttribute(XtraReport report, DataSet ds, string Renewal, string InceptionFromDate, string InceptionToDate, string EndFromDate, string EndToDate)
        {
            try
            {
                XRLabel lblRenewal = (XRLabel)report.FindControl("lblRenewal", true);
                if (lblRenewal != null)
                {
                    lblRenewal.Text = Renewal;
                }
                XRLabel lblInceptionDate = (XRLabel)report.FindControl("lblInceptionDate", true);
                if (lblInceptionDate != null)
                {
                    // Example: "A" and "B" give "A to B". Null inputs simply add nothing to the
                    // text.
                    lblInceptionDate.Text = InceptionFromDate + " to " + InceptionToDate;
                }
                XRLabel lblEndDate = (XRLabel)report.FindControl("lblEndDate", true);
                if (lblEndDate != null)
                {
                    // The end-date range is built the same way from EndFromDate and EndToDate.
                    lblEndDate.Text = EndFromDate + " to " + EndToDate;
                }

                XRLabel lblCurrentDate = (XRLabel)report.FindControl("lblCurrentDate", true);
                if (lblCurrentDate != null)
                {
                    lblCurrentDate.Text = "Current Date :- " + DateTime.Now.ToString("dd MMM yyyy");

                }




                // The detail table is optional. Its first-row cells bind to same-named columns.
                XRTable xrTableRenewal = (XRTable)report.FindControl("xrTableRenewal", true);

                if (xrTableRenewal != null)
                {
                    if (xrTableRenewal.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableRenewal.Rows.FirstRow.Cells)
                        {
                            // Two-decimal formatting applies to every cell, so text columns bound
                            // here print their value unchanged.
                            cell.DataBindings.Add("Text", ds.Tables[0], cell.Name, "{0:n2}");
                        }
                    }
                }

                

            }
            catch (Exception ex)
            {

                throw ex;

            }


        }


        /// <summary>
        /// Retained-commission report in original currency. It uses the same grouping and prefix
        /// scheme as the original-currency entry-by-date reports. Month is at Level 1 and currency
        /// at Level 0. Currency totals use "lbl", month totals "lbl1" and the grand total "lbl2",
        /// all from table 0. The date range goes into "lblEntryDate".
        /// </summary>
        public void SetRetainedCommissionOriginalCurrencyAttribute(XtraReport report, DataSet ds, string FromDate, string ToDate, string Underwriter)
        {
            try
            {
               
                // Both headers are optional. Each one present receives its Level and its group
                // fields.
                GroupHeaderBand groupHeaderMonth = (GroupHeaderBand)report.FindControl("GroupHeaderMonth", true);
                GroupHeaderBand groupHeaderCurrency = (GroupHeaderBand)report.FindControl("GroupHeaderCurrency", true);

                if (groupHeaderMonth != null)
                {
                    groupHeaderMonth.Level = 1;
                    groupHeaderMonth.GroupFields.Add(new GroupField("Month"));
                    groupHeaderMonth.GroupFields.Add(new GroupField("Year"));
                }

                if (groupHeaderCurrency != null)
                {
                    groupHeaderCurrency.Level = 0;
                    groupHeaderCurrency.GroupFields.Add(new GroupField("Currency"));
                }

                // Range written in one step as "from to to".
                XRLabel lblEntryDate = (XRLabel)report.FindControl("lblEntryDate", true);
                if (lblEntryDate != null)
                {
                    lblEntryDate.Text = FromDate + " to " + ToDate;
                }

                XRLabel lblUnderwriter = (XRLabel)report.FindControl("lblUnderwriter", true);
                if (lblUnderwriter != null)
                {
                    lblUnderwriter.Text = Underwriter;
                }

                XRLabel lblCurrentDate = (XRLabel)report.FindControl("lblCurrentDate", true);
                if (lblCurrentDate != null)
                {
                    lblCurrentDate.Text = "Current Date :- " + DateTime.Now.ToString("dd MMM yyyy");

                }




                // The detail table is shared by name with the sterling variant:
                // "xrTableRetainedCommission".
                XRTable xrTableRetainedCommOrigCurr = (XRTable)report.FindControl("xrTableRetainedCommission", true);

                if (xrTableRetainedCommOrigCurr != null)
                {
                    if (xrTableRetainedCommOrigCurr.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableRetainedCommOrigCurr.Rows.FirstRow.Cells)
                        {
                            cell.DataBindings.Add("Text", ds.Tables[0], cell.Name, "{0:n2}");
                        }
                    }
                }

                

                // Currency totals: the exact "Currency Total" caption stays text, and other cells
                // drop "lbl" and sum per group.
                XRTable xrTableTotalByCurrency = (XRTable)report.FindControl("xrTableSummaryTotalByCurrency", true);
                if (xrTableTotalByCurrency != null)
                {
                    if (xrTableTotalByCurrency.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableTotalByCurrency.Rows.FirstRow.Cells)
                        {
                            if (cell.Text != "Currency Total")
                            {
                                cell.DataBindings.Add("Text", ds.Tables[0], cell.Name.Replace("lbl", string.Empty));
                                cell.Summary.Running = SummaryRunning.Group;
                                cell.Summary.Func = SummaryFunc.Sum;
                            }
                        }
                    }
                }


                // Month totals: cells drop "lbl1" and sum per group.
                XRTable xrTableTotalByMonth = (XRTable)report.FindControl("xrTableSummaryTotalByMonth", true);
                if (xrTableTotalByMonth != null)
                {
                    if (xrTableTotalByMonth.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableTotalByMonth.Rows.FirstRow.Cells)
                        {
                            if (cell.Text != "Month Total")
                            {
                                cell.DataBindings.Add("Text", ds.Tables[0], cell.Name.Replace("lbl1", string.Empty));
                                cell.Summary.Running = SummaryRunning.Group;
                                cell.Summary.Func = SummaryFunc.Sum;
                            }
                        }
                    }
                }

                // Grand total: cells drop "lbl2" and sum over the whole report.
                XRTable xrTableSummaryTotal = (XRTable)report.FindControl("xrTableSummaryTotal", true);
                if (xrTableSummaryTotal != null)
                {
                    if (xrTableSummaryTotal.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableSummaryTotal.Rows.FirstRow.Cells)
                        {
                            if (cell.Text != "Total")
                            {
                                cell.DataBindings.Add("Text", ds.Tables[0], cell.Name.Replace("lbl2", string.Empty));
                                cell.Summary.Running = SummaryRunning.Report;
                                cell.Summary.Func = SummaryFunc.Sum;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                throw ex;

            }


        }

        /// <summary>
        /// Sterling retained-commission report. It groups by month only, with Level left unchanged,
        /// and binds the detail row. Then it wires month totals ("lbl1") and a grand total ("lbl2")
        /// from table 0.
        /// </summary>
        public void SetRetainedCommissionSterlingCurrencyAttribute(XtraReport report, DataSet ds, string FromDate, string ToDate, string Underwriter)
        {
            try
            {

                // The month header is optional. Month and Year are appended as group fields.
                GroupHeaderBand groupHeaderMonth = (GroupHeaderBand)report.FindControl("GroupHeaderMonth", true);

                if (groupHeaderMonth != null)
                {

                    groupHeaderMonth.GroupFields.Add(new GroupField("Month"));
                    groupHeaderMonth.GroupFields.Add(new GroupField("Year"));
                }

                XRLabel lblEntryDate = (XRLabel)report.FindControl("lblEntryDate", true);
                if (lblEntryDate != null)
                {
                    lblEntryDate.Text = FromDate + " to " + ToDate;
                }

                XRLabel lblUnderwriter = (XRLabel)report.FindControl("lblUnderwriter", true);
                if (lblUnderwriter != null)
                {
                    lblUnderwriter.Text = Underwriter;
                }

                XRLabel lblCurrentDate = (XRLabel)report.FindControl("lblCurrentDate", true);
                if (lblCurrentDate != null)
                {
                    lblCurrentDate.Text = "Current Date :- " + DateTime.Now.ToString("dd MMM yyyy");

                }




                // Same control name as the original-currency variant. The cells bind to same-named
                // columns with two decimals.
                XRTable xrTableRetainedCommSterlingCurr = (XRTable)report.FindControl("xrTableRetainedCommission", true);

                if (xrTableRetainedCommSterlingCurr != null)
                {
                    if (xrTableRetainedCommSterlingCurr.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableRetainedCommSterlingCurr.Rows.FirstRow.Cells)
                        {
                            cell.DataBindings.Add("Text", ds.Tables[0], cell.Name, "{0:n2}");
                        }
                    }
                }

                // Month totals restart per group. Example: "lbl1Amount" binds to "Amount".
                XRTable xrTableTotalByMonth = (XRTable)report.FindControl("xrTableSummaryTotalByMonth", true);
                if (xrTableTotalByMonth != null)
                {
                    if (xrTableTotalByMonth.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableTotalByMonth.Rows.FirstRow.Cells)
                        {
                            if (cell.Text != "Month Total")
                            {
                                cell.DataBindings.Add("Text", ds.Tables[0], cell.Name.Replace("lbl1", string.Empty));
                                cell.Summary.Running = SummaryRunning.Group;
                                cell.Summary.Func = SummaryFunc.Sum;
                            }
                        }
                    }
                }

                XRTable xrTableSummaryTotal = (XRTable)report.FindControl("xrTableSummaryTotal", true);
                if (xrTableSummaryTotal != null)
                {
                    if (xrTableSummaryTotal.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableSummaryTotal.Rows.FirstRow.Cells)
                        {
                            if (cell.Text != "Total")
                            {
                                cell.DataBindings.Add("Text", ds.Tables[0], cell.Name.Replace("lbl2", string.Empty));
                                cell.Summary.Running = SummaryRunning.Report;
                                cell.Summary.Func = SummaryFunc.Sum;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                throw ex;

            }


        }

        /// <summary>
        /// Net triangulation report in original currency. It sets the range, underwriter and date
        /// labels, binds the detail row, and adds one report-wide total row with "lbl" cells. There
        /// is no grouping.
        /// </summary>
        public void SetTriangulationNetOriginalCurrencyAttribute(XtraReport report,DataSet ds,string FromDate, string ToDate, string Underwriter)
        {
            try
            {

                XRLabel lblEntryDate = (XRLabel)report.FindControl("lblEntryDate", true);
                if (lblEntryDate != null)
                {
                    lblEntryDate.Text = FromDate + " to " + ToDate;
                }

                XRLabel lblUnderwriter = (XRLabel)report.FindControl("lblUnderwriter", true);
                if (lblUnderwriter != null)
                {
                    lblUnderwriter.Text = Underwriter;
                }

                XRLabel lblCurrentDate = (XRLabel)report.FindControl("lblCurrentDate", true);
                if (lblCurrentDate != null)
                {
                    lblCurrentDate.Text = "Current Date :- " + DateTime.Now.ToString("dd MMM yyyy");

                }




                // Detail cells bind to same-named table 0 columns with two decimals.
                XRTable xrTableTriangulationReport = (XRTable)report.FindControl("xrTableTriangulationReport", true);

                if (xrTableTriangulationReport != null)
                {
                    if (xrTableTriangulationReport.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableTriangulationReport.Rows.FirstRow.Cells)
                        {
                            cell.DataBindings.Add("Text", ds.Tables[0], cell.Name, "{0:n2}");
                        }
                    }
                }

               
                // The only total row. The exact caption "Total" stays text, and other cells sum
                // over the whole report.
                XRTable xrTableTotal = (XRTable)report.FindControl("xrTableSummaryTotal", true);
                if (xrTableTotal != null)
                {
                    if (xrTableTotal.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableTotal.Rows.FirstRow.Cells)
                        {
                            if (cell.Text != "Total")
                            {
                                cell.DataBindings.Add("Text", ds.Tables[0], cell.Name.Replace("lbl", string.Empty));
                                cell.Summary.Running = SummaryRunning.Report;
                                cell.Summary.Func = SummaryFunc.Sum;
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {

                throw ex;

            }


        }

        /// <summary>
        /// Net sterling triangulation report. It has the same steps as the net original-currency
        /// version, except that a detail cell whose text is exactly "Total" is left unbound.
        /// </summary>
        public void SetTriangulationNetSterlingCurrencyAttribute(XtraReport report, DataSet ds, string FromDate, string ToDate, string Underwriter)
        {
            try
            {

                XRLabel lblEntryDate = (XRLabel)report.FindControl("lblEntryDate", true);
                if (lblEntryDate != null)
                {
                    lblEntryDate.Text = FromDate + " to " + ToDate;
                }

                XRLabel lblUnderwriter = (XRLabel)report.FindControl("lblUnderwriter", true);
                if (lblUnderwriter != null)
                {
                    lblUnderwriter.Text = Underwriter;
                }

                XRLabel lblCurrentDate = (XRLabel)report.FindControl("lblCurrentDate", true);
                if (lblCurrentDate != null)
                {
                    lblCurrentDate.Text = "Current Date :- " + DateTime.Now.ToString("dd MMM yyyy");

                }




                XRTable xrTableTriangulationReport = (XRTable)report.FindControl("xrTableTriangulationReport", true);

                if (xrTableTriangulationReport != null)
                {
                    if (xrTableTriangulationReport.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableTriangulationReport.Rows.FirstRow.Cells)
                        {
                            // In this variant a detail cell with the caption "Total" keeps its
                            // text instead of being bound to a column named after the cell.
                            if (cell.Text != "Total")
                            {
                                cell.DataBindings.Add("Text", ds.Tables[0], cell.Name, "{0:n2}");
                            }
                        }
                    }
                }


                // Report-wide total with "lbl" cells. Example: "lblAmount" sums column "Amount".
                XRTable xrTableTotal = (XRTable)report.FindControl("xrTableSummaryTotal", true);
                if (xrTableTotal != null)
                {
                    if (xrTableTotal.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableTotal.Rows.FirstRow.Cells)
                        {
                            if (cell.Text != "Total")
                            {
                                cell.DataBindings.Add("Text", ds.Tables[0], cell.Name.Replace("lbl", string.Empty));
                                cell.Summary.Running = SummaryRunning.Report;
                                cell.Summary.Func = SummaryFunc.Sum;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                throw ex;

            }


        }

        /// <summary>
        /// Triangulation report in original currency. It fills the range, underwriter and date
        /// labels, binds every detail cell, and wires one report-wide total row with "lbl" cells.
        /// </summary>
        public void SetTriangulationOriginalCurrencyAttribute(XtraReport report, DataSet ds, string FromDate, string ToDate, string Underwriter)
        {
            try
            {

                XRLabel lblEntryDate = (XRLabel)report.FindControl("lblEntryDate", true);
                if (lblEntryDate != null)
                {
                    lblEntryDate.Text = FromDate + " to " + ToDate;
                }

                XRLabel lblUnderwriter = (XRLabel)report.FindControl("lblUnderwriter", true);
                if (lblUnderwriter != null)
                {
                    lblUnderwriter.Text = Underwriter;
                }

                XRLabel lblCurrentDate = (XRLabel)report.FindControl("lblCurrentDate", true);
                if (lblCurrentDate != null)
                {
                    lblCurrentDate.Text = "Current Date :- " + DateTime.Now.ToString("dd MMM yyyy");

                }




                // Every first-row cell is bound, with no caption check in the detail row.
                XRTable xrTableTriangulationReport = (XRTable)report.FindControl("xrTableTriangulationReport", true);

                if (xrTableTriangulationReport != null)
                {
                    if (xrTableTriangulationReport.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableTriangulationReport.Rows.FirstRow.Cells)
                        {
                            cell.DataBindings.Add("Text", ds.Tables[0], cell.Name, "{0:n2}");
                        }
                    }
                }


                // Total row: "Total" stays text, and cells like "lblAmount" sum "Amount" across
                // the report.
                XRTable xrTableTotal = (XRTable)report.FindControl("xrTableSummaryTotal", true);
                if (xrTableTotal != null)
                {
                    if (xrTableTotal.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableTotal.Rows.FirstRow.Cells)
                        {
                            if (cell.Text != "Total")
                            {
                                cell.DataBindings.Add("Text", ds.Tables[0], cell.Name.Replace("lbl", string.Empty));
                                cell.Summary.Running = SummaryRunning.Report;
                                cell.Summary.Func = SummaryFunc.Sum;
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {

                throw ex;

            }


        }

        /// <summary>
        /// Sterling triangulation report, with the same steps and control names as
        /// SetTriangulationOriginalCurrencyAttribute, all from table 0.
        /// </summary>
        public void SetTriangulationSterlingCurrencyAttribute(XtraReport report, DataSet ds, string FromDate, string ToDate, string Underwriter)
        {
            try
            {

                XRLabel lblEntryDate = (XRLabel)report.FindControl("lblEntryDate", true);
                if (lblEntryDate != null)
                {
                    lblEntryDate.Text = FromDate + " to " + ToDate;
                }

                XRLabel lblUnderwriter = (XRLabel)report.FindControl("lblUnderwriter", true);
                if (lblUnderwriter != null)
                {
                    lblUnderwriter.Text = Underwriter;
                }

                XRLabel lblCurrentDate = (XRLabel)report.FindControl("lblCurrentDate", true);
                if (lblCurrentDate != null)
                {
                    lblCurrentDate.Text = "Current Date :- " + DateTime.Now.ToString("dd MMM yyyy");

                }




                // Detail cells bind to same-named columns with two decimals. The table is
                // optional.
                XRTable xrTableTriangulationReport = (XRTable)report.FindControl("xrTableTriangulationReport", true);

                if (xrTableTriangulationReport != null)
                {
                    if (xrTableTriangulationReport.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableTriangulationReport.Rows.FirstRow.Cells)
                        {
                            cell.DataBindings.Add("Text", ds.Tables[0], cell.Name, "{0:n2}");
                        }
                    }
                }


                // The single total row sums over the whole report. Its cell names drop "lbl" to
                // find their columns.
                XRTable xrTableTotal = (XRTable)report.FindControl("xrTableSummaryTotal", true);
                if (xrTableTotal != null)
                {
                    if (xrTableTotal.Rows.FirstRow.Cells.Count > 0)
                    {
                        foreach (XRTableCell cell in xrTableTotal.Rows.FirstRow.Cells)
                        {
                            if (cell.Text != "Total")
                            {
                                cell.DataBindings.Add("Text", ds.Tables[0], cell.Name.Replace("lbl", string.Empty));
                                cell.Summary.Running = SummaryRunning.Report;
                                cell.Summary.Func = SummaryFunc.Sum;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                throw ex;

            }


        }
    }
}
