/*
 * Reads a spreadsheet file through the EPPlus package held in _package. Open must run before any
 * other member, since every lookup goes through that package. Sheets are found by name, and cell
 * text is returned as strings.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.ImportExport;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ImportExport
{
    public sealed class EpplusSpreadsheetAdaptorAdapter : ISpreadsheetAdaptor
    {
        
        private OfficeOpenXml.ExcelPackage _package;

        /// <summary>
        /// Replaces any package opened earlier. The file is wrapped in a FileInfo and is not read
        /// here.
        /// </summary>
        public void Open(string filePath) => _package = new OfficeOpenXml.ExcelPackage(new FileInfo(filePath));

        private OfficeOpenXml.ExcelWorksheet GetWorksheet(string name) => _package.Workbook.Worksheets[name];

        /// <summary>
        /// A lookup that returns null counts as a missing sheet.
        /// </summary>
        public bool SheetExists(string sheetName) => GetWorksheet(sheetName) != null;

        public IEnumerable<string> GetSheetNames()
        {
            return _package.Workbook.Worksheets.Select(s => s.Name);
        }

        public int GetLastRow(string sheetName)
        {
            var worksheet = GetWorksheet(sheetName);
            // This is 0 when the sheet is missing or has no used range. For example, data ending
            // on row 40 gives 40.
            return worksheet?.Dimension?.End.Row ?? 0;
        }

        public string[] ReadRow(string sheetName, int rowIndex)
        {
            var worksheet = GetWorksheet(sheetName);
            var numColumns = worksheet.Dimension.End.Column; // e.g. 9

            // EPPlus columns start at 1, so column 1 goes to index 0. Text is the cell's
            // displayed, formatted text, not its raw value.
            var rowValues = new string[numColumns];
            for (int col = 1; col <= numColumns; col++)
            {
                // note EPPlus cells are 1-based: (rowIndex, colIndex)
                rowValues[col - 1] = worksheet.Cells[rowIndex, col].Text;
            }
            return rowValues;
        }
    }

}
