/*
 * Pastes tab-separated or CSV clipboard text with several columns and rows as new overhead cost
 * schedule lines. The parsed cells are shown in a modal column-assignment dialog, which fills a
 * shared paste model and marks confirmation through a callback. If resource property columns were
 * mapped, those resources are built from the first selected row for each name and pasted through
 * conflict resolution. The row cells are then renamed to the names the resources were stored
 * under. Each row then becomes an insert plus field changes in one operation builder, run by a
 * handler fetched from the event broker under the caller's lock scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Common;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Resource;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.Providers.CostSchedule;
using Calretec.ExpertEstimation.Client.ViewModels.CopyPaste;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ClipboardModel;
using DevExpress.Data.Extensions;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead.CopyPasteStrategies
{
    /// <summary>
    /// Chosen for the multiple-column, multiple-row clipboard format through the attribute; the
    /// ContextDescription from IHavePasteContextDescription is passed unchanged to the column
    /// assignment dialog.
    /// </summary>
    [PasteStrategy(ClipboardDataFormats.MultipleColumnMultipleRow)]
    public class PasteMultipleColumnMultipleRow : PasteStrategy<PasteData<OverheadCostScheduleItemViewModel>>, IHavePasteContextDescription
    {
        private readonly IClientEventBroker _clientEventBroker;
        private readonly IModalDialogProvider _modalDialogProvider;
        private readonly IUserSettingsProvider _userSettingsProvider;
        private readonly CostScheduleItemSpecialPasteOperation.Factory _insertOperationFactory;
        /// <summary>
        /// Builds the paste model from the user column names keyed by id, so user-defined columns
        /// can be offered as paste targets alongside the built-in fields.
        /// </summary>
        private readonly MulticolumnOverheadScheduleLinePasteModel.ModelFactory _multiColumnOverheadScheduleFactory;
        private readonly IUserColumnsProvider _userColumnsProvider;
        private readonly IResourceProvider _resourceProvider;
        /// <summary>
        /// Resolves clashes between pasted resources and existing ones; a null result is treated as
        /// a cancelled resource update.
        /// </summary>
        private readonly IAllResourceConflictResolutionProcessor _conflictResolutionProcessor;
        private readonly ICurrencyProvider _currencyProvider;
        private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;

        public PasteMultipleColumnMultipleRow(IClientEventBroker clientEventBroker,
            IModalDialogProvider modalDialogProvider,
            IUserSettingsProvider userSettingsProvider,
            CostScheduleItemSpecialPasteOperation.Factory insertOperationFactory,
            MulticolumnOverheadScheduleLinePasteModel.ModelFactory multiColumnOverheadScheduleFactory,
            IUserColumnsProvider userColumnsProvider, 
            IResourceProvider resourceProvider, 
            IAllResourceConflictResolutionProcessor conflictResolutionProcessor,
            ICurrencyProvider currencyProvider,
            ICurrentProjectInformationProvider currentProjectInformationProvider)
        {
            _clientEventBroker = clientEventBroker;
            _modalDialogProvider = modalDialogProvider;
            _userSettingsProvider = userSettingsProvider;
            _insertOperationFactory = insertOperationFactory;
            _multiColumnOverheadScheduleFactory = multiColumnOverheadScheduleFactory;
            _userColumnsProvider = userColumnsProvider;
            _resourceProvider = resourceProvider;
            _conflictResolutionProcessor = conflictResolutionProcessor;
            _currencyProvider = currencyProvider;
            _currentProjectInformationProvider = currentProjectInformationProvider;
        }

        public string ContextDescription { get; set; }

        /// <summary>
        /// Nothing is inserted unless the data is consistent, the dialog returns true, any resource
        /// update succeeds, the model is valid and the confirm callback ran.
        /// </summary>
        public override void Paste(Guid lockScope, PasteData<OverheadCostScheduleItemViewModel> pasteData)
        {
            var parsedCsvData = CsvParsing.ParseCsv(pasteData.ClipboardText, pasteData.Format);

            // Single-column or ragged rows are rejected here with an exception rather than a user
            // alert.
            if (!parsedCsvData.HasRowsWithConsistentMultipleCellCount)
            {
                throw new InvalidOperationException("Clipboard data does not match paste definition.");
            }
            var model = _multiColumnOverheadScheduleFactory(_userColumnsProvider.ScheduleUserColumnNamesById);
            // Set only by the dialog's confirm callback, then overwritten by the outcome of the
            // resource update when resource columns are mapped.
            var continueWithPaste = false;
            var result = _modalDialogProvider.ShowModal<PasteDataColumnAssignmentViewModel>(v =>
            {
                v.RefreshData(model, new[] { typeof(OverheadCostScheduleItemFields), typeof(SpecialPasteResourceProperties) }, parsedCsvData.ParsedCellsByRow, typeof(OverheadCostScheduleItemDataModel), ContextDescription, () =>
                {
                    continueWithPaste = true;
                });
            });

            // A null result from a closed dialog and an explicit false both end the paste with no
            // changes.
            if (result.GetValueOrDefault() != true)
            {
                return;
            }

            // Updating the Resource Name Paste Column to Uppercase if Enforce Uppercase setting is active.
            if (_currentProjectInformationProvider.EnforceUpperCaseResourceNames)
            {
                // Runs before TryProcessResourceUpdates, so the resource names it reads and the
                // names written to lines are already converted.
                ResourceClipboardDataUpdater.ResourceNamePasteColumnsToUpper(OverheadCostScheduleItemFields.ResourceName.ToString(), model.Columns);
            }

            if (model.ContainsResourceUpdates)
            {
                // Resources are pasted before any schedule line is inserted, so the refreshed name
                // lookup below already holds the new resources when the lines are built.
                var resourceUpdateSuccess = TryProcessResourceUpdates(model);
                continueWithPaste = resourceUpdateSuccess;
                if (resourceUpdateSuccess)
                {
                    // Replaces the paste data's resource lookup with the provider's current local
                    // resources keyed by name.
                    pasteData.Resources.UpdateFrom(_resourceProvider.GetLocalResourcesByName().ToDictionary(k => k.Key, val => val.Value));
                }
                else
                {
                    Alert.OfWarning("Paste Cancelled", "Paste was interrupted due to Resource updates being cancelled.");
                    return;
                }
            }

            // Used both to recognise user column cells and to turn their names into column ids.
            var userColumnIdByName = _userColumnsProvider.ScheduleUserColumnIdsByName;

            if (model.IsValid && continueWithPaste)
            {
                // The builder is given the cost estimate mode permitted by the user settings and
                // collects all inserts and changes for a single operation.
                var builder = new CostScheduleItemSpecialPasteOperationBuilder(_userSettingsProvider.GetPermittedCostEstimateMode(ces => ces.Options.CostEstimateOptions.CostScheduleEstimateMode), _insertOperationFactory);

                for (int row = 0; row < model.Rows.Count; row++)
                {
                    var lineId = Guid.NewGuid();
                    builder.Insert(lineId, pasteData.InsertAtLineNumber + row);
                    var rowModel = model.Rows[row];
                    // Quantity rule: a blank quantity cell is dropped so it sets nothing, and a
                    // non-blank quantity is also dropped when the row has a non-blank formula, so
                    // the formula wins.
                    var cqPasteModel = rowModel.FindCell(OverheadCostScheduleItemFields.Quantity.ToString());
                    if (cqPasteModel != null)
                    {
                        if (string.IsNullOrWhiteSpace(cqPasteModel.Data))
                        {
                            rowModel.Cells.Remove(cqPasteModel);
                        }
                        else
                        {
                            var formulaPasteModel = rowModel.FindCell(OverheadCostScheduleItemFields.Formula.ToString());
                            if (formulaPasteModel != null && !(string.IsNullOrWhiteSpace(formulaPasteModel.Data)))
                            {
                                rowModel.Cells.Remove(cqPasteModel);
                            }
                        }
                    }

                    foreach (var cell in rowModel.Cells)
                    {
                        // Cells whose column maps to no known field, such as resource property
                        // columns, add no change.
                        var fieldEnum = GetFieldEnum(cell.ColumnName, userColumnIdByName);
                        if (fieldEnum != OverheadCostScheduleItemFields.None)
                        {
                            var fieldValue = GetFieldValue(fieldEnum, cell.ColumnName, cell.Data, userColumnIdByName);
                            // An empty cell takes the field's default value when one is defined;
                            // otherwise the empty text is passed on.
                            if (cell.Column.Field.DefaultValue != null && cell.Data.IsNullOrEmpty())
                            {
                                fieldValue = cell.Column.Field.DefaultValue;
                            }

                            builder.AddChange(lineId, fieldEnum, fieldValue);
                        }
                    }
                }

                // All rows go into one operation under the lock scope.
                var operation = builder.GetOperation(lockScope);
                var request = new OperationHandlerClientRequest(lockScope);

                // The handler is read from the request after publishing, so a subscriber is
                // expected to set OperationHandler during the publish call.
                _clientEventBroker.PublishClientRequest(request);
                request.OperationHandler.Execute(operation);
            }
        }

        /// <summary>
        /// For user columns the value is a pair of column id and the raw cell text; every other
        /// field receives the raw text as it is.
        /// </summary>
        private object GetFieldValue(OverheadCostScheduleItemFields field, string fieldString, string value, IReadOnlyDictionary<string, Guid> userDefinedColumnsByName)
        {
            return field == OverheadCostScheduleItemFields.UserColumnValue
                ? new KeyValuePair<Guid, object>(userDefinedColumnsByName[fieldString], value)
                : (object)value;
        }

        /// <summary>
        /// User column names are checked first, so a user column named like a built-in field is
        /// pasted as a user column value; names matching neither give None.
        /// </summary>
        private OverheadCostScheduleItemFields GetFieldEnum(string field, IReadOnlyDictionary<string, Guid> userDefinedColumnsByName)
        {
            return userDefinedColumnsByName.ContainsKey(field)
                ? OverheadCostScheduleItemFields.UserColumnValue
                : Enum.TryParse(field, out OverheadCostScheduleItemFields parsedField)
                    ? parsedField
                    : OverheadCostScheduleItemFields.None;
        }

        /// <summary>
        /// Creates resources from the mapped resource columns and pastes them, returning false on a
        /// missing name column, cancelled conflict resolution or any exception.
        /// </summary>
        private bool TryProcessResourceUpdates(MulticolumnOverheadScheduleLinePasteModel model)
        {
            // The column mapped to the ResourceName field is the one read as the resource name.
            var resourceColumnName = Enum.GetName(typeof(OverheadCostScheduleItemFields), OverheadCostScheduleItemFields.ResourceName);
            // FindIndex yields -1 when no column is mapped to ResourceName.
            var resourceNameColumnIndex = model.Columns.FindIndex(column => column.FieldName == resourceColumnName);
            if (resourceNameColumnIndex == -1)
            {
                Alert.OfError("Missing Resource Name column", "Resource Name was not found in the pasted Resource Data.");
                return false;
            }

            // Despite its name, this maps each selected row's number to its non-blank resource
            // name; blank names create no resource.
            var lineCountByResourceName = new Dictionary<int, string>();
            
            foreach (var row in model.Rows)
            {
                if (row.IsSelected)
                {
                    var resourceName = row.Cells[resourceNameColumnIndex].Data;
                    if (resourceName.IsNotNullOrWhiteSpace())
                    {
                        lineCountByResourceName.Add(row.RowNumber, resourceName);
                    }
                }
            }

            // Keeps the lowest row number for each distinct name; with "Crane" on rows 2 and 5 the
            // result is Crane → 2, so the first occurrence supplies the properties.
            var maxCountByResourceName = lineCountByResourceName.GroupBy(r => r.Value).ToDictionary(k => k.Key, v => v.OrderBy(kvp => kvp.Key).First().Key);

            var resources = new List<ResourceClipboardModel>();
            // Only columns whose field name matches a SpecialPasteResourceProperties name are read
            // as resource properties.
            var resourcePropertyColumnsForImport = model.Columns.Where(c => Enum.GetNames(typeof(SpecialPasteResourceProperties)).Any(n => n == c.FieldName)).ToArray();
            var baseCurrency = _currencyProvider.GetProjectBaseCurrency();
            var resourceIdByName = new Dictionary<string, Guid>();
            foreach (var resource in maxCountByResourceName)
            {

                // The project base currency is the default and is replaced when a currency code
                // column is mapped.
                var resourceClipboardModel = new ResourceClipboardModel() { Id = Guid.NewGuid(), Name = resource.Key, CurrencyCode = baseCurrency };
                // Temporary ids are kept by name so that rows can be matched later to the ids the
                // paste returns.
                resourceIdByName.Add(resourceClipboardModel.Name, resourceClipboardModel.Id);
                foreach (var resourceColumn in resourcePropertyColumnsForImport)
                {
                    if (Enum.TryParse(resourceColumn.FieldName, out SpecialPasteResourceProperties columnProperty))
                    {
                        // The row number kept above is used as the index into the column's cells.
                        var columnValue = resourceColumn.Cells[resource.Value].Data;
                        switch (columnProperty)
                        {
                            case SpecialPasteResourceProperties.ResourceDescription:
                                resourceClipboardModel.Description = columnValue;
                                break;
                            case SpecialPasteResourceProperties.ResourceFolderPath:
                                resourceClipboardModel.FolderPath = columnValue;
                                break;
                            case SpecialPasteResourceProperties.ResourceUnit:
                                resourceClipboardModel.Unit = columnValue;
                                break;
                            case SpecialPasteResourceProperties.ResourceBaseRate:
                                // Text that does not parse as a decimal gives a null base rate
                                // instead of failing the paste.
                                resourceClipboardModel.BaseRate = decimal.TryParse(columnValue, out var baseRateConverted)
                                    ? baseRateConverted
                                    : (decimal?)null;
                                break;
                            case SpecialPasteResourceProperties.ResourceState:
                                // Unparsable state text leaves State at its existing value.
                                if(!Enum.TryParse<ResourceState>(columnValue, out var stateConverted))
                                {
                                    break;
                                }
                                resourceClipboardModel.State = stateConverted;
                                break;
                            case SpecialPasteResourceProperties.ResourceSubcontractorSupplier:
                                resourceClipboardModel.Supplier = columnValue;
                                break;
                            case SpecialPasteResourceProperties.ResourceCurrencyCode:
                                resourceClipboardModel.CurrencyCode = columnValue;
                                break;
                        }
                    }
                }
                resources.Add(resourceClipboardModel);
            }

            // The resources are wrapped as a clipboard from an external source with an empty
            // project id and no take-off sets, templates or dependencies, so only resources are
            // considered.
            var clipboardObject = new ResourceScheduleClipboardModel
            {
                ProjectId = Guid.Empty,
                TakeOffSets = new TakeOffSetClipboardModel[] { },
                ProjectName = "External Data Source",
                ResourceScheduleDetails = new ResourceScheduleDetailsClipboardModel
                {
                    Resources = resources,
                    Templates = new List<ResourceTemplateClipboardModel>()
                },
                FirstLevelResourceNamesById = resources.ToDictionaryWithCapacity(k => k.Id, v => v.Name),
                ResourceTakeOffReferenceDependencies = new Dictionary<string, HashSet<string>>()
            };

            // A single conflict resolution pass over all resources; null makes Paste show the
            // cancellation warning.
            var conflictResults = _conflictResolutionProcessor.ResolveAnyConflicts(clipboardObject, ResolutionScope.OneClip);
            if (conflictResults == null)
            {
                return false;
            }

            try
            {
                // Only the resolved resources are pasted; the global define, take-off set,
                // template and code set arguments are empty.
                var result = _resourceProvider.PasteResources(conflictResults.Resources,
                    new GlobalDefinePasteRequestDto[] { },
                    new TakeOffSetPasteRequest[] { },
                    new List<ResourceTemplatePasteRequest>(),
                    new CodeSetsPasteContext()
                    );

                // Renaming Resources to match the existing instance for selected Rows
                foreach (var row in model.Rows)
                {
                    if (row.IsSelected)
                    {
                        var rowResourceName = row.Cells[resourceNameColumnIndex].Data;
                        // The name must map to a temporary id that the paste reported as remapped;
                        // otherwise the cell stays as typed.
                        if (!rowResourceName.IsNullOrWhiteSpace() &&
                            resourceIdByName.TryGetValue(rowResourceName, out var resourceId) && !resourceId.IsEmpty() &&
                            result.NewResourceIdByPastedResourceId.ContainsKey(resourceId))
                        {
                            var newResourceId = result.NewResourceIdByPastedResourceId[resourceId];
                            var insertedResource = result.InsertedResources.Values.FirstOrDefault(r => r.Id == newResourceId);
                            if (insertedResource != null && rowResourceName != insertedResource.Name)
                            {
                                row.Cells[resourceNameColumnIndex].Data = insertedResource.Name;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                return false;

            }
            

            // Reached only when the resources were pasted and the row names were updated.
            return true;
        }
    }
}
