/*
 * Resolves name clashes for pasted take-off sets. It asks the take-off set query service which
 * items conflict, then builds a TakeOffSetsConflictResolver from those items, the conflicts and
 * the provider's existing take-off sets. A modal dialog from the view model factory is shown while
 * the resolver still reports conflicts. It returns the paste requests and passes out the keep-both
 * resolutions separately; on cancel both are null.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.Client.Providers.TakeOff;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Client.ViewModels.TakeOffSetsConflictResolution;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Dtos.TakeOffSets.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    public class TakeOffSetConflictResolutionProcessor : ITakeOffSetConflictResolutionProcessor
    {
        private readonly ITakeOffSetQueryService _takeOffSetQueryService;
        private readonly ITakeOffSetProvider _takeOffSetProvider;
        private readonly IModalDialogProvider _modalDialogProvider;
        private readonly TakeOffSetsConflictResolutionViewModel.Factory _viewModelFactory;

        public TakeOffSetConflictResolutionProcessor(ITakeOffSetQueryService takeOffSetQueryService, ITakeOffSetProvider takeOffSetProvider,
            IModalDialogProvider modalDialogProvider, TakeOffSetsConflictResolutionViewModel.Factory viewModelFactory)
        {
            _takeOffSetQueryService = takeOffSetQueryService;
            _takeOffSetProvider = takeOffSetProvider;
            _modalDialogProvider = modalDialogProvider;
            _viewModelFactory = viewModelFactory;
        }

        public IEnumerable<TakeOffSetPasteRequest> ResolveAnyConflicts(ICollection<TakeOffSetClipboardModel> itemsToPaste, out TakeOffSetResolutionDto[] resolutions)
        {
            // ToArray runs the query once here, so the resolver gets a fixed array.
            var conflicts = _takeOffSetQueryService.GetTakeOffSetConflicts(new GetTakeOffSetConflictsRequest()
                        { ItemsToPaste = itemsToPaste.ToList() })
                    .Conflicts.ToArray();

            // The provider's current take-off sets are passed in as a snapshot array.
            var conflictResolver = new TakeOffSetsConflictResolver(itemsToPaste, conflicts, _takeOffSetProvider.GetTakeOffSets().ToArray());
            while (conflictResolver.HasMoreConflicts())
            {
                // Any dialog result other than true cancels the whole paste.
                if (_modalDialogProvider.ShowModal(_viewModelFactory(conflictResolver)) != true)
                {
                    // An out parameter must be assigned on every return path, so it is set to null
                    // before bailing out.
                    resolutions = null;
                    return null; 
                }
            }

            // The keep-both resolutions are read from the resolver before the paste requests are
            // returned.
            resolutions = conflictResolver.GetKeepBothResolutions();
            return conflictResolver.GetResults();
        }
    }
}
