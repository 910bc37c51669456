using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Splits clipboard text (as Excel and the grids copy it: rows on new lines, cells on tabs)
    /// into rows and cells.
    /// </summary>
    public static class CsvParsing
    {
        private static readonly string[] RowDelimiters = { "\r\n", "\n" };

        public static CsvParsingResponse ParseCsv(string text, ClipboardDataFormats format)
        {
            var rows = (text ?? string.Empty).Split(RowDelimiters, StringSplitOptions.None).ToList();

            // The copy of a grid ends with a new line: that last empty row is no data.
            if (rows.Count > 0 && rows[rows.Count - 1].Length == 0)
            {
                rows.RemoveAt(rows.Count - 1);
            }

            var cells = rows.Select(r => r.Split('\t')).ToArray();
            return new CsvParsingResponse(cells, format);
        }
    }

    public class CsvParsingResponse
    {
        public CsvParsingResponse(string[][] parsedCellsByRow, ClipboardDataFormats format)
        {
            ParsedCellsByRow = parsedCellsByRow;
            Format = format;
        }

        public ClipboardDataFormats Format { get; }

        /// <summary>
        /// Each row's cells in column order.
        /// </summary>
        public string[][] ParsedCellsByRow { get; }

        /// <summary>
        /// The first cell of each row: the values of a single column paste.
        /// </summary>
        public string[] ParsedRowsWithoutHeader => ParsedCellsByRow.Select(r => r.FirstOrDefault() ?? string.Empty).ToArray();

        public bool HasRowsWithConsistentMultipleCellCount =>
            ParsedCellsByRow.Length > 0 && ParsedCellsByRow[0].Length > 1 && ParsedCellsByRow.All(r => r.Length == ParsedCellsByRow[0].Length);

        public bool HasRowsWithConsistentSingleCellCount =>
            ParsedCellsByRow.Length > 0 && ParsedCellsByRow.All(r => r.Length == 1);
    }
}
