/*
 * Applies per-item formatting to a table row. The row first copies its table's styles and style
 * priorities. The current data row then supplies font flags, highlight and exclusion; it is taken
 * either from the nearest parent report of a given type or from the root report and then the row's
 * own report. Fonts and colours are set directly on the row with the matching StylePriority flags
 * turned off, so they win over the copied styles.
 */
using System.Drawing;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
using DevExpress.XtraReports.UI;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.Formatters
{
    public static class XrTableRowFormatter
    {
        /// <summary>
        /// Reads the current row from the nearest ancestor of type TParentType rather than from the
        /// row's root or own report.
        /// </summary>
        public static void ApplyStyleInformation<TParentType>(XRTableRow row)
            where TParentType : XtraReportBase
        {
            row.Styles.EvenStyle = row.Table.Styles.EvenStyle;
            row.Styles.OddStyle = row.Table.Styles.OddStyle;
            row.Styles.Style = row.Table.Styles.Style;
            row.StylePriority.Assign(row.Table.StylePriority);

            TParentType? parent = GetParentOfType<TParentType>(row);
            if (parent?.GetCurrentRow() is not IFormatReportItems currentItem)
            {
                return;
            }

            ApplyLineFont(currentItem, row);
            ApplyLineColouring(currentItem, row);
        }

        public static void ApplyStyleInformation(XRTableRow row)
        {
            row.Styles.EvenStyle    = row.Table.Styles.EvenStyle;
            row.Styles.OddStyle     = row.Table.Styles.OddStyle;
            row.Styles.Style        = row.Table.Styles.Style;
            row.StylePriority.Assign(row.Table.StylePriority);

            // Book Report subsection support
            // Need to try both root report row and failing that check for current report row
            IFormatReportItems? currentItem = row.RootReport.GetCurrentRow() as IFormatReportItems ??
                                              row.Report.GetCurrentRow() as IFormatReportItems;
            if (currentItem is null)
            {
                return;
            }

            ApplyLineFont(currentItem, row);
            ApplyLineColouring(currentItem, row);
        }

        public static void ApplyLineFont(IFormatReportItems item, XRTableRow row)
        {
            Font font = CreateLineFont(item, row);
            // Turning UseFont off makes the row's own font take effect instead of the style's
            // font.
            row.StylePriority.UseFont = false;
            row.Font = font;
        }

        /// <summary>
        /// Starts from the effective style's family and size. Unlike the other formatters,
        /// strikeout combines with the emphasis flags, so an excluded bold item gets Strikeout |
        /// Bold.
        /// </summary>
        private static Font CreateLineFont(IFormatReportItems item, XRTableRow row)
        {
            XRControlStyle style = row.GetEffectiveStyle();
            FontFamily fontFamily = ((Font)style.Font).FontFamily;
            float fontSize = style.Font.Size;
            FontStyle fontStyle = FontStyle.Regular;

            if (item.IsExcluded)
            {
                fontStyle = FontStyle.Strikeout;
            }

            if (item.IsBold)
            {
                fontStyle = fontStyle | FontStyle.Bold;
            }

            if (item.IsItalics)
            {
                fontStyle = fontStyle | FontStyle.Italic;
            }

            if (item.IsUnderlined)
            {
                fontStyle = fontStyle | FontStyle.Underline;
            }

            return new Font(fontFamily, fontSize, fontStyle);
        }

        public static void ApplyLineColouring(IFormatReportItems item, XRTableRow row)
        {
            // Both priorities start on, so the style colours apply unless a step below turns them
            // off.
            row.StylePriority.UseBackColor = true;
            row.StylePriority.UseForeColor = true;

            if (item.Highlight is not null)
            {
                row.StylePriority.UseBackColor  = false;
                row.BackColor = IsTransparent(item.Highlight.Value)
                    ? Color.Transparent
                    : Color.FromArgb(item.Highlight.Value.A, item.Highlight.Value.R, item.Highlight.Value.G,
                        item.Highlight.Value.B);
            }

            // An included item without a highlight keeps the style's text colour. Otherwise the
            // text is grey when the item is excluded, or else black or white chosen against the
            // new background. A highlight with alpha below 255 always gives black text.
            if (!item.IsExcluded &&
                row.StylePriority.UseBackColor)
            {
                return;
            }

            row.StylePriority.UseForeColor  = false;
            row.ForeColor       = item.IsExcluded
                ? Color.Gray
                : row.BackColor.ResolveForegroundOptimistically();
        }

        /// <summary>
        /// Only the all-zero colour counts as transparent here; other partly transparent highlights
        /// keep their channels.
        /// </summary>
        private static bool IsTransparent(System.Windows.Media.Color colour)
        {
            return colour is
                       {
                           A: 0,
                           R: 0,
                           G: 0,
                           B: 0
                       };
        }

        /// <summary>
        /// Walks up the Parent chain recursively, starting with the control's parent, and returns
        /// null once a control has no parent.
        /// </summary>
        private static TParentType? GetParentOfType<TParentType>(XRControl? control)
            where TParentType : XRControl
        {
            if (control is null)
            {
                return null;
            }

            TParentType? parent = control.Parent as TParentType;
            if (parent is not null)
            {
                return parent;
            }

            return GetParentOfType<TParentType>(control.Parent);
        }
    }
}
