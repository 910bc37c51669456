// Stands in for DevExpress.Export.Xl formulas (IXlFormulaParameter, XlFunc.Subtotal, XlSummary), which
// the desktop client's (006) RFQ export calls for its sub-total row. Plain stand-in: the function is
// turned into Excel formula text (zero-based ranges become A1 references) that EPPlus writes to the cell.
using System.Text;

namespace DevExpress.Export.Xl
{
    /// <summary>
    /// A formula a cell can be given.
    /// </summary>
    public interface IXlFormulaParameter
    {
        string ToFormulaText();
    }

    /// <summary>
    /// The summary of a SUBTOTAL (its Excel function number).
    /// </summary>
    public enum XlSummary
    {
        Sum = 9
    }

    public static class XlFunc
    {
        /// <summary>
        /// SUBTOTAL over the range; ignoring hidden rows adds 100 to the function number.
        /// </summary>
        public static IXlFormulaParameter Subtotal(XlCellRange range, XlSummary summary, bool ignoreHidden)
        {
            var functionNumber = (int)summary + (ignoreHidden ? 100 : 0);
            return new XlFormulaText($"SUBTOTAL({functionNumber},{ToA1(range.LeftColumn, range.TopRow)}:{ToA1(range.RightColumn, range.BottomRow)})");
        }

        private static string ToA1(int column, int row)
        {
            var letters = new StringBuilder();
            for (var c = column + 1; c > 0; c = (c - 1) / 26)
            {
                letters.Insert(0, (char)('A' + (c - 1) % 26));
            }

            return letters.ToString() + (row + 1);
        }

        private sealed class XlFormulaText : IXlFormulaParameter
        {
            private readonly string _text;

            public XlFormulaText(string text) => _text = text;

            public string ToFormulaText() => _text;
        }
    }
}
