// Stands in for System.Windows.Forms.RichTextBox where only its RTF-to-plain-text conversion is used
// (set Rtf, read Text). WinForms cannot create controls without a display (Mono on a headless Linux).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace System.Windows.Forms
{
    public class RichTextBox
    {
        // Destinations whose content is not document text.
        private static readonly HashSet<string> SkippedDestinations = new HashSet<string>(StringComparer.Ordinal)
        {
            "fonttbl", "colortbl", "stylesheet", "info", "pict", "header", "footer", "headerl", "headerr",
            "footerl", "footerr", "object", "themedata", "colorschememapping", "latentstyles", "datastore",
            "listtable", "listoverridetable", "rsidtbl", "generator", "xmlnstbl", "mmathPr", "fldinst"
        };

        private string _rtf = string.Empty;

        /// <summary>
        /// Setting Text here leaves Rtf unchanged, whereas the WinForms control rebuilds its Rtf
        /// from the new text.
        /// </summary>
        public string Text { get; set; } = string.Empty;

        public string Rtf
        {
            // This returns the exact string last assigned, whereas WinForms returns RTF that the
            // control generates from its current content.
            get => _rtf;
            set
            {
                if (value == null || !value.TrimStart().StartsWith("{\\rtf", StringComparison.Ordinal))
                {
                    throw new ArgumentException("File format is not valid.");
                }

                _rtf = value;
                Text = ToText(value);
            }
        }

        private static string ToText(string rtf)
        {
            var text = new StringBuilder();
            // Per group: whether its text is skipped and how many characters follow a \uN.
            var skipStack = new Stack<bool>();
            var ucStack = new Stack<int>();
            var skipping = false;
            var uc = 1;
            var pendingSkip = 0;
            // Every \'hh byte is decoded as Windows-1252 whatever the document's \ansicpg or font
            // charset says, whereas the WinForms control takes the code page from the document.
            var windows1252 = Encoding.GetEncoding(1252);

            for (var i = 0; i < rtf.Length; i++)
            {
                var c = rtf[i];
                switch (c)
                {
                    case '{':
                        skipStack.Push(skipping);
                        ucStack.Push(uc);
                        continue;
                    case '}':
                        skipping = skipStack.Count > 0 && skipStack.Pop();
                        uc = ucStack.Count > 0 ? ucStack.Pop() : 1;
                        continue;
                    case '\r':
                    case '\n':
                        continue;
                    case '\\':
                        break;
                    default:
                        if (pendingSkip > 0)
                        {
                            pendingSkip--;
                        }
                        else if (!skipping)
                        {
                            text.Append(c);
                        }

                        continue;
                }

                if (++i >= rtf.Length)
                {
                    break;
                }

                c = rtf[i];
                if (!char.IsLetter(c))
                {
                    // Control symbols.
                    if (c == '\'' && i + 2 < rtf.Length)
                    {
                        var hex = rtf.Substring(i + 1, 2);
                        i += 2;
                        if (pendingSkip > 0)
                        {
                            pendingSkip--;
                        }
                        else if (!skipping && byte.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var b))
                        {
                            text.Append(windows1252.GetString(new[] { b }));
                        }
                    }
                    else if (c == '*')
                    {
                        skipping = true;
                    }
                    else if (!skipping && (c == '\\' || c == '{' || c == '}'))
                    {
                        text.Append(c);
                    }
                    else if (!skipping && c == '~')
                    {
                        text.Append('\u00A0');
                    }
                    else if (!skipping && (c == '\r' || c == '\n'))
                    {
                        text.Append('\n');
                    }

                    continue;
                }

                var start = i;
                while (i < rtf.Length && char.IsLetter(rtf[i])) i++;
                var word = rtf.Substring(start, i - start);
                var numberStart = i;
                if (i < rtf.Length && rtf[i] == '-') i++;
                while (i < rtf.Length && char.IsDigit(rtf[i])) i++;
                var hasNumber = i > numberStart;
                var number = hasNumber ? int.Parse(rtf.Substring(numberStart, i - numberStart), CultureInfo.InvariantCulture) : 0;
                // A space delimits the control word and belongs to it; any other character is read again.
                if (i >= rtf.Length || rtf[i] != ' ') i--;

                if (SkippedDestinations.Contains(word))
                {
                    skipping = true;
                    continue;
                }

                if (skipping)
                {
                    continue;
                }

                switch (word)
                {
                    case "par":
                    case "line":
                    case "sect":
                    case "page":
                        text.Append('\n');
                        break;
                    case "tab":
                        text.Append('\t');
                        break;
                    case "emdash":
                        text.Append('\u2014');
                        break;
                    case "endash":
                        text.Append('\u2013');
                        break;
                    case "bullet":
                        text.Append('\u2022');
                        break;
                    case "lquote":
                        text.Append('\u2018');
                        break;
                    case "rquote":
                        text.Append('\u2019');
                        break;
                    case "ldblquote":
                        text.Append('\u201C');
                        break;
                    case "rdblquote":
                        text.Append('\u201D');
                        break;
                    case "uc":
                        uc = number;
                        break;
                    case "u":
                        text.Append((char)(number < 0 ? number + 65536 : number));
                        pendingSkip = uc;
                        break;
                }
            }

            // The control keeps no trailing paragraph mark of the last paragraph.
            return text.ToString().TrimEnd('\n');
        }
    }
}
