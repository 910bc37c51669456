// DirectCostCodeAllocationsReport.cs (for DirectCostScheduleCodeAllocationsReportOptions)
using System;
using DevExpress.Drawing;
using DevExpress.XtraReports.UI;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CodeAllocations;
using Calretec.ExpertEstimation.Modules.Reports.Models;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CodeAllocations;
using System.Drawing;
using DevExpress.XtraPrinting;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.CodeAllocations
{
    /// <summary>
    /// Manages formatting and layout of XtraReport
    /// Run Time Version - Extends <see cref="DevExpress.XtraReports.UI.XtraReport" />
    /// </summary>
    public sealed class DirectCostCodeAllocationsReport : CostScheduleCodeAllocationsReportBase<DirectCostScheduleCodeAllocationsReportOptions>
    {
        public DirectCostCodeAllocationsReport(CostScheduleCodeAllocationsReportModel model,
            DirectCostScheduleCodeAllocationsReportOptions options, ReportInfoModel reportInfoModel) : base(model, options, reportInfoModel)
        {
        }

        /// <summary>
        /// Create the CostEstimateHeader row
        /// </summary>
        protected override XRTableRow CreateCostEstimateHeaderRow()
        {
            // Dpi 254 makes the row's measurements count in tenths of a millimetre, matching the
            // other rows built in this class. Weight 1 gives this row the same relative height as
            // its sibling rows within the table.
            var xrTableRow = new XRTableRow
            {
                Dpi = 254F,
                Name = "CostEstimateHeader",
                Weight = 1D
            };
            // The style-priority flag for background colour is cleared, and then the pale green
            // fill is assigned directly to the row. The footer row repeats the same pair of steps
            // in the same order.
            xrTableRow.StylePriority.UseBackColor = false;
            xrTableRow.BackColor = Color.FromArgb(221, 237, 221);

            // The header's first cell holds a single character drawn in the Wingdings font with
            // GDI character set 2 (the symbol set), so it prints as a symbol glyph rather than the
            // letter. Its 0.17 weight matches the "Item #" column so the glyph sits above that
            // column.
            var expandColumn = CreateColumnHeader("É", TextAlignment.MiddleLeft, 0.17);
            expandColumn.Font = new Font("Wingdings", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 2);

            // There are 13 cells whose weights match the CostScheduleHeader columns one for one,
            // so the banded rows line up vertically. The weights total 3.41, so the 0.6
            // description slot takes about 0.6 / 3.41 ≈ 17.6% of the row width. Here only the
            // third cell carries text, spanning the Description column; the rest are placeholders.
            xrTableRow.Cells.AddRange(new[]
            {
                expandColumn,
                CreatePlaceholderCell(0.17),
                CreateColumnHeader("Cost Estimate Allocations", TextAlignment.MiddleLeft, 0.6),
                CreatePlaceholderCell(0.25),
                CreatePlaceholderCell(0.175),
                CreatePlaceholderCell(0.175),
                CreatePlaceholderCell(0.27),
                CreatePlaceholderCell(0.27),
                CreatePlaceholderCell(0.27),
                CreatePlaceholderCell(0.27),
                CreatePlaceholderCell(0.35),
                CreatePlaceholderCell(0.22),
                CreatePlaceholderCell(0.22)
            });
            return xrTableRow;
        }

        /// <summary>
        /// Create the CostEstimateFooter Row
        /// </summary>
        protected override XRTableRow CreateCostEstimateFooterRow()
        {
            var xrTableRow = new XRTableRow
            {
                Dpi = 254F,
                Name = "CostEstimateFooter",
                Weight = 1D
            };
            xrTableRow.StylePriority.UseBackColor = false;
            xrTableRow.BackColor = Color.FromArgb(221, 237, 221);

            // The footer reuses the Wingdings and symbol charset setup of the header but with a
            // different character, so the closing row shows a different glyph in the first column.
            // Every other cell in this row is a placeholder.
            var expandColumn = CreateColumnHeader("Ç", TextAlignment.MiddleLeft, 0.17);
            expandColumn.Font = new Font("Wingdings", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 2);

            // Keep these 13 weights identical to the header's list; a change in one column width
            // must be made in every row builder here, or the columns drift apart.
            xrTableRow.Cells.AddRange(new[]
            {
                expandColumn,
                CreatePlaceholderCell(0.17),
                CreatePlaceholderCell(0.6),
                CreatePlaceholderCell(0.25),
                CreatePlaceholderCell(0.175),
                CreatePlaceholderCell(0.175),
                CreatePlaceholderCell(0.27),
                CreatePlaceholderCell(0.27),
                CreatePlaceholderCell(0.27),
                CreatePlaceholderCell(0.27),
                CreatePlaceholderCell(0.35),
                CreatePlaceholderCell(0.22),
                CreatePlaceholderCell(0.22)
            });
            return xrTableRow;
        }

        /// <summary>
        /// Create the CostScheduleHeader row
        /// </summary>
        protected override XRTableRow CreateCostScheduleHeaderRow()
        {
            var xrTableRow = new XRTableRow
            {
                Dpi = 254F,
                Name = "CostScheduleHeader",
                Weight = 1D
            };
            // This header row provides the labels for the 13 columns. Alignment follows the data
            // cells: the numeric columns (Quantity, rates, totals, percentages) are right-aligned
            // and the text columns left-aligned.
            xrTableRow.Cells.AddRange(new[]
            {
                CreateColumnHeader("Item #", TextAlignment.MiddleLeft, 0.17),
                CreateColumnHeader("Line #", TextAlignment.MiddleLeft, 0.17),
                CreateColumnHeader("Description", TextAlignment.MiddleLeft, 0.6),
                CreateColumnHeader("Formula", TextAlignment.MiddleLeft, 0.25),
                CreateColumnHeader("Quantity", TextAlignment.MiddleRight, 0.175),
                CreateColumnHeader("Unit", TextAlignment.MiddleLeft, 0.175),
                CreateColumnHeader("Resource", TextAlignment.MiddleLeft, 0.27),
                CreateColumnHeader("Est. Rate", TextAlignment.MiddleRight, 0.27),
                CreateColumnHeader("Est. Total", TextAlignment.MiddleRight, 0.27),
                CreateColumnHeader("Sell Total", TextAlignment.MiddleRight, 0.27),
                CreateColumnHeader("Code", TextAlignment.MiddleLeft, 0.35),
                CreateColumnHeader("Cost (%)", TextAlignment.MiddleRight, 0.22),
                CreateColumnHeader("Income (%)", TextAlignment.MiddleRight, 0.22)
            });
            return xrTableRow;
        }

        /// <summary>
        /// Create the CostScheduleRow row
        /// </summary>
        protected override XRTableRow CreateCostScheduleRow()
        {
            var xrTableRow = new XRTableRow
            {
                Dpi = 254F,
                Name = "RowDataRow",
                Weight = 1D
            };
            // Each call builds a fresh row and subscribes StyleRowBeforePrint to that row only.
            // The handler therefore runs once per printed instance of this row, just before it is
            // rendered.
            xrTableRow.BeforePrint += StyleRowBeforePrint;
            // Each CreateCell takes a data field name, an alignment, two optional arguments and a
            // width weight. The fourth argument picks a formatting method for the numeric columns;
            // both Est. Total and Sell Total share FormatTotal. The last three fields use the
            // dotted path "Allocation.", so they read Name, Cost and Income from the Allocation
            // member of each schedule item rather than from the item itself.
            xrTableRow.Cells.AddRange(new[]
            {
                CreateCell("ItemNumber", TextAlignment.MiddleLeft, null, null, false, 0.17),
                CreateCell("LineNumber", TextAlignment.MiddleLeft, null, null, false, 0.17),
                CreateCell("Description", TextAlignment.MiddleLeft, null, null, false, 0.6),
                CreateCell("Formula", TextAlignment.MiddleLeft, null, null, false, 0.25),
                CreateCell("Quantity", TextAlignment.MiddleRight, null, FormatQuantity, false, 0.175),
                CreateCell("Unit", TextAlignment.MiddleLeft, null, null, false, 0.175),
                CreateCell("Resource", TextAlignment.MiddleLeft, null, null, false, 0.27),
                CreateCell("EstimatedRate", TextAlignment.MiddleRight, null, FormatRate, false, 0.27),
                CreateCell("EstimatedTotal", TextAlignment.MiddleRight, null, FormatTotal, false, 0.27),
                CreateCell("SellTotal", TextAlignment.MiddleRight, null, FormatTotal, false, 0.27),
                CreateCell("Allocation.Name", TextAlignment.MiddleLeft, null, null, false, 0.35),
                CreateCell("Allocation.Cost", TextAlignment.MiddleRight, null, FormatPercentage, false, 0.22),
                CreateCell("Allocation.Income", TextAlignment.MiddleRight, null, FormatPercentage, false, 0.22)
            });
            return xrTableRow;
        }

        /// <summary>
        /// Create the CostEstimateRow row
        /// </summary>
        protected override XRTableRow CreateCostEstimateRow()
        {
            // This row uses the name "RowDataRow", the same as the cost schedule row, but it is
            // built with different cells and a different print handler.
            var xrTableRow = new XRTableRow
            {
                Dpi = 254F,
                Name = "RowDataRow",
                Weight = 1D
            };
            // Cost-estimate rows attach StyleDetailBandRowBeforePrint instead of
            // StyleRowBeforePrint, so their per-print styling follows a separate path from the
            // schedule rows.
            xrTableRow.BeforePrint += StyleDetailBandRowBeforePrint;
            // The Item # column and the rate, estimated-total and sell-total columns are left as
            // placeholders, so those positions stay blank for estimate lines. Code, Cost and
            // Income bind directly by field name, without the "Allocation." prefix that the
            // schedule row uses.
            xrTableRow.Cells.AddRange(new[]
            {
                CreatePlaceholderCell(0.17),
                CreateCell("LineNumber", TextAlignment.MiddleLeft, null, null, false, 0.17),
                CreateCell("Description", TextAlignment.MiddleLeft, null, null, false, 0.6),
                CreateCell("Formula", TextAlignment.MiddleLeft, null, null, false, 0.25),
                CreateCell("Quantity", TextAlignment.MiddleRight, null, FormatQuantity, false, 0.175),
                CreateCell("Unit", TextAlignment.MiddleLeft, null, null, false, 0.175),
                CreateCell("Resource", TextAlignment.MiddleLeft, null, null, false, 0.27),
                CreatePlaceholderCell(0.27),
                CreatePlaceholderCell(0.27),
                CreatePlaceholderCell(0.27),
                CreateCell("Code", TextAlignment.MiddleLeft, null, null, false, 0.35),
                CreateCell("Cost", TextAlignment.MiddleRight, null, FormatPercentage, false, 0.22),
                CreateCell("Income", TextAlignment.MiddleRight, null, FormatPercentage, false, 0.22)
            });
            return xrTableRow;
        }

        /// <summary>
        /// Create the CostCodeDetail row
        /// </summary>
        protected override XRTableRow CreateCostCodeDetailRow()
        {
            // This row is named "CodeRowDataRow", which keeps it distinct from the two
            // "RowDataRow" builders above. Unlike them, it attaches no BeforePrint handler.
            var xrTableRow = new XRTableRow
            {
                Dpi = 254F,
                Name = "CodeRowDataRow",
                Weight = 1D
            };
            // Only the final three columns are bound, to Name, Cost and Income; the first ten
            // cells are placeholders that keep the code values under the Code, Cost (%) and Income
            // (%) headers.
            xrTableRow.Cells.AddRange(new[]
            {
                CreatePlaceholderCell(0.17),
                CreatePlaceholderCell(0.17),
                CreatePlaceholderCell(0.6),
                CreatePlaceholderCell(0.25),
                CreatePlaceholderCell(0.175),
                CreatePlaceholderCell(0.175),
                CreatePlaceholderCell(0.27),
                CreatePlaceholderCell(0.27),
                CreatePlaceholderCell(0.27),
                CreatePlaceholderCell(0.27),
                CreateCell("Name", TextAlignment.MiddleLeft, null, null, false, 0.35),
                CreateCell("Cost", TextAlignment.MiddleRight, null, FormatPercentage, false, 0.22),
                CreateCell("Income", TextAlignment.MiddleRight, null, FormatPercentage, false, 0.22)
            });
            return xrTableRow;
        }
    }
}
