/*
 * Runs one paste from start to end. Paste reads the copied estimate from the subclass, checks it,
 * narrows the targets, looks up each target's estimate mode on the server and hands both to the
 * conflict processor. A null result from that processor ends the paste before anything is written.
 * After that, currencies, carbon profiles, resources, global defines and take-off sets go to their
 * services directly and in that order. The estimate lines then go in as a single operation built
 * by the factory and run through the operation handler obtained from the event broker.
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
using Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.CodeSets.Command;
using Calretec.ExpertEstimation.Dtos.Resources.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.GlobalDefine;
using Calretec.ExpertEstimation.WebServices.Resource;
using Calretec.ExpertEstimation.WebServices.TakeOffSets;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.CopyPasteStrategies
{
    /// <summary>
    /// Pastes a copied cost estimate into the estimates of the selected group resources:
    /// conflicts with the project are resolved first, then the resources, defines, take-off sets
    /// and carbon profiles the estimate needs are pasted, and the lines go in as one reversible
    /// operation. Subclasses say where the copied estimate is read from. (The direct schedule has
    /// its own base of this name for schedule items.)
    /// </summary>
    public abstract class PasteCostEstimateLinesBaseStrategy<TPasteData> : PasteStrategy<TPasteData>
        where TPasteData : PasteData<ResourceItemViewModel>
    {
        /// <summary>
        /// One service or provider per kind of data the paste writes, plus the checks and lookups
        /// that run before anything is written.
        /// </summary>
        private readonly IResourceProvider _resourceProvider;
        private readonly IClientEventBroker _clientEventBroker;
        private readonly IResourceQueryService _resourceQueryService;
        private readonly IGlobalDefineCommandService _globalDefineCommandService;
        private readonly IGlobalDefinesProvider _globalDefinesProvider;
        private readonly ITakeOffSetCommandService _takeOffSetCommandService;
        private readonly ICurrencyProvider _currencyProvider;
        private readonly IAllGroupResourceConflictResolutionProcessor _conflictResolutionProcessor;
        private readonly PasteCostEstimateLinesOperation.Factory _pasteOperationFactory;
        private readonly IPasteDataCheck _pasteDataCheck;
        private readonly ICostEstimateClientHelperService _costEstimateClientHelperService;
        private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;
        private readonly ICarbonProfileCommandService _carbonProfileCommandService;

        protected PasteCostEstimateLinesBaseStrategy(
            IResourceProvider resourceProvider,
            IClientEventBroker clientEventBroker,
            IResourceQueryService resourceQueryService,
            IGlobalDefineCommandService globalDefineCommandService,
            IGlobalDefinesProvider globalDefinesProvider,
            ITakeOffSetCommandService takeOffSetCommandService,
            ICurrencyProvider currencyProvider,
            IAllGroupResourceConflictResolutionProcessor conflictResolutionProcessor,
            PasteCostEstimateLinesOperation.Factory pasteOperationFactory,
            IPasteDataCheck pasteDataCheck,
            IClipboardManager clipboardManager,
            ICostEstimateClientHelperService costEstimateClientHelperService,
            ICurrentProjectInformationProvider currentProjectInformationProvider,
            ICarbonProfileCommandService carbonProfileCommandService)
        {
            _resourceProvider = resourceProvider;
            _clientEventBroker = clientEventBroker;
            _resourceQueryService = resourceQueryService;
            _globalDefineCommandService = globalDefineCommandService;
            _globalDefinesProvider = globalDefinesProvider;
            _takeOffSetCommandService = takeOffSetCommandService;
            _currencyProvider = currencyProvider;
            _conflictResolutionProcessor = conflictResolutionProcessor;
            _pasteOperationFactory = pasteOperationFactory;
            _pasteDataCheck = pasteDataCheck;
            ClipboardManager = clipboardManager;
            _costEstimateClientHelperService = costEstimateClientHelperService;
            _currentProjectInformationProvider = currentProjectInformationProvider;
            _carbonProfileCommandService = carbonProfileCommandService;
        }

        /// <summary>
        /// Not read in this class; protected so subclasses can use it in GetEstimateClipboardModel.
        /// </summary>
        protected IClipboardManager ClipboardManager { get; }

        /// <summary>
        /// The copied cost estimate, or null when the clipboard holds none.
        /// </summary>
        protected abstract CostEstimateClipboardModel GetEstimateClipboardModel();

        public override void Paste(Guid lockScope, TPasteData pasteData)
        {
            var clipboardModel = GetEstimateClipboardModel();
            // A null model throws instead of returning quietly, unlike the invalid-data check
            // below.
            if (clipboardModel == null)
            {
                throw new InvalidOperationException("Clipboard data does not match paste definition.");
            }

            // Returns without pasting when the copied data fails the check; nothing has been sent
            // at this point.
            if (_pasteDataCheck.HasInvalidData(clipboardModel))
            {
                return;
            }

            // Only group resources whose state and lock allow a new estimate take the paste.
            var targets = (pasteData.Targets ?? new ResourceItemViewModel[0])
                .Where(target => target.IsGroupResource && !target.IsLocked &&
                                 !_costEstimateClientHelperService.IsReadOnlyForState(target.State))
                .ToArray();
            // No server call has been made yet, so an empty target list leaves everything as it
            // was.
            if (!targets.Any())
            {
                return;
            }

            // Names are uppercased before conflict resolution, so conflicts are checked against
            // the names that will be stored.
            if (_currentProjectInformationProvider.EnforceUpperCaseResourceNames)
            {
                // Changes the names in the clipboard model itself, so every later step sees the
                // uppercased names.
                ResourceClipboardDataUpdater.ResourceClipboardModelNamesToUpper(clipboardModel.ResourceScheduleDetails.Resources);
            }

            // Each target's own estimate mode, as the server holds it.
            var modesById = _resourceQueryService.GetGroupResourceEstimateModes(new GetGroupResourceEstimateModesRequest
                {
                    ResourceNames = targets.Select(target => target.Name).ToList()
                })
                .GroupResourceEstimateModes
                .GroupBy(mode => mode.ResourceId)
                .ToDictionary(group => group.Key, group => group.First().EstimateMode);
            // Example: targets A and B where the server returns a mode only for A give A its
            // server mode and B the mode of the copied estimate. When the server lists one
            // resource twice, GroupBy keeps the first mode.
            var targetModes = targets.ToDictionary(target => target.ResourceModel,
                target => modesById.TryGetValue(target.Id, out var mode) ? mode : clipboardModel.CostEstimate.Mode);

            var conflictResults = _conflictResolutionProcessor.ResolveAnyConflicts(clipboardModel, targetModes);
            // A null result ends the paste before any currency, resource or estimate is written.
            if (conflictResults == null)
            {
                return;
            }

            // Rewrites the resource ids the copied schedule details refer to, using the conflict
            // results, before the resources are pasted.
            ClipboardItemResourceIdReplacer.UpdateClipboardModelReferencedResourceIds(clipboardModel.ResourceScheduleDetails, conflictResults);

            // Code sets are pasted only when conflict resolution says to include their
            // allocations; missing code schedule details give an empty list, not null.
            var codeSetPasteContext = new CodeSetsPasteContext
            {
                CodeSets = conflictResults.IncludeCodeSetAllocations
                    ? clipboardModel.CodeScheduleDetails?.CodeSets.Select(codeSet => new CodeSetPasteRequest { CodeSet = codeSet }).ToList()
                      ?? new List<CodeSetPasteRequest>()
                    : new List<CodeSetPasteRequest>()
            };

            // Pasted currencies are given to the currency provider before the resources that use
            // them are pasted.
            if (conflictResults.Currencies.Any())
            {
                _currencyProvider.UpdatePastedCurrencies(conflictResults.Currencies);
            }

            // Carbon profiles are pasted only when the result holds some.
            if (conflictResults.CarbonProfiles is not null && conflictResults.CarbonProfiles.HasData())
            {
                _carbonProfileCommandService.Paste(conflictResults.CarbonProfiles);
            }

            // Resources go first; the renames and new ids they get are followed by the later steps.
            var resourcePasteResponse = _resourceProvider.PasteResources(conflictResults.Resources, conflictResults.Globals,
                conflictResults.TakeOffs, conflictResults.Templates, codeSetPasteContext, null);

            // Example: a pasted resource "Crane" stored as "Crane 2" is recorded as "Crane" to
            // "Crane 2"; resources whose name did not change are left out.
            var renamedResourcesDuringPaste = resourcePasteResponse.InsertedResources
                .Where(r => r.Key != r.Value.Name)
                .ToDictionary(k => k.Key, v => v.Value.Name);
            // Copied into a new dictionary that maps each pasted resource id to the id it was
            // given, and sent with the estimate request.
            var resourceIdUpdateLookup = resourcePasteResponse.NewResourceIdByPastedResourceId.ToDictionary(k => k.Key, v => v.Value);

            // Global defines and take-off sets are pasted after the resources and only when there
            // are resolutions; the same resolution lists go into the estimate request again.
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

            // Each target gets the mode picked for it during conflict resolution, else its own.
            var groupResources = targets.Select(target => new PasteCostEstimateIntoParent
            {
                ParentId = target.Id,
                ConvertEstimateToMode = conflictResults.CostEstimateCalculationMode.TryGetValue(target.Id, out var mode)
                    ? mode
                    : targetModes[target.ResourceModel],
                ReflectQuantityChange = conflictResults.ApplyProrata.GetValueOrDefault(target.Id),
                ReplaceExistingCostEstimate = conflictResults.ReplaceExistingCostEstimate.GetValueOrDefault(target.Id)
            }).ToList();

            // Prorata and replace flags come from the conflict results and fall back to the
            // default of their type when a target has no entry there; the request also carries the
            // renames and id lookup from the resource paste, so this must follow PasteResources.
            var request = new GroupResourceCostEstimatePasteRequest
            {
                CostEstimate = clipboardModel.CostEstimate,
                GroupResources = groupResources,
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

            // The operation is built with the same lock scope that the paste was given.
            var operation = _pasteOperationFactory(lockScope, request);

            var operationRequest = new OperationHandlerClientRequest(lockScope);
            // The handler is taken from the published request and only this last step runs through
            // it; the earlier pastes were sent straight to their services.
            _clientEventBroker.PublishClientRequest(operationRequest, true);
            operationRequest.OperationHandler.Execute(operation);
        }
    }
}
