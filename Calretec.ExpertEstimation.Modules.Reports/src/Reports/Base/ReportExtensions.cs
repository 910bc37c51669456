/*
 * Builds .NET and Excel format strings for numbers and percentages, and gives handlers that
 * rewrite a report control's text while it prints. The handlers take the sender as object, which
 * matches event-handler signatures. They leave the text as it is when the sender is of the wrong
 * type or the text does not parse, except FormatDateCellText, which clears it. ResizeCell widens a
 * table cell together with every cell to its right.
 */
using System;
using DevExpress.XtraReports.UI;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.Base
{
    public static class ReportExtensions
    {
        public static string CreateNumberFormatString(int decimalPlaces)
        {
            // The doubled braces escape, so 2 gives "{0:N2}".
            return string.Format("{{0:N{0}}}", decimalPlaces);
        }

        public static string CreatePercentageFormatString(int decimalPlaces)
        {
            // 1 gives "{0:P1}", where the P format multiplies the value by 100.
            return string.Format("{{0:P{0}}}", decimalPlaces);
        }

        public static string CreateXlsxFormatString(int decimalPlaces)
        {
            var xlsxFormatString = "#,#0";

            for (int i = 0; i < decimalPlaces; i++)
            {
                // The first pass adds the decimal point. With 0 the result is "#,#0", and with 3
                // it is "#,#0.000".
                xlsxFormatString += i > 0 ? "0" : ".0";
            }

            return xlsxFormatString;
        }

        public static string CreateXlsxPercentageFormatString(int decimalPlaces)
        {
            // 2 gives "0.00%". A negative count throws from the string constructor.
            return "0." + new string('0', decimalPlaces) + "%";
        }

        public static void ReplaceZeroValue(this object sender, string zeroValueText)
        {
            var xrBase = sender as XRFieldEmbeddableControl;

            decimal cellValue;

            // Only text that parses as a decimal in the current culture and that IsZero accepts is
            // replaced.
            if (xrBase == null || !decimal.TryParse(xrBase.Text, out cellValue) || !cellValue.IsZero())
                return;

            xrBase.Text = zeroValueText;
        }

        public static void FormatAndRoundCellText(this object sender, string formatString, string xslxFormatString)
        {
            var xrControl = sender as XRControl;

            decimal cellValue;

            if (xrControl == null || !decimal.TryParse(xrControl.Text, out cellValue))
                return;

            // With "{0:N2}", "1234.5" becomes "1,234.50" in an English culture. The Excel format
            // is set only when it is not blank.
            xrControl.Text = string.Format(formatString, cellValue);

            if (!string.IsNullOrWhiteSpace(xslxFormatString))
                xrControl.XlsxFormatString = xslxFormatString;
        }

        public static void FormatDateCellText(this object sender, string formatString)
        {
            var xrBase = sender as XRFieldEmbeddableControl;

            DateTime cellValue;

            // Blank or unparsable text is cleared to an empty string rather than left as it is.
            if (xrBase == null || string.IsNullOrWhiteSpace(xrBase.Text) || !DateTime.TryParse(xrBase.Text, out cellValue))
            {
                if (xrBase != null)
                    xrBase.Text = "";
                return;
            }

            xrBase.Text = string.Format(formatString, cellValue);
        }

        public static void ResizeCell(this XRTableCell targetCell, int resizeAmount)
        {
            var cellRow = targetCell.Row;

            var targetIndex = cellRow.Cells.IndexOf(targetCell);

            // Works from the last cell back to the target. With three cells, a target at index 1
            // and +50, cells 1 and 2 each grow by 50.
            for (int i = cellRow.Cells.Count - 1; i >= targetIndex; i--)
            {
                var cell = cellRow.Cells[i];
                cell.Width += resizeAmount;
            }
        }
    }
}
