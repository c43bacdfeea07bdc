// Plain stand-in for DevExpress XtraReports (not served by NuGet) with only what SetReportAttribute
// uses: a report template of bands and named controls, their data bindings, summaries and group
// fields. It renders nothing.
using System;
using System.Collections.Generic;

namespace DevExpress.XtraReports.UI
{
    public class XtraReport
    {
        public BandCollection Bands { get; } = new BandCollection();

        public object DataSource { get; set; }

        // The control or band with that name, at any depth, or null. With ignoreCase true the
        // names are compared without regard to case.
        public XRControl FindControl(string name, bool ignoreCase)
        {
            foreach (Band band in Bands)
            {
                XRControl found = string.Equals(band.Name, name, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) ? band : band.FindControl(name, ignoreCase);
                if (found != null)
                    return found;
            }
            return null;
        }
    }

    public class XRControl
    {
        public string Name { get; set; }

        public string Text { get; set; } = string.Empty;

        public XRControlCollection Controls { get; } = new XRControlCollection();

        public XRBindingCollection DataBindings { get; } = new XRBindingCollection();

        internal XRControl FindControl(string name, bool ignoreCase)
        {
            foreach (XRControl control in Controls)
            {
                if (string.Equals(control.Name, name, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))
                    return control;
                XRControl found = control.FindControl(name, ignoreCase);
                if (found != null)
                    return found;
            }
            return null;
        }
    }

    public class XRControlCollection : List<XRControl>
    {
    }

    public class Band : XRControl
    {
    }

    public class BandCollection : List<Band>
    {
        public Band this[string name] => Find(band => band.Name == name);
    }

    public class GroupHeaderBand : Band
    {
        public List<GroupField> GroupFields { get; } = new List<GroupField>();

        public int Level { get; set; }
    }

    public class GroupField
    {
        public GroupField(string fieldName)
        {
            FieldName = fieldName;
        }

        public string FieldName { get; }
    }

    public class XRLabel : XRControl
    {
        public XRSummary Summary { get; } = new XRSummary();
    }

    public class XRSummary
    {
        public SummaryRunning Running { get; set; }

        public SummaryFunc Func { get; set; } = SummaryFunc.Sum;
    }

    public enum SummaryRunning
    {
        None,
        Group,
        Report
    }

    public enum SummaryFunc
    {
        /// <summary>
        /// Sum is the only function in this stub, whereas DevExpress's SummaryFunc also has others
        /// such as Avg, Count, Min and Max.
        /// </summary>
        Sum
    }

    public class XRTable : XRControl
    {
        public XRTableRowCollection Rows { get; } = new XRTableRowCollection();
    }

    public class XRTableRowCollection : List<XRTableRow>
    {
        public XRTableRow FirstRow => Count > 0 ? this[0] : null;
    }

    public class XRTableRow
    {
        public List<XRTableCell> Cells { get; } = new List<XRTableCell>();
    }

    public class XRTableCell : XRLabel
    {
    }

    public class XRSubreport : XRControl
    {
        public XtraReport ReportSource { get; set; }
    }

    public class XRBinding
    {
        public string PropertyName { get; set; }

        public object DataSource { get; set; }

        public string DataMember { get; set; }

        public string FormatString { get; set; }
    }

    // One binding per property: adding a property that is already bound replaces its binding.
    public class XRBindingCollection : List<XRBinding>
    {
        public void Add(string propertyName, object dataSource, string dataMember)
        {
            Add(propertyName, dataSource, dataMember, null);
        }

        public void Add(string propertyName, object dataSource, string dataMember, string formatString)
        {
            RemoveAll(binding => binding.PropertyName == propertyName);
            Add(new XRBinding { PropertyName = propertyName, DataSource = dataSource, DataMember = dataMember, FormatString = formatString });
        }
    }
}
