using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Services.Subcontractor;
using Calretec.ExpertEstimation.Client.ViewModels.SubcontractorComparison.SubcontractorDetails;
using Calretec.ExpertEstimation.Client.ViewModels.Sync;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Serilog;

namespace Calretec.ExpertEstimation.Client.Features.ExcelExport.Subcontractor;

/// <summary>
/// Orchestrates the import of a filled RFQ .xlsx file. Takes raw cell data from an already-imported
/// spreadsheet, filters the rows to stage, and creates a <see cref="MultiColumnRfqSyncModel"/>
/// for reviewing them. Confirmed rows are applied through <see cref="SubcontractorRfqFieldMapper"/>.
/// </summary>
public class SubcontractorRfqImporter : ISubcontractorRfqImporter
{
    private readonly MultiColumnRfqSyncModel.ModelFactory _modelFactory;

    // the third row is the column header row for the RFQ workbook
    private const int HeaderRowIndex = 2;

    public SubcontractorRfqImporter(MultiColumnRfqSyncModel.ModelFactory modelFactory)
    {
        _modelFactory = modelFactory;
    }

    /// <summary>
    /// Selects the rows of a previously imported RFQ workbook and creates a <see cref="MultiColumnRfqSyncModel"/> to review them.
    /// </summary>
    /// <param name="rawCells">All rows read from the workbook.</param>
    /// <param name="existingItems">The current detail items for the subcontractor being synced, used to resolve rows to items.</param>
    public RfqImportResponse Import(
        string[][] rawCells,
        IEnumerable<SubcontractorDetailsItemViewModel> existingItems,
        string quantityFieldHeader)
    {
        // With fewer than three rows the column header row is absent, so there is nothing to
        // stage.
        if (rawCells is null || rawCells.Length <= HeaderRowIndex)
        {
            return RfqImportResponse.Fail("The selected spreadsheet is empty.");
        }

        var headerRow = rawCells[HeaderRowIndex];
        // Headers are compared after trimming, as an calvetro, case-sensitive match. The staged rows
        // below start with the header row itself. When quantityFieldHeader names the exported
        // Quantity column, heading rows, which carry no quantity, are dropped.
        var quantityColIndex = headerRow.FindIndex(c => c?.Trim() == quantityFieldHeader);

        // the header row and all following rows that have data, we only want rows where the quantity exists
        var rows = rawCells.Skip(HeaderRowIndex)
            .Where(row => !row.All(string.IsNullOrWhiteSpace))
            .Where(row => quantityColIndex < 0 || !string.IsNullOrWhiteSpace(row.ElementAtOrDefault(quantityColIndex)?.Trim()))
            .ToArray();

        try
        {
            // Only model creation is guarded here. A failure is logged and returned as a failed
            // response instead of being thrown.
            var model = _modelFactory();
            model.ExistingItems = existingItems.ToList();
            return RfqImportResponse.Ok(rows, model);
        }
        catch (Exception exception)
        {
            Log.Error(exception, "[SubcontractorRfqImporter] Unexpected error during RFQ import.");
            return RfqImportResponse.Fail($"Unexpected error during RFQ import: {exception.Message}");
        }
    }

    /// <summary>
    /// Applies the selected rows of <paramref name="model"/> back onto the corresponding
    /// <paramref name="target"/> item VMs. Call after the user has reviewed and confirmed the changes.
    /// </summary>
    public void ApplyToItems(
        MultiColumnRfqSyncModel model,
        SubcontractorDetailsViewModel target)
    {
        // Only rows the user left selected and that hold data are applied. Rows that resolve to no
        // existing item are skipped without error.
        foreach (var row in model.Rows.Where(row => row.IsSelected && !row.IsEmpty()))
        {
            var item = model.TryResolveItem(row);
            if (item is null)
                continue;

            SubcontractorRfqFieldMapper.ApplyFields(row, item);
        }
    }
}
