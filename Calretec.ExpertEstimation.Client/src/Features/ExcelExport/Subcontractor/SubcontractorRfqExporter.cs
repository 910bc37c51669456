using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DevExpress.Export.Xl;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Helpers;
using Calretec.ExpertEstimation.ClientInfrastructure.ImportExport;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.SubcontractorComparison;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.Features.ExcelExport.Subcontractor;

/// <summary>
/// Exports a <see cref="SubcontractorComparisonDataModel"/> to a structured RFQ spreadsheet
/// that can later be re-imported via <see cref="Calretec.ExpertEstimation.Client.ViewModels.Sync.MultiColumnRfqSyncModel"/>.
/// </summary>
public class SubcontractorRfqExporter : ISubcontractorRfqExporter
{
    private readonly IDirectCostScheduleProvider _directCostScheduleProvider;
    private readonly IUserPreferenceStore _userPreferenceStore;

    private const string SubtotalLabel = "SUB TOTAL";
    private const string ProjectNameLabel = "Project Name";
    private const string ProjectDescriptionLabel = "Project Description";

    /// <summary>
    /// Zero-based index of the first export row: two page header rows (Project Name, Project Description)
    /// followed by the column header row.
    /// </summary>
    private const int ExportRowOffset = 3;

    private const int ProjectDetailsColumnOffset = 3;

    /// <summary>
    /// One width per exported column, A to J. Every row writer emits exactly this many cells. The
    /// trailing width of 0 hides column J, which carries the item ID that is read back on import.
    /// </summary>
    private static readonly int[] _columnWidths = [
        66, 66, 468, 122, 136, 128, 98, 98, 522,
        0 // hidden
    ];

    private XlCellFormatting _cellFormatting;
    private XlCellFormatting _quantityColumnFormatting;
    private XlCellFormatting _currencyColumnFormatting;
    private XlCellFormatting _pageHeaderRowFormatting;
    private XlCellFormatting _itemHeaderRowFormatting;
    private XlCellFormatting _parentItemRowFormatting;
    private XlCellFormatting _hiddenColumnFormatting;
    private XlCellFormatting _subtotalRowFormatting;
    private XlCellFormatting _subtotalCurrencyRowFormatting;

    public SubcontractorRfqExporter(IDirectCostScheduleProvider directCostScheduleProvider, IUserPreferenceStore userPreferenceStore)
    {
        _directCostScheduleProvider = directCostScheduleProvider;
        _userPreferenceStore = userPreferenceStore;
        // Styles are built once here, so display-rounding preferences are read when the exporter
        // is constructed. Later preference changes only affect a newly created exporter.
        InitializeStyles();
    }

    /// <summary>
    /// Returns all direct-cost rows that should appear in this exporter's spreadsheet.
    /// If <paramref name="includeHeadings"/> is true, ancestor rows are included.
    /// </summary>
    public IReadOnlyCollection<SubcontractorRfqExportRow> GetExportRowsForSubcontractor(
        SubcontractorComparisonDataModel comparison,
        SubcontractorDataModel subcontractor,
        bool includeHeadings)
    {
        // Keyed by CostScheduleItemId so the heading pass below can exclude ancestors that are
        // already exported as items.
        var includedItems = subcontractor.Items.ToDictionaryWithCapacity(
            k => k.CostScheduleItemId,
            v => v);

        var exportRows = new List<SubcontractorRfqExportRow>();
        foreach (var kvp in includedItems)
        {
            var item = _directCostScheduleProvider.ItemsById[kvp.Key];
            exportRows.Add(new SubcontractorRfqExportRow(item));
        }

        if (includeHeadings)
        {
            // Walk up the tree to find the topmost ancestor headings actually needed.
            var allParentIds = SubcontractorAncestryHelper.GetParentIds(
                _directCostScheduleProvider,
                includedItems.Keys.ToHashSet());

            // Ancestors that are also included items are skipped so they are not written twice,
            // once as an item and once as a heading.
            foreach (var parentId in allParentIds.Except(includedItems.Keys).ToHashSet())
            {
                var item = _directCostScheduleProvider.ItemsById[parentId];
                exportRows.Add(new SubcontractorRfqExportRow(item, isHeadingRow: true));
            }
        }

        // Sorting by LineNumber places heading rows and item rows together in schedule order.
        return exportRows.OrderBy(p => p.LineNumber).ToList();
    }

    /// <summary>
    /// Writes an RFQ .xlsx file at <paramref name="filePath"/> for the given subcontractor.
    /// </summary>
    public void GenerateRfqXlsx(
        IReadOnlyCollection<SubcontractorRfqExportRow> exportRows,
        string filePath,
        string projectName,
        string projectDescription)
    {
        var exporter = XlExport.CreateExporter(XlDocumentFormat.Xlsx);
        // FileMode.Create overwrites any existing file at filePath.
        using var stream = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite);
        using var document = exporter.CreateDocument(stream);
        // Using declarations dispose in reverse order (sheet, document, stream), so the document
        // is completed before the stream is closed.
        using var sheet = document.CreateSheet();

        // Columns are set up first, then rows are written top-down in call order. This order fixes
        // the positions that ExportRowOffset and the importer's HeaderRowIndex assume: rows 0-1
        // are the page header, row 2 is the column headers, and data starts at row 3.
        SetupColumns(sheet);

        WritePageHeader(sheet, projectName, projectDescription);
        WriteColumnHeaderRow(sheet, SubcontractorRfqColumns.All, _itemHeaderRowFormatting);
        WriteExportRows(sheet, exportRows);
        WriteSubtotalRow(sheet, exportRows.Count);
    }

    private void InitializeStyles()
    {
        var baseFont = new XlFont
        {
            Name = "Aptos Narrow",
            SchemeStyle = XlFontSchemeStyles.None
        };

        var displayRoundings = _userPreferenceStore.GetOrCreate<UserSettingsModel>().Options.DisplayRoundings;

        _cellFormatting = CreateStyle(baseFont);

        // Decimal places come from the user's display roundings, and trailing zeros are trimmed.
        var costScheduleEstimatedRateFormat = NumberFormat.CustomCurrency(trimTrailingZeros: true, displayRoundings.CostScheduleEstimatedRate, '$');
        var quantityFormat = NumberFormat.Number(trimTrailingZeros: true, displayRoundings.CostScheduleQuantity);

        _quantityColumnFormatting = CreateStyle(baseFont, numberFormat: quantityFormat);
        _currencyColumnFormatting = CreateStyle(baseFont, numberFormat: costScheduleEstimatedRateFormat);
        _pageHeaderRowFormatting = CreateStyle(baseFont, fillColor: XlColor.FromArgb(232, 232, 232), bold: true);
        _itemHeaderRowFormatting = CreateStyle(baseFont, fillColor: XlColor.FromArgb(192, 230, 245), bold: true);
        _parentItemRowFormatting = CreateStyle(baseFont, fillColor: XlColor.FromArgb(230, 223, 245), bold: true);
        // A white font keeps the item IDs unreadable on a white background, even if the hidden
        // column is widened.
        _hiddenColumnFormatting = CreateStyle(baseFont, fontColor: XlColor.FromArgb(255, 255, 255));
        // Gray shading on the aggregate subtotal row.
        _subtotalRowFormatting = CreateStyle(baseFont, fillColor: XlColor.FromArgb(208, 208, 208), bold: true);
        // Same shading, with the currency number format applied to the QuotedTotal cell.
        _subtotalCurrencyRowFormatting = CreateStyle(baseFont,
            numberFormat: costScheduleEstimatedRateFormat,
            fillColor: XlColor.FromArgb(208, 208, 208),
            bold: true);
    }

    /// <summary>
    /// Each style gets its own XlFont, so bold and colour never leak between styles. A null or
    /// empty numberFormat, or a null fillColor, leaves that property unset.
    /// </summary>
    private XlCellFormatting CreateStyle(XlFont baseFont, string? numberFormat = null,
        XlColor? fillColor = null, bool bold = false, XlColor? fontColor = null)
    {
        var font = new XlFont
        {
            Name = baseFont.Name,
            SchemeStyle = baseFont.SchemeStyle,
            Bold = bold,
            Color = fontColor ?? XlColor.Auto
        };

        var formatting = new XlCellFormatting { Font = font };

        if (!string.IsNullOrEmpty(numberFormat))
        {
            formatting.NumberFormat = numberFormat;
        }

        if (fillColor is not null)
        {
            formatting.Fill = XlFill.SolidFill(fillColor);
        }

        return formatting;
    }

    private static void SetupColumns(IXlSheet sheet)
    {
        foreach (var width in _columnWidths)
        {
            using var column = sheet.CreateColumn();
            column.WidthInPixels = width;
        }
    }

    private void AddCell(IXlRow row, object? value, XlCellFormatting format)
    {
        using var cell = row.CreateCell();
        // Decimals are converted to double and Guids are written as text. Null and any unlisted
        // type, such as a missing Quantity, produce an empty string cell.
        cell.Value = value switch
        {
            string s => s,
            decimal d => (double)d,
            double d => d,
            Guid g => g.ToString(),
            int i => i,
            _ => string.Empty
        };
        cell.ApplyFormatting(format);
    }

    /// <summary>
    /// Writes two project info rows above the column header row.
    /// Each row holds the label in the first column and the value in the third column;
    /// all remaining cells get the page header shading.
    /// </summary>
    private void WritePageHeader(IXlSheet sheet, string projectName, string projectDescription)
    {
        WritePageHeaderRow(sheet, ProjectNameLabel, projectName, _pageHeaderRowFormatting);
        WritePageHeaderRow(sheet, ProjectDescriptionLabel, projectDescription, _pageHeaderRowFormatting);
    }

    /// <summary>
    /// Cell 0 holds the label, cell 1 is a shaded blank and cell 2 holds the value. The loop then
    /// fills cells 3 to 9, so the row spans all ten columns.
    /// </summary>
    private void WritePageHeaderRow(IXlSheet sheet, string label, string value, XlCellFormatting format)
    {
        using var row = sheet.CreateRow();

        using (var labelCell = row.CreateCell())
        {
            labelCell.Value = label;
            labelCell.ApplyFormatting(format);
        }

        using (var fillerCell = row.CreateCell())
        {
            fillerCell.ApplyFormatting(format);
        }

        using (var valueCell = row.CreateCell())
        {
            valueCell.Value = value;
            valueCell.ApplyFormatting(format);
        }

        // apply the same formatting to the remaining cells in the header row
        for (var i = ProjectDetailsColumnOffset; i < _columnWidths.Length; i++)
        {
            using var cell = row.CreateCell();
            cell.ApplyFormatting(format);
        }
    }

    private void WriteColumnHeaderRow(IXlSheet sheet, IEnumerable<string> headers, XlCellFormatting format)
    {
        using var headerRow = sheet.CreateRow();
        // Counts the written headers so the row can be padded out to the full column count below.
        var cellCount = 0;
        foreach (var header in headers)
        {
            AddCell(headerRow, header, format);
            cellCount++;
        }

        // pad header row to match column count (cells for hidden columns)
        while (cellCount < _columnWidths.Length)
        {
            AddCell(headerRow, string.Empty, format);
            cellCount++;
        }
    }

    private void WriteExportRows(IXlSheet sheet, IReadOnlyCollection<SubcontractorRfqExportRow> exportRows)
    {
        foreach (var exportRow in exportRows)
        {
            using var row = sheet.CreateRow();
            var rowFormatting = exportRow.IsHeadingRow ? _parentItemRowFormatting : _cellFormatting;
            // heading rows use the parent-item shading in every column, without a number format applied.
            var currencyRowFormatting = exportRow.IsHeadingRow ? _parentItemRowFormatting : _currencyColumnFormatting;
            var quantityRowFormatting = exportRow.IsHeadingRow ? _parentItemRowFormatting : _quantityColumnFormatting;

            // Heading rows leave Quantity and Unit null, so AddCell writes those cells empty.
            AddCell(row, exportRow.LineNumber, rowFormatting);
            AddCell(row, exportRow.ItemNumber, rowFormatting);
            AddCell(row, exportRow.Description, rowFormatting);
            AddCell(row, exportRow.Quantity, quantityRowFormatting);
            // EstQty, QuotedRate, QuotedTotal and Comments stay blank for the subcontractor to
            // fill in.
            AddCell(row, string.Empty, quantityRowFormatting);
            AddCell(row, exportRow.Unit, rowFormatting);
            AddCell(row, string.Empty, currencyRowFormatting);
            AddCell(row, string.Empty, currencyRowFormatting);
            AddCell(row, string.Empty, rowFormatting);

            // hidden: CostScheduleItemId (used for sync)
            AddCell(row, exportRow.CostScheduleItemId.ToString(), _hiddenColumnFormatting);
        }
    }

    /// <summary>
    /// Writes the "SUB TOTAL" row underneath the last data row.
    /// The QuotedTotal cell uses the XlFunc subtotal helper to produce a SUBTOTAL(109, ...) formula
    /// which respects the auto-filter and hidden-row state.
    /// Column order matches <see cref="SubcontractorRfqColumns.All"/>: A=Line, B=Item, C=Description,
    /// D=Quantity, E=EstQty (blank), F=Unit, G=QuotedRate (blank), H=QuotedTotal (formula), I=Comments (blank).
    /// </summary>
    private void WriteSubtotalRow(IXlSheet sheet, int exportRowCount)
    {
        var firstDataRowIndex = ExportRowOffset;
        // Data rows start right after the column header row. For example, 5 export rows occupy
        // zero-based rows 3 to 7, which Excel shows as rows 4 to 8.
        var lastDataRowIndex = firstDataRowIndex + exportRowCount - 1;

        // Written after all data rows, so it lands at zero-based row ExportRowOffset +
        // exportRowCount.
        using var subtotalRow = sheet.CreateRow();

        // A: Line, B: Item, C: Description (label), D: Quantity, E: EstQty, F: Unit, G: QuotedRate
        AddCell(subtotalRow, string.Empty, _subtotalRowFormatting);
        AddCell(subtotalRow, string.Empty, _subtotalRowFormatting);
        AddCell(subtotalRow, SubtotalLabel, _subtotalRowFormatting);
        AddCell(subtotalRow, string.Empty, _subtotalRowFormatting);
        AddCell(subtotalRow, string.Empty, _subtotalRowFormatting);
        AddCell(subtotalRow, string.Empty, _subtotalRowFormatting);
        AddCell(subtotalRow, string.Empty, _subtotalRowFormatting);

        // H: QuotedTotal — SUBTOTAL formula over the data range (currency-formatted)
        using (var cell = subtotalRow.CreateCell())
        {
            // FromLTRB takes left, top, right, bottom, giving the QuotedTotal column from the
            // first data row to the last.
            var range = XlCellRange.FromLTRB(SubcontractorRfqColumns.QuotedTotalColumnIndex, firstDataRowIndex,
                SubcontractorRfqColumns.QuotedTotalColumnIndex, lastDataRowIndex);
            cell.SetFormula(XlFunc.Subtotal(range, XlSummary.Sum, true));
            cell.ApplyFormatting(_subtotalCurrencyRowFormatting);
        }

        // I: Comments, J: hidden — trailing shaded cells
        AddCell(subtotalRow, string.Empty, _subtotalRowFormatting);
        AddCell(subtotalRow, string.Empty, _subtotalRowFormatting);
    }
}
