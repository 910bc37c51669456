/*
 * Writes rows into an xlsx workbook through the DevExpress export API. BeginWorkbook must run
 * first: it creates the exporter, a file stream that creates or truncates the target file, and the
 * document. AddSheet throws if that has not happened. AddSheet creates one sheet per call, sets
 * column widths from the helper's layout, then writes each row in order. ManualExcelRow objects
 * are written cell by cell with merged spans; any other object is written by reflecting over its
 * cached properties, optionally preceded by a header row. Cell formatting is looked up in the
 * injected style registry by row type or by string key, and Dispose releases the document and
 * stream.
 */
using DevExpress.Export;
using DevExpress.Export.Xl;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ImportExport
{
    public sealed class ExcelExporter : IExcelExporter, IDisposable
    {
        private readonly IExcelStyleRegistry _styleRegistry;

        private const int MinColumnWidthPixels = 70;
        private const int MaxColumnWidthPixels = 500;
        /// <summary>Width of one character of Excel's default font (Calibri 11) in pixels.</summary>
        private const int PixelsPerCharacter = 7;
        /// <summary>
        /// Written as the pixel width of columns the layout marks as auto-fit, in place of a
        /// clamped value.
        /// </summary>
        private const int AutoFitColumnWidth = -1;
        /// <summary>
        /// Fallback registry key used for manual cells without their own style key, and for
        /// property cells when neither the property nor the row class names a style.
        /// </summary>
        private const string DataCellStyleKey = "{081211D2-D29B-4B13-BF59-F16CD677035D}";
        /// <summary>
        /// A zero-width space, written into the trailing cells of a merged span and in place of
        /// null property values, so those cells hold text instead of nothing.
        /// </summary>
        private const string EmptyCellText = "\u200B";

        public ExcelExporter(IExcelStyleRegistry styleRegistry)
        {
            // The registry is required because every written cell asks it for formatting.
            _styleRegistry = styleRegistry
                        ?? throw new ArgumentNullException(nameof(styleRegistry));
        }

        /// <summary>
        /// Set by BeginWorkbook and cleared by Dispose; one exporter holds a single open workbook
        /// at a time.
        /// </summary>
        IXlExporter  _exporter;
        IXlDocument  _document;
        Stream       _stream;

        /// <summary>
        /// Returns this for chaining. A null sheetName is replaced by a name the helper derives
        /// from the rows.
        /// </summary>
        public IExcelExporter AddSheet(IEnumerable<IExcelRow> rows,
                               string sheetName = null, bool includeHeader = true)
        {
            if (_document == null)
                throw new InvalidOperationException("Call BeginWorkbook first.");

            // Materialised once because the rows are indexed and scanned several times below.
            var materializedRows = rows?.ToList() ?? throw new ArgumentNullException(nameof(rows));
            var materialized = materializedRows;
            // An empty input returns before CreateSheet, so no sheet is added to the workbook.
            if (materialized.Count < 1)
                return this;
            sheetName = sheetName ?? ExcelImportExportHelper.DetermineSheetName(materialized);

            // The sheet is disposed when the using block ends, including on the return inside it.
            using (IXlSheet sheet = _document.CreateSheet())
            {
                sheet.Name = sheetName;

                var (totalColumns, widths) = ExcelImportExportHelper.CalculateColumnLayout(materialized);
                for (int c = 0; c < totalColumns; c++)
                {
                    var info = widths[c];
                    // Each column's width in characters is turned into pixels and clamped to
                    // 70..500 pixels, so 18 characters give 126 pixels, 4 give 70 and 100 give 500;
                    // auto-fit columns are exempt from the clamp.
                    using (var colDoc = sheet.CreateColumn())
                        colDoc.WidthInPixels = info.IsAutoFit
                            ? AutoFitColumnWidth
                            : Clamp((int)(info.WidthInCharacters * PixelsPerCharacter), MinColumnWidthPixels, MaxColumnWidthPixels);
                }

                // identify header type once (first table row)
                int headerRowIndex = materialized.FindIndex(r => !ExcelImportExportHelper.IsCachedManualRowType(r.GetType()));
                // Stays null when every row is of a manual type, in which case no header row is
                // ever written.
                Type headerType = headerRowIndex >= 0 ? materialized[headerRowIndex].GetType() : null;

                // Counts positions in the full materialised list, including ExcelColumnWidths
                // entries, so it stays comparable with headerRowIndex, which FindIndex took from
                // the same list.
                int tableRowIndex = 0;

                foreach (var obj in materialized)
                {
                    // ExcelColumnWidths entries produce no sheet row but still advance the
                    // position counter.
                    if (obj is ExcelColumnWidths)
                    {
                        tableRowIndex++;
                        continue;
                    }

                    // The header is written once, directly before the row at headerRowIndex, and
                    // only when that row is of the header type.
                    if (includeHeader && headerType != null &&
                        !ExcelImportExportHelper.IsCachedManualRowType(obj.GetType()) && obj.GetType() == headerType && tableRowIndex == headerRowIndex)
                    {
                        EnsureHeaderRow(sheet, headerType);
                    }

                    if (obj is ManualExcelRow manual)
                    {
                        manual.FillToColumn(totalColumns);
                        WriteManualRow(sheet, manual);
                    }
                    else
                    {
                        WritePocoRow(sheet, obj);
                    }

                    tableRowIndex++;
                }
                return this;
            }
        }

        /// <summary>
        /// FileShare.None keeps other processes from opening the file until Dispose closes the
        /// stream.
        /// </summary>
        public IExcelExporter BeginWorkbook(string filePath)
        {
            _exporter = XlExport.CreateExporter(XlDocumentFormat.Xlsx);
            _stream   = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None);
            _document = _exporter.CreateDocument(_stream);
            return this;
        }

        /// <summary>
        /// The document is disposed before the stream it writes into. Nulling the fields makes a
        /// second Dispose do nothing and makes a later AddSheet throw InvalidOperationException.
        /// </summary>
        public void Dispose()
        {
            _document?.Dispose();
            _stream?.Dispose();
            _document = null;
            _stream   = null;
            _exporter = null;
        }

        /// <summary>
        /// Emits one header cell per cached property, in the same order WritePocoRow uses. A
        /// property without ExcelStyleAttribute gets a skipped, empty cell, so header columns stay
        /// aligned with the data cells. All header cells use the formatting registered for the row
        /// type.
        /// </summary>
        private void EnsureHeaderRow(IXlSheet sheet, Type rowType)
        {
            var props = ExcelImportExportHelper.GetCachedProperties(rowType);

            using (var headerRow = sheet.CreateRow())
            {
                var rowCompat = _styleRegistry.Get(rowType);
                foreach (var prop in props)
                {
                    var attr   = prop.GetCustomAttribute<ExcelStyleAttribute>();
                    if (attr == null)
                    {
                        headerRow.SkipCells(1);
                        continue;
                    }
                    // attr is known to be non-null here, so the property name is used only when
                    // the attribute's Header is null.
                    var header = attr?.Header ?? prop.Name;

                    using (var cell = headerRow.CreateCell())
                    {
                        cell.Value = header;
                        cell.ApplyFormatting(rowCompat);
                    }
                }
            }
        }

        /// <summary>
        /// Example: cells starting at 3 (span 2, ending at 4) and at 5, with cursor at 1 and
        /// liveCol at 0. The first cell skips 2 cells, writes its text at zero-based column 2 and
        /// the filler at 3, and merges 2..3. liveCol then becomes 4 and cursor becomes 5, so the
        /// second cell is written at column 4 with no gap.
        /// </summary>
        private void WriteManualRow(IXlSheet sheet, ManualExcelRow row)
        {
            using (var xlRow = sheet.CreateRow())
            {
                var ordered = row.Cells.OrderBy(c => c.StartColumn).ToList();
                int liveCol = 0;      // next column index that is still empty in Excel
                int cursor  = 1;      // logical column (1-based) we are about to fill

                foreach (var cell in ordered)
                {
                    if (cell.StartColumn > cursor)
                    {
                        int gap = cell.StartColumn - cursor;
                        xlRow.SkipCells(gap);
                        liveCol += gap;
                    }

                    int span     = cell.ColumnSpan;
                    int firstCol = liveCol;
                    int lastCol  = liveCol + span - 1;

                    // A cell without its own style key falls back to the shared data-cell style.
                    var fmt = _styleRegistry.Get(cell.StyleKey ??
                                                 DataCellStyleKey);

                    // Every column of the span is created and formatted, so the merged area
                    // carries the same style throughout; only the first holds the text.
                    for (int col = firstCol; col <= lastCol; col++)
                    {
                        using (var docCell = xlRow.CreateCell())
                        {
                            docCell.Value = col == firstCol ? cell.Text : EmptyCellText;
                            docCell.ApplyFormatting(fmt);
                        }
                    }

                    // Merges only spans wider than one column, within this single row.
                    if (span > 1)
                    {
                        var range = XlCellRange.FromLTRB(firstCol, xlRow.RowIndex,
                                                         lastCol,   xlRow.RowIndex);
                        sheet.MergedCells.Add(range);
                    }

                    liveCol = lastCol + 1;
                    cursor  = cell.EndColumn + 1;
                }
            }
        }

        /// <summary>
        /// Writes one cell per cached property, in header order. Formatting is chosen in this
        /// order: the property's ExcelStyleAttribute key, then the class's ExcelRowStyleAttribute
        /// key, then DataCellStyleKey.
        /// </summary>
        private void WritePocoRow(IXlSheet sheet, object rowObj)
        {
            Type objType = rowObj.GetType();
            var  props   = ExcelImportExportHelper.GetCachedProperties(objType);

            using (var xlRow = sheet.CreateRow())
            {
                var rowAttr = objType.GetCustomAttribute<ExcelRowStyleAttribute>();
                var rowFormat = rowAttr != null ? _styleRegistry.Get(rowAttr.StyleKey) : null;

                foreach (PropertyInfo pi in props)
                {
                    object value = pi.GetValue(rowObj);

                    var cellAttr   = pi.GetCustomAttribute<ExcelStyleAttribute>();
                    var cellFormat = cellAttr == null
                                     ? rowFormat
                                       ?? _styleRegistry.Get(DataCellStyleKey)
                                     : _styleRegistry.Get(cellAttr.StyleKey);

                    using (var docCell = xlRow.CreateCell())
                    {
                        // Integer, decimal and float values are stored as doubles, so 12.5m
                        // becomes the number 12.5. Guid and enum values become text, null becomes
                        // the zero-width filler, and any other type uses ToString.
                        docCell.Value = value switch
                        {
                            string s => (XlVariantValue) s,
                            decimal  d => (double) d,
                            int      i => (double) i,
                            long     l => (double) l,
                            double   d => d,
                            float    f => (double) f,
                            DateTime d => d,
                            bool     b => b,
                            Guid     g => g.ToString(),
                            Enum     e => e.ToString(),
                            _        => value?.ToString() ?? EmptyCellText
                        };

                        docCell.ApplyFormatting(cellFormat);
                    }
                }
            }
        }

        /// <summary>
        /// Inclusive bounds, with the lower bound checked first.
        /// </summary>
        private static int Clamp(int value, int min, int max)
        {
            if (value < min) return min;
            if (value > max) return max;
            return value;
        }
    }
}
