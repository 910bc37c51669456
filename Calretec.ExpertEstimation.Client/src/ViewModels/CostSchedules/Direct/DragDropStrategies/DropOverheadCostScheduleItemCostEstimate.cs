/*
 * Inserts overhead cost schedule data dropped onto a direct cost schedule item as that item's cost
 * estimate. The dropped overhead clipboard model is converted to a cost estimate clipboard model,
 * checked, and run through conflict resolution against the single target. The choices from that
 * step drive a chain of pastes: currencies, resources, global defines, take-off sets and matrices.
 * Their results feed one direct cost schedule paste request, which the injected factory turns into
 * an operation run by the handler obtained through the event broker. Invalid data or a null
 * conflict result returns before any of these paste calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Common;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.CostEstimate;
using Calretec.ExpertEstimation.Client.Features.DragAndDrop;
using Calretec.ExpertEstimation.Client.Providers;
using static Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct.Operations.PasteCostEstimateLinesOperation;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.CodeSets.Command;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.GlobalDefine;
using Calretec.ExpertEstimation.WebServices.Matrices;
using Calretec.ExpertEstimation.WebServices.TakeOffSets;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct.DragDropStrategies
{
    /// <summary>
    /// The attribute ties this strategy to drops carrying the combined CostEstimateLine and
    /// OverheadCostScheduleItem formats with the Insert operation. The generic arguments fix the
    /// target as a direct cost schedule item view model and the source as overhead drag-drop data.
    /// </summary>
    [DragDropStrategy(DragDropDataFormats.CostEstimateLine | DragDropDataFormats.OverheadCostScheduleItem,
                      DropOperation.Insert)]
    public class
        DropOverheadCostScheduleItemCostEstimate : DragDropStrategy<DropData<DirectCostScheduleItemViewModel,
            OverheadCostScheduleDragDropData>>
    {
        private readonly ICostScheduleCostEstimateConflictResolutionProcessor _conflictResolutionProcessor;
        private readonly ICurrencyProvider _currencyProvider;
        private readonly IClientEventBroker _clientEventBroker;
        private readonly IGlobalDefinesProvider _globalDefinesProvider;
        private readonly IGlobalDefineCommandService _globalDefineCommandService;
        private readonly IMatricesCommandService _matricesCommandService;
        private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;
        private readonly IPasteDataCheck _pasteDataCheck;
        /// <summary>
        /// Factory comes from the statically imported PasteCostEstimateLinesOperation and is
        /// invoked at the end of HandleDroppedData with the lock scope and the built paste request.
        /// </summary>
        private readonly Factory _pasteOperationFactory;
        private readonly IResourceProvider _resourceProvider;
        private readonly ITakeOffSetCommandService _takeOffSetCommandService;

        /// <summary>
        /// Only stores the dependencies, with no null checks, so a null dependency surfaces at its
        /// first use during a drop.
        /// </summary>
        public DropOverheadCostScheduleItemCostEstimate(Factory pasteOperationFactory,
            IClientEventBroker clientEventBroker, IGlobalDefinesProvider globalDefinesProvider,
            IPasteDataCheck pasteDataCheck, ICostScheduleCostEstimateConflictResolutionProcessor conflictResolutionProcessor, ICurrencyProvider currencyProvider, IResourceProvider resourceProvider, IGlobalDefineCommandService globalDefineCommandService, ITakeOffSetCommandService takeOffSetCommandService, IMatricesCommandService matricesCommandService, ICurrentProjectInformationProvider currentProjectInformationProvider)
        {
            _pasteOperationFactory = pasteOperationFactory;
            _clientEventBroker = clientEventBroker;
            _globalDefinesProvider = globalDefinesProvider;
            _pasteDataCheck = pasteDataCheck;
            _conflictResolutionProcessor = conflictResolutionProcessor;
            _currencyProvider = currencyProvider;
            _resourceProvider = resourceProvider;
            _globalDefineCommandService = globalDefineCommandService;
            _takeOffSetCommandService = takeOffSetCommandService;
            _matricesCommandService = matricesCommandService;
            _currentProjectInformationProvider = currentProjectInformationProvider;
        }

        /// <summary>
        /// The same lockScope goes both to the paste operation factory and to the client request
        /// that supplies the handler, so the operation and its handler share one scope.
        /// </summary>
        public override void HandleDroppedData(
            Guid lockScope,
            DropData<DirectCostScheduleItemViewModel, OverheadCostScheduleDragDropData> dropData)
        {
            var clipboardModel =
                CostEstimatePasteClipboardHelpers.CostEstimateFromOverheadCostScheduleClipboardModel(
                    dropData.SourceData.OverheadCostScheduleClipboardModel);

            // A null result means the overhead model could not be turned into cost estimate
            // clipboard data, which is treated as an error rather than an ignored drop.
            if (clipboardModel == null)
            {
                throw new InvalidOperationException("Clipboard data does not match paste definition.");
            }

            // When the check reports invalid data the drop returns without pasting anything.
            if (_pasteDataCheck.HasInvalidData(clipboardModel))
            {
                return;
            }

            // Runs before conflict resolution, so the processor compares resource names in the
            // form they will be pasted.
            if (_currentProjectInformationProvider.EnforceUpperCaseResourceNames)
            {
                ResourceClipboardDataUpdater.ResourceClipboardModelNamesToUpper(clipboardModel.ResourceScheduleDetails.Resources);
            }
            
            // The target is passed as a one-element array, and the per-target results below are
            // looked up by its Id.
            var conflictResults = _conflictResolutionProcessor.ResolveAnyConflicts(clipboardModel, new[] { dropData.Target.Model });

            // A null result stops the drop before any resources or other data are pasted.
            if (conflictResults == null)
            {
                return;
            }

            // These three calls rewrite resource ids in the original overhead model held by the
            // drop data, not in the converted clipboardModel, so its schedule items, matrices and
            // resource details point at the project resources chosen during conflict resolution.
            ClipboardItemResourceIdReplacer.MapPastedResourceIdToProjectResourceId(
                conflictResults.UsedProjectResources,
                dropData.SourceData.OverheadCostScheduleClipboardModel.CostScheduleItems);

            ClipboardItemResourceIdReplacer.MapPastedResourceIdToProjectResourceId(
                conflictResults.UsedProjectResources,
                dropData.SourceData.OverheadCostScheduleClipboardModel.Matrices);

            ClipboardItemResourceIdReplacer.UpdateClipboardModelReferencedResourceIds(
                dropData.SourceData.OverheadCostScheduleClipboardModel.ResourceScheduleDetails,
                conflictResults);

            // This empty list is the fallback. CodeSets is an empty list when code set allocations
            // are excluded or the clipboard has no code schedule details.
            var codeSetPasteRequests = new List<CodeSetPasteRequest>();

            var codeSetPasteContext = new CodeSetsPasteContext
            {
                CodeSets = conflictResults.IncludeCodeSetAllocations
                    ? clipboardModel.CodeScheduleDetails?.CodeSets.Select(i => new CodeSetPasteRequest
                    {
                        CodeSet = i
                    }).ToList() ?? codeSetPasteRequests
                    : codeSetPasteRequests
            };

            var targetCalculationMode = dropData.Target.Model.CostEstimateSummary.CostEstimateCalculationMode;

            // The mode is the one picked during conflict resolution for this target, else the
            // target's own mode.
            if (!conflictResults.CostEstimateCalculationMode.TryGetValue(
                  dropData.Target.Model.Id,
                  out var calculationMode))
            {
                calculationMode = targetCalculationMode;
            }

            // GetValueOrDefault returns the default value when conflict resolution recorded
            // nothing for this target's Id.
            var reflectQuantityChange = conflictResults.ApplyProrata.GetValueOrDefault(dropData.Target.Model.Id);
            var replaceExistingCostEstimate = conflictResults.ReplaceExistingCostEstimate.GetValueOrDefault(dropData.Target.Model.Id);

            // The request carries exactly one parent entry, the drop target, with the mode and
            // flags resolved above.
            var operationParentData = new PasteCostEstimateIntoParent
            {
                ParentId = dropData.Target.Model.Id,
                ConvertEstimateToMode = calculationMode,
                ReflectQuantityChange = reflectQuantityChange,
                ReplaceExistingCostEstimate = replaceExistingCostEstimate,
            };

            // Pasted currencies are updated before the resources are pasted.
            if (conflictResults.Currencies.Any())
            {
                _currencyProvider.UpdatePastedCurrencies(conflictResults.Currencies);
            }

            // The response provides the two lookups built next: inserted resources and new ids by
            // pasted id.
            var resourcePasteResponse =
                _resourceProvider.PasteResources(conflictResults.Resources, conflictResults.Globals, conflictResults.TakeOffs, conflictResults.Templates, codeSetPasteContext, null);

            // Keeps only entries whose key differs from the inserted name. For example, a pasted
            // "PIPE" inserted as "PIPE 2" yields "PIPE" -> "PIPE 2", while a name kept unchanged
            // is left out.
            var renamedResourcesDuringPaste =
                resourcePasteResponse.InsertedResources.Where(r => r.Key != r.Value.Name)
                    .ToDictionary(k => k.Key, v => v.Value.Name);

            // Copies the pasted-to-new resource id mapping into a dictionary for the final paste
            // request.
            var resourceIdUpdateLookup =
                resourcePasteResponse.NewResourceIdByPastedResourceId.ToDictionary(k => k.Key, v => v.Value);

            // A null or empty Globals list skips the call. Otherwise the request uses the
            // provider's current global define list id and version.
            if (conflictResults.Globals != null && conflictResults.Globals.Any())
            {
                _globalDefineCommandService.PasteGlobalDefines(new PasteGlobalDefinesRequest
                {
                    GlobalDefineListId = _globalDefinesProvider.GlobalDefinesListId,
                    GlobalDefineListVersion = _globalDefinesProvider.Version,
                    GlobalDefinePasteRequests = conflictResults.Globals
                });
            }

            // A null or empty TakeOffs list skips pasting take-off sets.
            if (conflictResults.TakeOffs != null && conflictResults.TakeOffs.Any())
            {
                _takeOffSetCommandService.PasteTakeOffSets(new PasteTakeOffSetsRequest
                {
                    TakeOffSetPasteRequests = conflictResults.TakeOffs
                });
            }

            // Matrices are pasted and updated only when both lists are non-null. If either is
            // null, both the paste and the update are skipped. Each half carries the renamed
            // resources so matrix references use the names the resources received.
            if (conflictResults.MatricesToPaste != null && conflictResults.MatricesToUpdate != null)
            {
                var matrixPasteResponse = _matricesCommandService.PasteAndUpdateMatrices(new PasteAndUpdateMatricesRequest
                {
                    PasteRequest = new MatricesPasteRequestDto
                    {
                        GlobalDefineResolutions = conflictResults.Globals,
                        TakeOffSetResolutions = conflictResults.TakeOffs,
                        RenamedResourcesDuringPaste = renamedResourcesDuringPaste,
                        Matrices = conflictResults.MatricesToPaste
                    },
                    UpdateRequest = new MatricesPasteRequestDto
                    {
                        GlobalDefineResolutions = conflictResults.Globals,
                        TakeOffSetResolutions = conflictResults.TakeOffs,
                        RenamedResourcesDuringPaste = renamedResourcesDuringPaste,
                        Matrices = conflictResults.MatricesToUpdate
                    }
                });

                // Matrix lookups are added to the code set context only when a response comes
                // back. Otherwise the context holds just the code set requests.
                if (matrixPasteResponse != null)
                {
                    codeSetPasteContext.PopulateMatrixLookups(matrixPasteResponse, conflictResults.MatricesToUpdate);
                }
            }

            // Gathers the cost estimate, the single parent entry, every resolution list, both
            // resource lookups and the code set context. SourceParentQuantity and
            // SourceCostEstimateParentId come from the clipboard's own cost estimate.
            var clipboardGridDataDto = new Calretec.ExpertEstimation.WebServices.DirectCostSchedule.DirectCostScheduleCostEstimatePasteRequest
            {
                CostEstimate = clipboardModel.CostEstimate,
                ScheduleItems = new List<PasteCostEstimateIntoParent>
                {
                    operationParentData
                },
                GlobalDefineResolutions = conflictResults.Globals,
                ResourceCurrenciesToUpdate = conflictResults.Currencies,
                TakeOffSetResolutions = conflictResults.TakeOffs,
                SourceParentQuantity = clipboardModel.CostEstimate.ParentQuantity,
                RenamedResourcesDuringPaste = renamedResourcesDuringPaste,
                ResourceIdUpdateLookup = resourceIdUpdateLookup,
                CodeSetsPasteContext = codeSetPasteContext,
                SourceCostEstimateParentId = clipboardModel.ParentId,
                Source = clipboardModel.Source,
            };

            // The factory only builds the operation here; nothing runs until Execute below.
            var operation = _pasteOperationFactory.Invoke(
                lockScope,
                clipboardGridDataDto);

            // OperationHandler is read right after publishing, so this code relies on the broker
            // call filling it in before PublishClientRequest returns.
            var operationRequest = new OperationHandlerClientRequest(lockScope);

            _clientEventBroker.PublishClientRequest(operationRequest, true);

            operationRequest.OperationHandler.Execute(operation);
        }
    }
}
