using System.Collections.Generic;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.Base
{
    /// <summary>
    /// How a report column is printed: as text, or as a number rounded by the report's quantity,
    /// rate, total or percentage setting.
    /// </summary>
    public enum ReportColumnFormat
    {
        Text,
        Quantity,
        Rate,
        Total,
        Percentage,
        Date
    }

    /// <summary>
    /// One column of a plain report table: its heading and the data field (a property name of the
    /// bound row) it shows.
    /// </summary>
    public sealed class ReportColumn
    {
        public ReportColumn(string caption, string field, ReportColumnFormat format = ReportColumnFormat.Text)
        {
            Caption = caption;
            Field = field;
            Format = format;
        }

        public string Caption { get; }

        public string Field { get; }

        public ReportColumnFormat Format { get; }
    }

    /// <summary>
    /// The BeforePrint handlers a report uses to round its number cells (the ReportsBase
    /// FormatCell methods of the report being laid out).
    /// </summary>
    public sealed class ReportCellFormatters
    {
        private readonly Dictionary<ReportColumnFormat, BeforePrintEventHandler> _handlers;

        public ReportCellFormatters(BeforePrintEventHandler quantity, BeforePrintEventHandler rate,
            BeforePrintEventHandler total, BeforePrintEventHandler percentage)
        {
            _handlers = new Dictionary<ReportColumnFormat, BeforePrintEventHandler>
            {
                { ReportColumnFormat.Quantity, quantity },
                { ReportColumnFormat.Rate, rate },
                { ReportColumnFormat.Total, total },
                { ReportColumnFormat.Percentage, percentage }
            };
        }

        public BeforePrintEventHandler For(ReportColumnFormat format) =>
            _handlers.TryGetValue(format, out var handler) ? handler : null;
    }

    /// <summary>
    /// Builds the plain layouts of the reports that have no designer layout: a heading row and one
    /// table row per element of a list of the report model, or one label and value row per field.
    /// Styles are the ReportsBase ones (ColumnHeaders, RowData, RowData_OddRow).
    /// </summary>
    public static class PlainReportLayout
    {
        private const float Dpi = 254F;
        private const float RowHeight = 45F;

        /// <summary>
        /// Adds a detail report band over <paramref name="dataMember"/> of the parent's data source
        /// (null for the data source itself), <paramref name="width"/> wide.
        /// </summary>
        public static DetailReportBand AddTableBand(XtraReportBase parent, string dataMember, float width,
            ReportCellFormatters formatters, params ReportColumn[] columns)
        {
            var band = new DetailReportBand
            {
                Dpi = Dpi,
                Name = (dataMember ?? "Rows") + "DetailReport",
                DataMember = dataMember,
                Level = parent.Bands.Count
            };

            var header = new ReportHeaderBand { Dpi = Dpi, HeightF = RowHeight, Name = band.Name + "Header" };
            header.Controls.Add(CreateHeadingTable(width, columns));

            var detail = new DetailBand { Dpi = Dpi, HeightF = RowHeight, Name = band.Name + "Detail" };
            detail.Controls.Add(CreateDataTable(width, formatters, columns));

            band.Bands.AddRange(new Band[] { header, detail });
            parent.Bands.Add(band);
            return band;
        }

        /// <summary>
        /// Adds to <paramref name="band"/> a two-column table with one row per field of its data row:
        /// the caption, then the value.
        /// </summary>
        public static XRTable AddFieldRows(Band band, float width, ReportCellFormatters formatters,
            params ReportColumn[] fields)
        {
            var table = new XRTable { Dpi = Dpi, Name = band.Name + "Fields", WidthF = width };
            foreach (var field in fields)
            {
                var caption = new XRTableCell { Dpi = Dpi, Text = field.Caption, StyleName = "ColumnHeaders", Weight = 1D };
                var value = CreateDataCell(field, formatters);
                value.Weight = 2D;
                var row = new XRTableRow { Dpi = Dpi, Weight = 1D };
                row.Cells.AddRange(new[] { caption, value });
                table.Rows.Add(row);
            }
            table.HeightF = RowHeight * fields.Length;
            band.HeightF += table.HeightF;
            band.Controls.Add(table);
            return table;
        }

        private static XRTable CreateHeadingTable(float width, IEnumerable<ReportColumn> columns)
        {
            var row = new XRTableRow { Dpi = Dpi, Weight = 1D };
            foreach (var column in columns)
            {
                row.Cells.Add(new XRTableCell
                {
                    Dpi = Dpi,
                    Name = "Heading" + column.Field,
                    Text = column.Caption,
                    Weight = 1D,
                    TextAlignment = AlignmentOf(column.Format)
                });
            }

            var table = new XRTable { Dpi = Dpi, StyleName = "ColumnHeaders", SizeF = new System.Drawing.SizeF(width, RowHeight) };
            table.Rows.Add(row);
            return table;
        }

        private static XRTable CreateDataTable(float width, ReportCellFormatters formatters, IEnumerable<ReportColumn> columns)
        {
            var row = new XRTableRow { Dpi = Dpi, Weight = 1D };
            foreach (var column in columns)
            {
                row.Cells.Add(CreateDataCell(column, formatters));
            }

            var table = new XRTable
            {
                Dpi = Dpi,
                StyleName = "RowData",
                OddStyleName = "RowData_OddRow",
                EvenStyleName = "RowData",
                SizeF = new System.Drawing.SizeF(width, RowHeight)
            };
            table.Rows.Add(row);
            return table;
        }

        private static XRTableCell CreateDataCell(ReportColumn column, ReportCellFormatters formatters)
        {
            var cell = new XRTableCell
            {
                Dpi = Dpi,
                Name = "Cell" + column.Field,
                Weight = 1D,
                CanGrow = true,
                Multiline = true,
                TextAlignment = AlignmentOf(column.Format)
            };
            cell.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[" + column.Field + "]"));

            if (column.Format == ReportColumnFormat.Date)
            {
                cell.TextFormatString = "{0:d}";
            }

            BeforePrintEventHandler formatter = formatters?.For(column.Format);
            if (formatter != null)
            {
                cell.BeforePrint += formatter;
            }
            return cell;
        }

        private static TextAlignment AlignmentOf(ReportColumnFormat format) =>
            format == ReportColumnFormat.Text || format == ReportColumnFormat.Date
                ? TextAlignment.MiddleLeft
                : TextAlignment.MiddleRight;
    }
}
