/*
 * Pastes clipboard data into the overhead cost schedule as a series of service calls, each skipped
 * when its input is empty. Carbon profiles go first. Resources, templates and take-off sets then
 * go through the resource provider. The provider's map from pasted to new resource ids is added to
 * a code set paste context built from the clipboard's code sets. Matrices are pasted and updated
 * next, and a failure there returns the error text before the schedule paste. The schedule paste
 * carries that context, the context it returns drives the code set paste, and the inserted item
 * ids become the undo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.CodeSets.Command;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.CarbonProfiles;
using Calretec.ExpertEstimation.WebServices.CodeSet;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;
using Calretec.ExpertEstimation.WebServices.Matrices;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead.Operations
{
    /// <summary>
    /// Pastes copied schedule items into the overhead cost schedule with what they depend on, in
    /// order: carbon profiles, resources (with their take-off sets and templates), matrices (new
    /// and updated), the schedule items, then their code allocations. The undo removes the pasted
    /// schedule items.
    /// </summary>
    [ExecutesInBackground("Pasting...", AllowInteraction = false)]
    public class PasteScheduleItemsOperation : ReversibleOperationBase
    {
        /// <summary>
        /// Delegate with the per-call constructor arguments; takeOffSets, resources and templates
        /// may be null.
        /// </summary>
        public delegate PasteScheduleItemsOperation Factory(
            Guid lockScope,
            MatricesPasteRequestDto matricesToPaste,
            MatricesPasteRequestDto matricesToUpdate,
            IEnumerable<TakeOffSetPasteRequest> takeOffSets,
            IEnumerable<ResourcePasteRequestDto> resources,
            IEnumerable<ResourceTemplatePasteRequest> templates,
            OverheadCostSchedulePasteRequest request,
            CodeScheduleClipboardModel codeSchedule,
            PasteCarbonProfilesRequest carbonProfiles);

        private readonly IResourceProvider _resourceProvider;
        private readonly IMatricesCommandService _matricesCommandService;
        private readonly ICodeSetCommandService _codeSetCommandService;
        private readonly ICarbonProfileCommandService _carbonProfileCommandService;
        private readonly IOverheadCostScheduleCommandService _costScheduleCommandService;
        private readonly MatricesPasteRequestDto _matricesToPaste;
        private readonly MatricesPasteRequestDto _matricesToUpdate;
        private readonly TakeOffSetPasteRequest[] _takeOffSets;
        private readonly ResourcePasteRequestDto[] _resources;
        private readonly ResourceTemplatePasteRequest[] _templates;
        private readonly OverheadCostSchedulePasteRequest _request;
        private readonly CodeScheduleClipboardModel _codeSchedule;
        private readonly PasteCarbonProfilesRequest _carbonProfiles;

        public PasteScheduleItemsOperation(
            IResourceProvider resourceProvider,
            IMatricesCommandService matricesCommandService,
            ICodeSetCommandService codeSetCommandService,
            ICarbonProfileCommandService carbonProfileCommandService,
            IOverheadCostScheduleCommandService costScheduleCommandService,
            Guid lockScope,
            MatricesPasteRequestDto matricesToPaste,
            MatricesPasteRequestDto matricesToUpdate,
            IEnumerable<TakeOffSetPasteRequest> takeOffSets,
            IEnumerable<ResourcePasteRequestDto> resources,
            IEnumerable<ResourceTemplatePasteRequest> templates,
            OverheadCostSchedulePasteRequest request,
            CodeScheduleClipboardModel codeSchedule,
            PasteCarbonProfilesRequest carbonProfiles) : base(lockScope)
        {
            _resourceProvider = resourceProvider;
            _matricesCommandService = matricesCommandService;
            _codeSetCommandService = codeSetCommandService;
            _carbonProfileCommandService = carbonProfileCommandService;
            _costScheduleCommandService = costScheduleCommandService;
            _matricesToPaste = matricesToPaste;
            _matricesToUpdate = matricesToUpdate;
            // Null sequences become empty arrays, so OnExecute can call Any on them directly; the
            // matrix requests, code schedule and carbon profiles stay nullable and are checked
            // where they are used.
            _takeOffSets = takeOffSets?.ToArray() ?? new TakeOffSetPasteRequest[0];
            _resources = resources?.ToArray() ?? new ResourcePasteRequestDto[0];
            _templates = templates?.ToArray() ?? new ResourceTemplatePasteRequest[0];
            _request = request;
            _codeSchedule = codeSchedule;
            _carbonProfiles = carbonProfiles;
        }

        public override ReversibleOperationResult OnExecute()
        {
            // Skipped when there is no carbon profile request or when HasData reports nothing to
            // paste; the call's result is not read.
            if (_carbonProfiles is not null && _carbonProfiles.HasData())
            {
                _carbonProfileCommandService.Paste(_carbonProfiles);
            }

            // Built before any paste, with one request per clipboard code set; with no code
            // schedule or no sets, the list is empty rather than null.
            var codeSetsPasteContext = new CodeSetsPasteContext
            {
                CodeSets = _codeSchedule?.CodeSets?.Select(codeSet => new CodeSetPasteRequest { CodeSet = codeSet }).ToList()
                           ?? new List<CodeSetPasteRequest>()
            };

            // A single non-empty list among the three is enough to call the provider, which takes
            // all three together with the request's new global defines.
            if (_resources.Any() || _templates.Any() || _takeOffSets.Any())
            {
                // The provider gets an empty context; the clipboard code sets travel with the
                // schedule paste instead, together with the resource id lookups set from this
                // response.
                var resourceResponse = _resourceProvider.PasteResources(_resources, _request.NewGlobalDefines, _takeOffSets, _templates,
                    new CodeSetsPasteContext(), LockScope);

                // The code allocations of pasted resources follow them to their new ids.
                codeSetsPasteContext.ResourceIdLookups = resourceResponse.NewResourceIdByPastedResourceId
                    .ToDictionaryWithCapacity(k => k.Key, v => new ItemIdLookupsContext { PastedId = v.Key, NewItemId = v.Value });
            }

            // Runs when either the paste request or the update request has at least one matrix;
            // both requests, either of which may be null, go in one call.
            if (_matricesToPaste?.Matrices?.Any() == true || _matricesToUpdate?.Matrices?.Any() == true)
            {
                var matricesResponse = _matricesCommandService.PasteAndUpdateMatrices(new PasteAndUpdateMatricesRequest
                {
                    PasteRequest = _matricesToPaste,
                    UpdateRequest = _matricesToUpdate
                });

                // On failure the joined error messages become the result, and nothing after this
                // point runs.
                if (!matricesResponse.Success)
                {
                    return new ReversibleOperationResult(string.Join(Environment.NewLine, matricesResponse.ErrorMessages.Select(m => m.ErrorMessage)));
                }
            }

            // Sets the context, with any resource id lookups, on the caller's request object
            // itself before the schedule paste.
            _request.CodeSetsPasteContext = codeSetsPasteContext;
            var response = _costScheduleCommandService.Paste(_request);

            if (!response.Success)
            {
                return new ReversibleOperationResult(string.Join(Environment.NewLine, response.ErrorMessages.Select(m => m.ErrorMessage)));
            }

            // Data the server ignored does not fail the paste; it is only shown as a warning, one
            // message per line.
            if (response.IgnoredDataMessages?.Any() == true)
            {
                Alert.OfWarning("Paste", string.Join(Environment.NewLine, response.IgnoredDataMessages));
            }

            // Code sets go last because they use the ids the schedule paste gave the items.
            if (response.CodeSetsPasteContext?.CodeSets?.Any() == true)
            {
                // Sends the context the schedule paste returned, not the one built above.
                _codeSetCommandService.PasteCodeSets(new PasteCodeSetsRequest { PasteContext = response.CodeSetsPasteContext });
            }

            // The undo removes exactly the ids in InsertedItems; ToList gives it its own list.
            return new ReversibleOperationResult(new RemovePastedScheduleItemsOperation(_costScheduleCommandService, LockScope, response.InsertedItems.ToList()));
        }

        /// <summary>
        /// Removes the pasted schedule items; pasting again is a new paste, so it cannot be redone.
        /// </summary>
        private sealed class RemovePastedScheduleItemsOperation : ReversibleOperationBase
        {
            private readonly IOverheadCostScheduleCommandService _costScheduleCommandService;
            private readonly List<Guid> _itemIds;

            public RemovePastedScheduleItemsOperation(IOverheadCostScheduleCommandService costScheduleCommandService, Guid lockScope, List<Guid> itemIds) : base(lockScope)
            {
                _costScheduleCommandService = costScheduleCommandService;
                _itemIds = itemIds;
            }

            public override ReversibleOperationResult OnExecute()
            {
                // With no inserted ids there is nothing to remove, so no server call is made.
                if (!_itemIds.Any())
                {
                    return ReversibleOperationResult.Stop;
                }

                var response = _costScheduleCommandService.RemoveScheduleItems(new RemoveOverheadScheduleItemsRequest { Ids = _itemIds.ToList() });

                // Both outcomes return no further operation; on failure, the server's rejection
                // reasons, one per line, become the result's message.
                return response.Success
                    ? ReversibleOperationResult.Stop
                    : new ReversibleOperationResult(string.Join(Environment.NewLine, response.ReasonsWhyDeleteWasRejected));
            }
        }
    }
}
