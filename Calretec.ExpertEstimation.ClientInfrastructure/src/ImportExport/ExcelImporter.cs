/*
 * Reads an xlsx workbook with EPPlus, checks one sheet at a time against a row type's header map
 * and maps its rows into objects. OpenReadOnly must be called first: it closes any earlier
 * workbook, opens the file for reading and starts a fresh validation root named after the file.
 * ValidateSheet finds the sheet and its header row, then reads every non-empty row below it.
 * Per-row mapping errors are collected under a sheet node that is attached to that root. Dispose
 * closes the package and stream and clears the root.
 */
using FluentValidation.Results;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ImportExport
{
    public sealed class ExcelImporter : IExcelImporter, IDisposable
    {
        private ExcelPackage _package;
        private FileStream _fileStream;
        /// <summary>
        /// Accumulates one child node per successfully located sheet until the next OpenReadOnly
        /// replaces it.
        /// </summary>
        private ValidationResultNode _validationRoot;
        private bool _disposed;

        public ValidationResultNode ValidationRoot => _validationRoot;

        public IExcelImporter OpenReadOnly(string filePath)
        {
            // Close any previously opened workbook before opening a new one
            DisposeWorkbookIfOpen();

            if (!File.Exists(filePath))
                throw new FileNotFoundException("Excel file not found.", filePath);

            // FileShare.ReadWrite allows opening a file that another process still has open for
            // writing.
            _fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            _package = new ExcelPackage(_fileStream);
            _validationRoot = ValidationResultNode.Empty(Path.GetFileName(filePath));

            return this;
        }

        /// <summary>
        /// Both out arrays stay null on any early return. The sheet node joins the validation root
        /// only once a sheet is found, so file-level errors reach the caller only through the
        /// return value.
        /// </summary>
        public ValidationResultNode ValidateSheet<TRow>(
            string sheetName,
            out string[][] dataRows,
            out TRow[] mappedRows,
            int? startRow = null)
            where TRow : class, IExcelRow, new()
        {
            var sheetResult = ValidationResultNode.Empty(sheetName);
            mappedRows = null;
            dataRows = null;

            if (_package == null)
            {
                sheetResult.AddError("File", "No file is open. Call OpenReadOnly first.");
                return sheetResult;
            }

            // 1. File structure
            if (_package.Workbook.Worksheets.Count == 0)
            {
                sheetResult.AddError("File", $"File '{Path.GetFileName(_fileStream.Name)}' is empty.");
                return sheetResult;
            }

            // 2. Spreadsheet existence
            var sheet = _package.Workbook.Worksheets[sheetName]
                        ?? _package.Workbook.Worksheets.FirstOrDefault();
            if (sheet == null)
            {
                sheetResult.AddError("Spreadsheet", $"Spreadsheet '{sheetName}' not found.");
                return sheetResult;
            }

            _validationRoot.AddChild(sheetResult);

            // 3. Header structure
            var headerMap = ExcelImportExportHelper.GetCachedHeaderMap<TRow>();
            int headerRow;

            // A caller-supplied start row is taken as the header as-is, skipping both header
            // search and header validation.
            if (startRow.HasValue)
            {
                headerRow = startRow.Value;
            }
            else
            {
                if (!ExcelImportExportHelper.TryFindHeaderRow(sheet, headerMap, out headerRow, out var headerError))
                {
                    sheetResult.AddError(headerError);
                    return sheetResult;
                }

                if (!ExcelImportExportHelper.TryValidateHeaderRow(sheet, headerRow, headerMap, out var errors))
                {
                    sheetResult.AddErrors(errors);
                    return sheetResult;
                }
            }

            // 4. Read & validate each row
            int firstDataRow = headerRow + 1;
            // Dimension is null for a sheet with no cells; the loop then reads only firstDataRow,
            // which is empty and skipped.
            int lastRow = sheet.Dimension?.End.Row ?? firstDataRow;

            var rows = new List<string[]>();
            var objects = new List<TRow>();

            for (int r = firstDataRow; r <= lastRow; r++)
            {
                var values = ExcelImportExportHelper.GetRowValues(sheet, r, headerMap);

                // Skip fully empty rows
                if (values.All(ExcelImportExportHelper.IsCellEmpty))
                    continue;

                // A row that fails mapping is still added to both lists, keeping them
                // index-aligned, and its errors go under a child labelled with the worksheet row
                // number, such as "Row 5".
                if (!ExcelImportExportHelper.TryMapRow(values, headerMap, out TRow mappedRow, out ValidationResult validationResult))
                {
                    sheetResult.AddChild(ImportValidationResultNode.FromValidationResult($"Row {r}", validationResult, null));
                }

                objects.Add(mappedRow);

                rows.Add(values);
            }

            // The header names go in front, so dataRows[i + 1] holds the raw values behind
            // mappedRows[i].
            rows.Insert(0, headerMap.Keys.ToArray());

            dataRows = rows.ToArray();
            mappedRows = objects.ToArray();
            return sheetResult;
        }

        /// <summary>
        /// Nulling the fields makes repeated calls harmless and lets ValidateSheet detect that no
        /// file is open.
        /// </summary>
        private void DisposeWorkbookIfOpen()
        {
            _package?.Dispose();
            _fileStream?.Dispose();
            _package = null;
            _fileStream = null;
        }

        public void Dispose()
        {
            // The flag makes Dispose idempotent; afterwards ValidationRoot returns null.
            if (_disposed) return;
            DisposeWorkbookIfOpen();
            _validationRoot = null;
            _disposed = true;
        }
    }
}
