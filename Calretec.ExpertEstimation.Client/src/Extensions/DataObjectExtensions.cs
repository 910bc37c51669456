/*
 * Turns a clipboard data object into a ClipboardContentResult that holds its Unicode text and a
 * ClipboardDataFormats classification. Formats are first found by matching the object's format
 * names against the enum's member names. Only when none match is the text run through CsvParsing
 * to detect a row layout. Both public entry points log any exception and return an empty None
 * result.
 */
using System;
using System.Linq;
using System.Windows;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
using Serilog;

namespace Calretec.ExpertEstimation.Client.Extensions
{
    public static class DataObjectExtensions
    {
        private static readonly char[] _tabDelimiter = new[] { '\t' };

        /// <summary>
        /// A null input and any exception both give None with empty text, so callers never get null
        /// or a thrown error.
        /// </summary>
        public static ClipboardContentResult GetContent(this IClipboardDataObject dataObject)
        {
            try
            {
                if (dataObject == null)
                {
                    return new ClipboardContentResult
                    {
                        ClipboardDataFormats = ClipboardDataFormats.None,
                        ClipboardText = string.Empty,
                    };
                }

                ClipboardContentResult clipboardResult = GetClipboardDetectiveResultWithText(dataObject);
                // This overwrites the None set by the text helper, while the text itself is kept.
                clipboardResult.ClipboardDataFormats = GetClipboardDataFormats(dataObject);

                // CSV classification is a fallback. It runs only when the name match found nothing
                // and the object lists UnicodeText, so a recognised format name wins over the text
                // layout.
                if ((long)clipboardResult.ClipboardDataFormats == 0L && Array.Exists(dataObject.GetFormats(), data => data == DataFormats.UnicodeText))
                {
                    ParseCsvText(clipboardResult);
                }

                return clipboardResult;
            }
            catch (Exception ex)
            {
                Log.Error(ex, "[CD] - GetContent - An error occured when working with the clipboard.");

                return new ClipboardContentResult
                {
                    ClipboardDataFormats = ClipboardDataFormats.None,
                    ClipboardText = string.Empty,
                };
            }
        }

        /// <summary>
        /// Missing text becomes an empty string, so the CSV parser and callers never see null.
        /// </summary>
        private static ClipboardContentResult GetClipboardDetectiveResultWithText(IClipboardDataObject dataObject)
        {
            var clipboardText = dataObject.GetDataOfTypeString(DataFormats.UnicodeText);

            return new ClipboardContentResult
            {
                ClipboardText = clipboardText ?? string.Empty,
                ClipboardDataFormats = ClipboardDataFormats.None,
            };
        }

        /// <summary>
        /// This skips the name match and always classifies by text layout. A null dataObject fails
        /// inside the try and ends in the logged empty result.
        /// </summary>
        public static ClipboardContentResult GetCsvContent(this IClipboardDataObject dataObject)
        {
            try
            {
                ClipboardContentResult result = GetClipboardDetectiveResultWithText(dataObject);
                ParseCsvText(result);
                return result;
            }
            catch (Exception ex)
            {
                Log.Error(ex, "[CD] - GetCsvContent - An error occured when parsing clipboard text.");

                return new ClipboardContentResult
                {
                    ClipboardDataFormats = ClipboardDataFormats.None,
                    ClipboardText = string.Empty,
                };
            }
        }

        private static void ParseCsvText(ClipboardContentResult result)
        {
            var csvParsedResponse = CsvParsing.ParseCsv(result.ClipboardText, ClipboardDataFormats.None);

            // With no rows, the format keeps the value the caller already set.
            if (!csvParsedResponse.ParsedCellsByRow.Any())
            {
                return;
            }

            if (csvParsedResponse.HasRowsWithConsistentMultipleCellCount)
            {
                result.ClipboardDataFormats = ClipboardDataFormats.MultipleColumnMultipleRow;
            }

            // This is checked after the multi-column test, so if the parser reports both layouts,
            // the single-column one remains.
            if (csvParsedResponse.HasRowsWithConsistentSingleCellCount)
            {
                result.ClipboardDataFormats = ClipboardDataFormats.SingleColumnMultipleRow;
            }
        }

        /// <summary>
        /// Matching is exact and case-sensitive on enum member names. Each matched member is OR-ed
        /// in, so listing two matching names yields both flags combined, and listing none yields
        /// None.
        /// </summary>
        public static ClipboardDataFormats GetClipboardDataFormats(this IClipboardDataObject dataObject)
        {
            var result = ClipboardDataFormats.None;
            string[] formats = dataObject.GetFormats();

            foreach (string value in Enum.GetNames(typeof(ClipboardDataFormats)))
            {
                if (Array.Exists(formats, s => s == value))
                {
                    result |= (ClipboardDataFormats)Enum.Parse(typeof(ClipboardDataFormats), value);
                }
            }

            return result;
        }
    }
}
