// Stands in for more of DevExpress.Export.Xl (not served): the members the client infrastructure's
// Excel exporter calls: merged cell ranges, skipped cells, column widths in pixels and the automatic
// colour. Written to the EPPlus worksheet like the rest of this stand-in.
using System.Collections.Generic;

namespace DevExpress.Export.Xl
{
    /// <summary>A rectangle of cells, zero-based columns; rows as the row's RowIndex gives them.</summary>
    public class XlCellRange
    {
        public int LeftColumn { get; private set; }
        public int TopRow { get; private set; }
        public int RightColumn { get; private set; }
        public int BottomRow { get; private set; }

        public static XlCellRange FromLTRB(int left, int top, int right, int bottom) =>
            new XlCellRange { LeftColumn = left, TopRow = top, RightColumn = right, BottomRow = bottom };
    }

    public partial class XlColor
    {
        /// <summary>The automatic colour: nothing is written, so Excel uses its own.</summary>
        public static XlColor Auto => new XlColor { IsEmpty = true };
    }

    public partial interface IXlSheet
    {
        IList<XlCellRange> MergedCells { get; }
    }

    public partial interface IXlRow
    {
        /// <summary>Leaves the next <paramref name="count"/> cells of the row empty.</summary>
        void SkipCells(int count);
    }

    public partial interface IXlColumn
    {
        int WidthInPixels { get; set; }
    }

    internal sealed partial class EpplusXlSheet
    {
        public IList<XlCellRange> MergedCells { get; } = new List<XlCellRange>();

        private void WriteMergedCells()
        {
            // Rows are EPPlus row numbers already (RowIndex counts from 1); columns count from 0.
            foreach (var range in MergedCells)
                _worksheet.Cells[range.TopRow, range.LeftColumn + 1, range.BottomRow, range.RightColumn + 1].Merge = true;
        }
    }

    internal sealed partial class EpplusXlRow
    {
        public void SkipCells(int count)
        {
            if (count > 0) _cellCount += count;
        }
    }

    internal sealed partial class EpplusXlColumn
    {
        /// <summary>Excel's default maximum digit width (Calibri 11) in pixels.</summary>
        private const double PixelsPerCharacter = 7.0;

        public int WidthInPixels { get; set; } = -1;
    }
}
