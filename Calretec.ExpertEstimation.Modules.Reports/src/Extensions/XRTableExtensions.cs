/*
 * Extension methods that add columns to a DevExpress report table and forward column requests to
 * subreports. The insert methods find an anchor cell in the first row, counted from the right, and
 * call InsertColumnToRight on it. They give the returned cell a width, by default the anchor's,
 * and a text alignment. The subreport helpers hand a unit, carbon factor or user-defined column to
 * the subreport's source only when it implements the matching interface.
 */
using System;
using DevExpress.XtraReports.UI;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
using static DevExpress.XtraPrinting.TextAlignment;

namespace Calretec.ExpertEstimation.Modules.Reports.Extensions;

public static class XRTableExtensions
{
    public static XRTableCell InsertTableCell(this XRTable table, DevExpress.XtraPrinting.TextAlignment alignment, bool copyFormattingRules = false)
    {
        var lastCell = table.GetTableCellFromEnd();

        var newCell = table.InsertTableCell(alignment, lastCell);

        if (!copyFormattingRules)
            return newCell;

        // Only this method adds the anchor cell's formatting rules to the new cell; the other
        // insert methods never copy them.
        newCell.FormattingRules.AddRange(lastCell.FormattingRules);
        return newCell;
    }

    /// <summary>
    /// With the default positionFromRight of 1 the anchor is the second-to-last cell, so the new
    /// column lands just before the last one; a value of 2 puts it before the last two.
    /// </summary>
    public static XRTableCell InsertTableCellToPenultimatePosition(this XRTable table, DevExpress.XtraPrinting.TextAlignment alignment = MiddleRight, int positionFromRight = 1, int? columnWidth = null)
    {
        var lastCell = table.GetTableCellFromEnd(positionFromRight);

        return table.InsertTableCell(alignment, lastCell, columnWidth);
    }

    private static XRTableCell InsertTableCell(this XRTable table, DevExpress.XtraPrinting.TextAlignment alignment, XRTableCell cell, int? columnWidth = null)
    {
        var cellWidth = columnWidth ?? cell.Width;
        var newCell = table.InsertColumnToRight(cell, true)[0];
        newCell.Width = cellWidth;
        newCell.TextAlignment = alignment;

        return newCell;
    }

    public static XRTableCell GetTableCellFromEnd(this XRTable table, int positionFromRight = 0)
    {
        // Counts from the right in the first row only: positionFromRight 0 gives the last cell and
        // 1 the one before it. A value past the first cell gives an out-of-range index.
        var lastColumnIndex = table.Rows[0].Cells.Count - 1;

        return table.Rows[0].Cells[lastColumnIndex - positionFromRight];
    }

    public static XRTableCell InsertTableCell(this XRTable table)
    {
        var lastCell = table.GetTableCellFromEnd();
        var cellWidth = lastCell.Width;
        var newCell = table.InsertColumnToRight(lastCell, true)[0];
        newCell.Width = cellWidth;
        newCell.TextAlignment = MiddleRight;

        return newCell;
    }

    public static XRTableCell InsertTableCellWithColumnIndex(this XRTable table, int columnIndexFromRight, int? columnWidth = null)
    {
        var lastCell = table.GetTableCellFromEnd(columnIndexFromRight);
        var cellWidth = columnWidth ?? lastCell.Width;
        var newCell = table.InsertColumnToRight(lastCell, true)[0];
        newCell.Width = cellWidth;
        newCell.TextAlignment = MiddleRight;

        return newCell;
    }

    public static void AddUnitToSubReport(this XRSubreport subReport, string unit)
    {
        // Does nothing when the subreport is null or its source lacks the interface; the two
        // helpers below follow the same rule.
        if (subReport?.ReportSource is ICreateUnitColumns unitColumns)
        {
            unitColumns.AddUnitColumn(unit);
        }
    }

    public static void AddCarbonFactorToSubReport(this XRSubreport subReport, Guid factorId, string factorName)
    {
        if (subReport?.ReportSource is ICreateCarbonFactorColumns unitColumns)
        {
            unitColumns.AddCarbonFactorColumn(factorId, factorName);
        }
    }

    public static void AddUserDefinedColumnToSubReport(this XRSubreport subReport, string unit)
    {
        if (subReport?.ReportSource is ICreateUserDefinedColumns userDefinedColumns)
        {
            userDefinedColumns.AddUserDefinedColumn(unit);
        }
    }
}
