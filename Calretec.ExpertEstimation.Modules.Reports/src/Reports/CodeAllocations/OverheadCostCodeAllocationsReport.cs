/*
 * Builds the DevExpress table rows for the overhead variant of the cost schedule code allocations
 * report; data loading, bands and the shared cell factories come from the generic base classes.
 * Each override creates and returns a new XRTableRow and keeps no state of its own. Every row
 * holds 11 cells with the same sequence of width weights (two default widths, then 0.6, 0.25,
 * 0.175, 0.175, 0.27, 0.27, 0.27, 0.35, 0.22). This keeps header, data, estimate, footer and code
 * detail rows lined up column for column. Where a row has nothing to show in a column, it uses a
 * placeholder cell instead of leaving the cell out.
 */
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Calretec.ExpertEstimation.Modules.Reports.Models;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CodeAllocations;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CodeAllocations;


namespace Calretec.ExpertEstimation.Modules.Reports.Reports.CodeAllocations
{
    /// <summary>
    /// Closes the base report over the overhead options type, so the static helpers are reached
    /// through CodeAllocationsReportBase with that same type argument.
    /// </summary>
    public sealed class OverheadCostCodeAllocationsReport : CostScheduleCodeAllocationsReportBase<
        OverheadCostScheduleCodeAllocationsReportOptions>
    {
        /// <summary>
        /// Passes the model, options and report info straight to the base constructor and adds no
        /// setup of its own.
        /// </summary>
        public OverheadCostCodeAllocationsReport(CostScheduleCodeAllocationsReportModel model,
            OverheadCostScheduleCodeAllocationsReportOptions options, ReportInfoModel reportInfoModel) : base(model,
            options, reportInfoModel)
        {
        }



        /// <summary>
        /// Header row for a cost estimate group. Only the first cell, which holds a symbol, and the
        /// description column, labelled "Cost Estimate Allocations", have content. The other nine
        /// cells are placeholders that keep the column widths.
        /// </summary>
        protected override XRTableRow CreateCostEstimateHeaderRow()
        {
            // Dpi 254 puts the row's measurements in tenths of a millimetre, matching the other
            // rows here. Weight 1 gives it an equal share of the table height relative to other
            // weight-1 rows.
            var headerRow = new XRTableRow
            {
                Dpi = 254,
                Name = "CostEstimateHeader",
                Weight = 1
            };
            // The row's own style priority for back color is cleared before the light green color
            // is set. The footer row repeats the same color and flag so the two rows match.
            headerRow.StylePriority.UseBackColor = false;
            headerRow.BackColor = Color.FromArgb(0xDD, 0xED, 0xDD);
            // The single character is not shown as a letter. The Wingdings font set on the next
            // line draws it as a symbol glyph, so the text and the font must be changed together.
            var checkColumn = CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreateColumnHeader("É", TextAlignment.MiddleLeft);
            // The last argument, charset 2, selects the symbol character set that Wingdings needs.
            // The Font is converted to DXFont because the cell's Font property takes the
            // DevExpress font type.
            checkColumn.Font = (DXFont)new Font("Wingdings", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 2);


            // The width weights here must stay in the same order as the other rows. Otherwise the
            // green band would not line up with the schedule columns beneath it.
            headerRow.Cells.AddRange(new XRTableCell[]
            {
                checkColumn,
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreatePlaceholderCell(),     
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreateColumnHeader("Cost Estimate Allocations",  TextAlignment.MiddleLeft, widthSize: 0.6),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreatePlaceholderCell(widthSize:0.25),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreatePlaceholderCell(widthSize:0.175),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreatePlaceholderCell(widthSize:0.175),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreatePlaceholderCell(widthSize:0.27),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreatePlaceholderCell(widthSize:0.27),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreatePlaceholderCell(widthSize:0.27),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreatePlaceholderCell(widthSize:0.35),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreatePlaceholderCell(widthSize:0.22),

                
            });

            return headerRow;
        }

        /// <summary>
        /// Footer row closing a cost estimate group. It uses the same background color as the
        /// header and a different Wingdings character in the first cell. All other cells are empty
        /// placeholders, so the row works as a coloured closing band.
        /// </summary>
        protected override XRTableRow CreateCostEstimateFooterRow()
        {
            var headerRow = new XRTableRow
            {
                Dpi = 254,
                Name = "CostEstimateFooter",
                Weight = 1
            };
            headerRow.StylePriority.UseBackColor = false;
            headerRow.BackColor = Color.FromArgb(0xDD, 0xED, 0xDD);

            // As in the header, this character shows as a symbol only because of the Wingdings
            // font set on the next line.
            var checkColumn = CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreateColumnHeader("Ç", TextAlignment.MiddleLeft);
            checkColumn.Font = (DXFont)new Font("Wingdings", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 2);

            // Eleven cells, matching the header width for width. Adding or removing a column in
            // any row means updating every method in this class.
            headerRow.Cells.AddRange(new XRTableCell[]
            {
                checkColumn,
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreatePlaceholderCell(),     
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreatePlaceholderCell(widthSize: 0.6),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreatePlaceholderCell(widthSize: 0.25),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreatePlaceholderCell(widthSize: 0.175),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreatePlaceholderCell(widthSize: 0.175),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreatePlaceholderCell(widthSize: 0.27),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreatePlaceholderCell(widthSize: 0.27),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreatePlaceholderCell(widthSize: 0.27),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreatePlaceholderCell(widthSize: 0.35),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreatePlaceholderCell(widthSize: 0.22),
            });

            return headerRow;
        }

        /// <summary>
        /// Column title row for schedule lines. Its labels line up one-to-one with the cells bound
        /// in CreateCostScheduleRow. Numeric columns (Quantity, Est. Rate, Est. Total, Cost %) are
        /// right-aligned so the titles sit over right-aligned values.
        /// </summary>
        protected override XRTableRow CreateCostScheduleHeaderRow()
        {
            var headerRow = new XRTableRow
            {
                Dpi = 254,
                Name = "CostScheduleHeader",
                Weight = 1,
            };

            // Label order here is the column order for every other row. For example, "Code" at
            // weight 0.35 sits over Allocation.Name in schedule rows, Code in estimate rows and
            // Name in detail rows.
            headerRow.Cells.AddRange(new XRTableCell[]
            {
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreateColumnHeader("Item #",  TextAlignment.MiddleLeft),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreateColumnHeader("Line #",  TextAlignment.MiddleLeft),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreateColumnHeader("Description",  TextAlignment.MiddleLeft, widthSize:0.6),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreateColumnHeader("Formula",  TextAlignment.MiddleLeft, widthSize:0.25),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreateColumnHeader("Quantity",  TextAlignment.MiddleRight, widthSize: 0.175),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreateColumnHeader("Unit",  TextAlignment.MiddleLeft, widthSize: .175),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreateColumnHeader("Resource",  TextAlignment.MiddleLeft, widthSize: 0.27),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreateColumnHeader("Est. Rate",  TextAlignment.MiddleRight, widthSize: 0.27),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreateColumnHeader("Est. Total",  TextAlignment.MiddleRight, widthSize: 0.27),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreateColumnHeader("Code",  TextAlignment.MiddleLeft, widthSize: 0.35),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreateColumnHeader("Cost (%)", TextAlignment.MiddleRight, widthSize: 0.22),
            });


            return headerRow;
        }


        /// <summary>
        /// Data row for one schedule line. It is the only row that fills all 11 columns, including
        /// estimated rate and total and the allocation code and percentage.
        /// </summary>
        protected override XRTableRow CreateCostScheduleRow()
        {
            var row = new XRTableRow
            {
                Dpi = 254,
                Name = "RowDataRow",
                Weight = 1
            };

            // StyleRowBeforePrint is defined outside this class. The estimate row attaches a
            // different handler, StyleDetailBandRowBeforePrint.
            row.BeforePrint += StyleRowBeforePrint;

            // Binding paths are plain strings and must match the bound data's property names.
            // "Allocation.Name" and "Allocation.Cost" go one level into a nested Allocation
            // member. The numeric cells get their text through the base format handlers
            // (FormatQuantity, FormatRate, FormatTotal, FormatPercentage) rather than a format
            // string.
            row.Cells.AddRange(new []
            {
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreateCell("ItemNumber", TextAlignment.MiddleLeft),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreateCell("LineNumber", TextAlignment.MiddleLeft),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreateCell("Description", TextAlignment.MiddleLeft, widthSize:0.6),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreateCell("Formula", TextAlignment.MiddleLeft, widthSize:0.25),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreateCell("Quantity", TextAlignment.MiddleRight, formatEvent: FormatQuantity, widthSize: 0.175),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreateCell("Unit", TextAlignment.MiddleLeft, widthSize: 0.175),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreateCell("Resource", TextAlignment.MiddleLeft, widthSize: 0.27),

                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreateCell("EstimatedRate", TextAlignment.MiddleRight, formatEvent: FormatRate, widthSize:0.27),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreateCell("EstimatedTotal", TextAlignment.MiddleRight,
                    formatEvent: FormatTotal, widthSize: 0.27),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreateCell("Allocation.Name", TextAlignment.MiddleLeft, widthSize: 0.35),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreateCell("Allocation.Cost", TextAlignment.MiddleRight,
                    formatEvent: FormatPercentage, widthSize: 0.22),
            });

            return row;
        }

        /// <summary>
        /// Data row for an estimate line inside a cost estimate group. The Item # column is left
        /// empty, and so are both estimate money columns, Est. Rate and Est. Total. It binds
        /// LineNumber through Resource, then Code and Cost instead of the nested Allocation path
        /// used by schedule rows.
        /// </summary>
        protected override XRTableRow CreateCostEstimateRow()
        {
            var row = new XRTableRow
            {
                Dpi = 254,
                Name = "RowDataRow",
                Weight = 1
            };

            // This row uses StyleDetailBandRowBeforePrint rather than the handler attached to
            // schedule rows, so the two kinds of line can be styled differently.
            row.BeforePrint += StyleDetailBandRowBeforePrint;
            // The two placeholders at weight 0.27 stand in for Est. Rate and Est. Total. They must
            // stay so that Code and Cost fall under the "Code" and "Cost (%)" titles.
            row.Cells.AddRange(new[]
            {

                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreatePlaceholderCell(), 
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreateCell("LineNumber", TextAlignment.MiddleLeft), 
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreateCell("Description", TextAlignment.MiddleLeft, widthSize: 0.6),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreateCell("Formula", TextAlignment.MiddleLeft, widthSize: 0.25), 
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreateCell("Quantity", TextAlignment.MiddleRight,
                    formatEvent: FormatQuantity, widthSize: 0.175),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreateCell("Unit", TextAlignment.MiddleLeft, widthSize: 0.175), 
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreateCell("Resource", TextAlignment.MiddleLeft, widthSize: 0.27),
                
                
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreatePlaceholderCell(widthSize: 0.27), 
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreatePlaceholderCell(widthSize: 0.27), 
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreateCell("Code", TextAlignment.MiddleLeft, widthSize: 0.35),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreateCell("Cost", TextAlignment.MiddleRight,
                    formatEvent: FormatPercentage, widthSize: 0.22),
            });

            return row;
        }

        /// <summary>
        /// Row for one code allocation. Only the last two columns are filled, with the allocation
        /// name and its cost percentage. The nine placeholders push these values under the Code and
        /// Cost (%) titles.
        /// </summary>
        protected override XRTableRow CreateCostCodeDetailRow()
        {
            var row = new XRTableRow
            {
                Dpi = 254,
                Name = "CodeRowDataRow",
                Weight = 1
            };
            // The bindings use nameof on CostScheduleCodeAllocationsReportAllocationModel instead
            // of string literals. Renaming Name or Cost on that model updates these bindings at
            // compile time, while the string paths in the other rows must be updated by hand.
            row.Cells.AddRange(new[]
            {
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreatePlaceholderCell(), 
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreatePlaceholderCell(), 
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreatePlaceholderCell(widthSize: 0.6), 
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreatePlaceholderCell(widthSize: 0.25),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreatePlaceholderCell(widthSize: 0.175), 
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreatePlaceholderCell(widthSize: 0.175),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreatePlaceholderCell(widthSize: 0.27),
                
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreatePlaceholderCell(widthSize: 0.27),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreatePlaceholderCell(widthSize: 0.27),
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreateCell(nameof(CostScheduleCodeAllocationsReportAllocationModel.Name), TextAlignment.MiddleLeft, widthSize: 0.35), 
                CodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions>.CreateCell(nameof(CostScheduleCodeAllocationsReportAllocationModel.Cost), TextAlignment.MiddleRight,
                    formatEvent: FormatPercentage, widthSize: 0.22), 
            });

            return row;
        }
    }
}
