// Stands in for the cell alignment part of DevExpress.Export.Xl (not served): the members the client
// infrastructure's Excel styles set, written to the EPPlus cell style when the cell is disposed.
using OfficeOpenXml.Style;

namespace DevExpress.Export.Xl
{
    public enum XlHorizontalAlignment { General, Left, Center, Right, Fill, Justify, CenterContinuous, Distributed }

    public class XlCellAlignment
    {
        public XlHorizontalAlignment HorizontalAlignment { get; set; }
        public bool WrapText { get; set; }

        internal void WriteTo(ExcelStyle style)
        {
            // Same names on both sides: map by name.
            style.HorizontalAlignment = (ExcelHorizontalAlignment)System.Enum.Parse(typeof(ExcelHorizontalAlignment), HorizontalAlignment.ToString());
            style.WrapText = WrapText;
        }
    }

    public partial class XlCellFormatting
    {
        public XlCellAlignment Alignment { get; set; }
    }
}
