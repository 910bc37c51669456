/*
 * Applies a multi-column CSV paste from the clipboard to existing carbon profiles as one undoable
 * update. Sync parses the clipboard text and asks the user, in a modal dialog, to assign the
 * pasted columns to profile fields. It stops unless the dialog is confirmed, the model is valid
 * and a Name column is assigned. UpdateInternal then matches each pasted row to a target profile
 * by name. CreateUpdate turns each matched row into paired update and undo requests, and all the
 * pairs run as a single field update operation under the lock scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Helpers;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CarbonProfiles;
using Calretec.ExpertEstimation.ClientInfrastructure.Validation;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Features.Sync;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.Enums.Fields;
using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
using Calretec.ExpertEstimation.Client.ViewModels.CarbonProfiles.CopyPasteStrategies;
using Calretec.ExpertEstimation.Client.ViewModels.CarbonProfiles.Operations;
using Calretec.ExpertEstimation.Client.ViewModels.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.WebServices.CarbonProfiles;

namespace Calretec.ExpertEstimation.Client.ViewModels.CarbonProfiles.SyncStrategies;

/// <summary>
/// Tags the strategy with the CSV clipboard format. Sync reads the clipboard itself rather than
/// taking pasted cells from syncData.
/// </summary>
[SyncStrategy(ClipboardDataFormats.CsvFormat)]
public sealed class SyncMultipleColumnMultipleRow : SyncStrategy<SyncData<CarbonProfileItemViewModel>>
{
    private readonly IClientEventBroker _clientEventBroker;
    private readonly IModalDialogProvider _modalDialogProvider;
    private readonly UpdateCarbonProfileFieldOperation.Factory _operationFactory;
    private readonly MulticolumnCarbonProfileSyncModel.ModelFactory _multiColumnSyncModelFactory;
    private readonly IClipboardManager _clipboardManager;
    private readonly ICarbonProfilesProvider _provider;

    public SyncMultipleColumnMultipleRow(IClientEventBroker clientEventBroker,
        IModalDialogProvider modalDialogProvider,
        IClipboardManager clipboardManager,
        ICarbonProfilesProvider provider,
        UpdateCarbonProfileFieldOperation.Factory operationFactory,
        MulticolumnCarbonProfileSyncModel.ModelFactory multiColumnSyncModelFactory)
    {
        _clientEventBroker = clientEventBroker;
        _modalDialogProvider = modalDialogProvider;
        _operationFactory = operationFactory;
        _multiColumnSyncModelFactory = multiColumnSyncModelFactory;
        _clipboardManager = clipboardManager;
        _provider = provider;
    }

    public override void Sync(Guid lockScope, SyncData<CarbonProfileItemViewModel> syncData)
    {
        var content = _clipboardManager.GetCurrentClipboardContents().GetContent();
        var parsedCsvData = CsvParsing.ParseCsv(content.ClipboardText, content.ClipboardDataFormats);

        // Pasted rows must have the consistent, multiple cell count the parser checks for;
        // otherwise the paste is rejected before any dialog opens.
        if (!parsedCsvData.HasRowsWithConsistentMultipleCellCount)
            throw new InvalidOperationException(@"Clipboard data does not match paste definition.");

        var model = _multiColumnSyncModelFactory(syncData.Targets);
        var assignedData = _modalDialogProvider.ShowModal<SyncDataColumnAssignmentViewModel>(viewModel =>
        {
            viewModel.RefreshData(model, typeof(CarbonProfileField), parsedCsvData.ParsedCellsByRow, typeof(CarbonProfileItemViewModel), string.Format(Properties.Resources.UpdateFormattedExplanation, "Carbon Emission Profiles"));
        });

        // Any dialog result other than true ends the sync with no changes.
        if (assignedData != true) return;
        if (!model.IsValid) return;
        // A Name column is required because rows are matched to profiles only by name.
        if (GetColumn(model, "Name") == null) return;

        var items = syncData.Targets;

        ValidateAndUpdate.Execute(items, () =>
        {
            UpdateInternal(lockScope, items, model.Rows);
        });
    }

    /// <summary>
    /// Keeps the request and undo lists in the same order, one pair per matched row, and runs them
    /// as one operation so a single undo reverts the whole paste.
    /// </summary>
    private void UpdateInternal(Guid lockScope, CarbonProfileItemViewModel[] items, BindableCollection<RowPasteModel> rows)
    {
        var requests = new List<UpdateCarbonProfileFieldRequestDto>();
        var undoRequests = new List<UpdateCarbonProfileFieldRequestDto>();
        
        foreach (var row in rows)
        {
            var nameCell = row.FindCell(@"Name");
            if (nameCell == null) continue;
            
            // Matching ignores case under the current culture and takes the first profile with
            // that name. If two targets share a name, only the first is updated. Rows with no name
            // cell or no match are skipped.
            var carbonProfile = items.FirstOrDefault(item => string.Equals(item.Name, nameCell.Data, StringComparison.CurrentCultureIgnoreCase));
            if (carbonProfile == null) continue;

            CreateUpdate(carbonProfile, row, requests, undoRequests);
        }
        
        var operation = _operationFactory.Invoke(lockScope, requests.ToArray(), undoRequests.ToArray());
        
        // The handler is read straight after publishing, so a subscriber must fill it in during
        // the publish call.
        var operationHandlerRequest = new OperationHandlerClientRequest(lockScope);
        _clientEventBroker.PublishClientRequest(operationHandlerRequest);
        operationHandlerRequest.OperationHandler.Execute(operation);
    }

    /// <summary>
    /// Builds the update and undo request for one profile from one row. Name and None columns are
    /// skipped, and factor cells are gathered into one Factors array. Any other cell sets its field
    /// to the pasted text, while the undo records the item's current value. For example, cells Unit
    /// "t" and a factor column holding "2.5" give a request with Unit "t" and Factors [(factor,
    /// 2.5)]. The undo gets the current unit and that factor's previous value.
    /// </summary>
    private void CreateUpdate(CarbonProfileItemViewModel item, RowPasteModel row, ICollection<UpdateCarbonProfileFieldRequestDto> requests, ICollection<UpdateCarbonProfileFieldRequestDto> undoRequests)
    {
        var requestDto = new UpdateCarbonProfileFieldRequestDto(item.Id);
        var undoRequestDto = new UpdateCarbonProfileFieldRequestDto(item.Id);
        
        var factorValues = new List<CarbonProfileFactorValueDto>();
        var oldFactorValues = new List<CarbonProfileFactorValueDto>();

        foreach (var cell in row.Cells)
        {
            if (cell.ColumnName == "Name" || cell.ColumnName == "None")
                continue;

            var requestField = PasteSingleColumnMultipleRow.GetFieldInformation(cell.ColumnName, out var factorId);

            if (requestField == CarbonProfileField.Factors && factorId.HasValue)
            {
                var factorDto = BuildFactorValueDto(item, factorId, requestField, cell);
                factorValues.Add(factorDto.Item1);
                oldFactorValues.Add(factorDto.Item2);
            }
            else
            {
                requestDto.SetField(requestField, cell.Data);
                undoRequestDto.SetField(requestField, item.GetCurrentValue(requestField));
            }
        }
        
        // Factors is set only when at least one factor cell was present; otherwise the field stays
        // unset in both requests.
        if (factorValues.Count > 0)
        {
            requestDto.SetField(CarbonProfileField.Factors, factorValues.ToArray());
            undoRequestDto.SetField(CarbonProfileField.Factors, oldFactorValues.ToArray());
        }
        
        requests.Add(requestDto);
        undoRequests.Add(undoRequestDto);
    }

    /// <summary>
    /// Returns the new and old value of one factor cell as a pair, and throws for an unknown factor
    /// id. The old value is the item's current value for that factor, or null if the item has none.
    /// A blank or whitespace cell gives a new value built from the factor id alone. Any other text
    /// goes through the decimal conversion.
    /// </summary>
    private (CarbonProfileFactorValueDto, CarbonProfileFactorValueDto) BuildFactorValueDto(CarbonProfileItemViewModel item, Guid? factorId, CarbonProfileField field, CellPasteModel cell)
    {
        var factor = _provider.GetFactorById(factorId!.Value);

        if (factor == null) throw new ExpertEstimationException($"Carbon factor with ID {factorId} was not found");
        
        item.Factors.TryGetValue(factor.Id, out var oldFactorValue);
        var oldValue = oldFactorValue?.Value;
        
        if (string.IsNullOrWhiteSpace(cell.Data))
            return (new CarbonProfileFactorValueDto(factor.Id), new CarbonProfileFactorValueDto(factor.Id, oldValue));

        AssignmentInspector.CanConvertStringToDecimal(cell.Data, out var newValue);

        return (new CarbonProfileFactorValueDto(factor.Id, newValue), new CarbonProfileFactorValueDto(factor.Id, oldValue));
    }
    
    /// <summary>
    /// Returns the first column whose field name matches exactly and case-sensitively, or null when
    /// none does.
    /// </summary>
    private static ColumnPasteModel GetColumn(MulticolumnCarbonProfileSyncModel model, string fieldName)
    {
        return model.Columns.FirstOrDefault(column => column.FieldName == fieldName);
    }
}
