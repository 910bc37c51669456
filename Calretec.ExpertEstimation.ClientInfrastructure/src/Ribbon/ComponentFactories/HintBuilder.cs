/*
 * Joins a tooltip and a keyboard shortcut into one hint string: the trimmed tooltip, a blank line,
 * then "Shortcut key: X". Line breaks and spaces at either end are removed at the finish. The
 * result is null only when both inputs are null.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.ComponentFactories
{
    using System;
    using System.Text;
    using Extensions;
    using static Extensions.StringExtensions;

    public static class HintBuilder
    {
        public static string ConstructHint(string toolTip, string keyboardShortcut)
        {
            if (toolTip == null
                && keyboardShortcut == null)
            {
                return null;
            }

            var stringBuilder = new StringBuilder();

            if (toolTip != null)
            {
                stringBuilder.AppendLine(Trim(toolTip));
            }

            // The blank separator is always appended, and the final Trim removes it when no
            // shortcut follows. For example, tooltip " Save " with no shortcut gives just "Save".
            stringBuilder.AppendLine();

            if (keyboardShortcut.IsNotNullOrWhiteSpace())
            {
                stringBuilder.AppendLine("Shortcut key: {0}".FormatWith(Trim(keyboardShortcut)));
            }

            return Trim(stringBuilder.ToString());
        }

        private static string Trim(string s)
        {
            return s.Trim('\r', '\n', ' ');
        }
    }
}
