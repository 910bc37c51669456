/*
 * Pastes a copied cost estimate in a fixed order. It checks the clipboard data and picks the
 * eligible target items, then has conflicts with the project resolved. Next it sends the
 * supporting data through several command services: carbon profiles, resources, global defines,
 * take-off sets and matrices. Last, it hands one paste operation to the screen's operation
 * handler. The resource paste returns renamed names and new ids, which the matrix paste and the
 * final request carry, so resources must go before them. Each early return happens before any of
 * these paste calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Common;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.CostEstimate;
using Calretec.ExpertEstimation.Client.HelperServices.CostEstimates;
using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.CodeSets.Command;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;
using Calretec.ExpertEstimation.WebServices.GlobalDefine;
using Calretec.ExpertEstimation.WebServices.Matrices;
using Calretec.ExpertEstimation.WebServices.TakeOffSets;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct.CopyPasteStrategies
{
    /// <summary>
    /// Pastes a copied cost estimate into the estimates of the selected direct schedule items:
    /// conflicts with the project are resolved first, then the resources, defines, take-off sets,
    /// matrices and carbon profiles the estimate needs are pasted, and the lines go in as one
    /// reversible operation. Subclasses say where the copied estimate is read from.
    /// </summary>
    public abstract class PasteCostEstimateLinesBaseStrategy<TPasteData> : PasteStrategy<TPasteData>
        where TPasteData : PasteData<DirectCostScheduleItemViewModel>
    {
        /// <summary>
        /// Pastes the resolved resources, globals, take-offs and templates, and reports the names
        /// and ids they end up with.
        /// </summary>
        private readonly IResourceProvider _resourceProvider;
        private readonly IClientEventBroker _clientEventBroker;
        /// <summary>
        /// Builds the operation from the lock scope and the final request; the operation is what
        /// reaches the screen's handler.
        /// </summary>
        private readonly PasteCostEstimateLinesOperation.Factory _pasteOperationFactory;
        /// <summary>
        /// Compares the clipboard with the project and the targets, and returns the choices
        /// everything after it follows.
        /// </summary>
        private readonly ICostScheduleCostEstimateConflictResolutionProcessor _conflictResolutionProcessor;
        private readonly IGlobalDefineCommandService _globalDefineCommandService;
        private readonly IMatricesCommandService _matricesCommandService;
        private readonly ITakeOffSetCommandService _takeOffSetCommandService;
        private readonly IGlobalDefinesProvider _globalDefinesProvider;
        private readonly ICurrencyProvider _currencyProvider;
        /// <summary>
        /// Decides whether the clipboard content is usable at all.
        /// </summary>
        private readonly IPasteDataCheck _pasteDataCheck;
        /// <summary>
        /// Tells which item states forbid a new estimate.
        /// </summary>
        private readonly ICostEstimateClientHelperService _costEstimateClientHelperService;
        private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;
        private readonly ICarbonProfileCommandService _carbonProfileCommandService;

        protected PasteCostEstimateLinesBaseStrategy(
            IResourceProvider resourceProvider,
            IClientEventBroker clientEventBroker,
            PasteCostEstimateLinesOperation.Factory pasteOperationFactory,
            ICostScheduleCostEstimateConflictResolutionProcessor conflictResolutionProcessor,
            IGlobalDefineCommandService globalDefineCommandService,
            IMatricesCommandService matricesCommandService,
            ITakeOffSetCommandService takeOffSetCommandService,
            IGlobalDefinesProvider globalDefinesProvider,
            ICurrencyProvider currencyProvider,
            IPasteDataCheck pasteDataCheck,
            IClipboardManager clipboardManager,
            ICostEstimateClientHelperService costEstimateClientHelperService,
            ICurrentProjectInformationProvider currentProjectInformationProvider,
            ICarbonProfileCommandService carbonProfileCommandService)
        {
            _resourceProvider = resourceProvider;
            _clientEventBroker = clientEventBroker;
            _pasteOperationFactory = pasteOperationFactory;
            _conflictResolutionProcessor = conflictResolutionProcessor;
            _globalDefineCommandService = globalDefineCommandService;
            _matricesCommandService = matricesCommandService;
            _takeOffSetCommandService = takeOffSetCommandService;
            _globalDefinesProvider = globalDefinesProvider;
            _currencyProvider = currencyProvider;
            _pasteDataCheck = pasteDataCheck;
            // Kept for subclasses, which read the copied estimate from it.
            ClipboardManager = clipboardManager;
            _costEstimateClientHelperService = costEstimateClientHelperService;
            _currentProjectInformationProvider = currentProjectInformationProvider;
            _carbonProfileCommandService = carbonProfileCommandService;
        }

        /// <summary>
        /// Available to subclasses so their GetEstimateClipboardModel can read the clipboard.
        /// </summary>
        protected IClipboardManager ClipboardManager { get; }

        /// <summary>
        /// The copied cost estimate, or null when the clipboard holds none.
        /// </summary>
        protected abstract CostEstimateClipboardModel GetEstimateClipboardModel();

        /// <summary>
        /// The lock scope goes into the operation and into the handler request, so the paste runs
        /// under the screen's locks.
        /// </summary>
        public override void Paste(Guid lockScope, TPasteData pasteData)
        {
            var clipboardModel = GetEstimateClipboardModel();
            // A missing estimate means the strategy was chosen for the wrong clipboard content, so
            // it throws instead of returning quietly.
            if (clipboardModel == null)
            {
                throw new InvalidOperationException("Clipboard data does not match paste definition.");
            }

            // Invalid data ends the paste silently here; any message is up to the check itself.
            if (_pasteDataCheck.HasInvalidData(clipboardModel))
            {
                return;
            }

            // Only standard items with a quantity whose state and lock allow a new estimate take
            // the paste.
            var targets = (pasteData.Targets ?? new DirectCostScheduleItemViewModel[0])
                .Where(target => target.IsStandard && target.Quantity != null && !target.IsLocked &&
                                 !_costEstimateClientHelperService.IsReadOnlyForState(target.Model.ItemState))
                .ToArray();
            // For example, of three selected items where one is locked and one has no quantity,
            // only the third is kept. With none left, nothing happens.
            if (!targets.Any())
            {
                return;
            }

            // Names are uppercased before conflict resolution, so conflicts are checked against
            // the names that will be stored.
            if (_currentProjectInformationProvider.EnforceUpperCaseResourceNames)
            {
                // The names are changed in place in the clipboard model, so every later step sees
                // the uppercased names.
                ResourceClipboardDataUpdater.ResourceClipboardModelNamesToUpper(clipboardModel.ResourceScheduleDetails.Resources);
            }

            // The item models are passed so that conflict resolution can decide per item about
            // mode, prorata and replacement.
            var conflictResults = _conflictResolutionProcessor.ResolveAnyConflicts(clipboardModel,
                targets.Select(target => (ICostScheduleItemDataModel)target.Model).ToArray());
            if (conflictResults == null)
            {
                // A null result stops the paste before anything is sent to the project.
                return;
            }

            // Pasted resource ids are swapped for the project resources chosen in conflict
            // resolution, first in the matrices and then in the resource schedule details, before
            // either is sent.
            ClipboardItemResourceIdReplacer.MapPastedResourceIdToProjectResourceId(conflictResults.UsedProjectResources, clipboardModel.Matrices);
            ClipboardItemResourceIdReplacer.UpdateClipboardModelReferencedResourceIds(clipboardModel.ResourceScheduleDetails, conflictResults);

            // The code sets are empty unless conflict resolution chose to include code set
            // allocations, and also when the clipboard has no code schedule details.
            var codeSetPasteContext = new CodeSetsPasteContext
            {
                CodeSets = conflictResults.IncludeCodeSetAllocations
                    ? clipboardModel.CodeScheduleDetails?.CodeSets.Select(codeSet => new CodeSetPasteRequest { CodeSet = codeSet }).ToList()
                      ?? new List<CodeSetPasteRequest>()
                    : new List<CodeSetPasteRequest>()
            };

            // The currency choices from conflict resolution are applied before the resources that
            // use them are pasted.
            if (conflictResults.Currencies.Any())
            {
                _currencyProvider.UpdatePastedCurrencies(conflictResults.Currencies);
            }

            if (conflictResults.CarbonProfiles is not null && conflictResults.CarbonProfiles.HasData())
            {
                _carbonProfileCommandService.Paste(conflictResults.CarbonProfiles);
            }

            // Resources go first; the renames and new ids they get are followed by the later steps.
            var resourcePasteResponse = _resourceProvider.PasteResources(conflictResults.Resources, conflictResults.Globals,
                conflictResults.TakeOffs, conflictResults.Templates, codeSetPasteContext, null);

            // Keeps only entries whose key differs from the inserted resource's name. A resource
            // keyed "A" and inserted as "A2" maps "A" to "A2"; one inserted unchanged is left out.
            var renamedResourcesDuringPaste = resourcePasteResponse.InsertedResources
                .Where(r => r.Key != r.Value.Name)
                .ToDictionary(k => k.Key, v => v.Value.Name);
            // Copied into a dictionary so the request carries its own lookup from pasted id to new
            // id.
            var resourceIdUpdateLookup = resourcePasteResponse.NewResourceIdByPastedResourceId.ToDictionary(k => k.Key, v => v.Value);

            // The defines go into the provider's current global define list at its current
            // version.
            if (conflictResults.Globals != null && conflictResults.Globals.Any())
            {
                _globalDefineCommandService.PasteGlobalDefines(new PasteGlobalDefinesRequest
                {
                    GlobalDefineListId = _globalDefinesProvider.GlobalDefinesListId,
                    GlobalDefineListVersion = _globalDefinesProvider.Version,
                    GlobalDefinePasteRequests = conflictResults.Globals
                });
            }

            if (conflictResults.TakeOffs != null && conflictResults.TakeOffs.Any())
            {
                _takeOffSetCommandService.PasteTakeOffSets(new PasteTakeOffSetsRequest
                {
                    TakeOffSetPasteRequests = conflictResults.TakeOffs
                });
            }

            // Matrices are pasted and updated in a single call, and only when both lists exist.
            // Both halves carry the same define, take-off and rename data.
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

                if (matrixPasteResponse != null)
                {
                    // The response fills the code set context's matrix lookups, so the final
                    // request's code sets refer to the matrices as they are now stored.
                    codeSetPasteContext.PopulateMatrixLookups(matrixPasteResponse, conflictResults.MatricesToUpdate);
                }
            }

            // Each target gets the mode picked for it during conflict resolution, else its own.
            var scheduleItems = targets.Select(target => new PasteCostEstimateIntoParent
            {
                ParentId = target.Model.Id,
                ConvertEstimateToMode = conflictResults.CostEstimateCalculationMode.TryGetValue(target.Model.Id, out var mode)
                    ? mode
                    : target.Model.CostEstimateSummary.CostEstimateCalculationMode,
                ReflectQuantityChange = conflictResults.ApplyProrata.GetValueOrDefault(target.Model.Id),
                ReplaceExistingCostEstimate = conflictResults.ReplaceExistingCostEstimate.GetValueOrDefault(target.Model.Id)
            }).ToList();

            // The request carries the source parent quantity and the source parent id along with
            // the resolutions, renames and id lookup. Missing prorata and replacement choices
            // default to false for a target.
            var request = new DirectCostScheduleCostEstimatePasteRequest
            {
                CostEstimate = clipboardModel.CostEstimate,
                ScheduleItems = scheduleItems,
                GlobalDefineResolutions = conflictResults.Globals,
                ResourceCurrenciesToUpdate = conflictResults.Currencies,
                TakeOffSetResolutions = conflictResults.TakeOffs,
                SourceParentQuantity = clipboardModel.CostEstimate.ParentQuantity,
                RenamedResourcesDuringPaste = renamedResourcesDuringPaste,
                ResourceIdUpdateLookup = resourceIdUpdateLookup,
                CodeSetsPasteContext = codeSetPasteContext,
                SourceCostEstimateParentId = clipboardModel.ParentId,
                Source = clipboardModel.Source
            };

            // The operation is only built here; it is run by the handler below.
            var operation = _pasteOperationFactory(lockScope, request);

            var operationRequest = new OperationHandlerClientRequest(lockScope);
            // The handler comes back on the request and then runs the operation, so the paste is
            // handled the same way as the screen's other edits under this lock scope.
            _clientEventBroker.PublishClientRequest(operationRequest, true);
            operationRequest.OperationHandler.Execute(operation);
        }
    }
}
