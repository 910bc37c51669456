/*
 * Plugs carbon profiles into the conflict flow of its base class. ResolveAnyConflicts packs the
 * inputs into a context and hands it to DoResolveAnyConflicts, which calls back the three
 * overrides. One override asks the extractor for the decisions, one builds the dialog view model
 * over them, and one turns them into the server request. GetPopup and ProcessDecisions read
 * context.Decisions, so it must hold the extractor's result before either runs.
 */
using System;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Common;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Common.PasteDataProcessors;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.LifetimeTracking;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.CarbonProfiles
{
    /// <summary>
    /// Resolves the conflicts of carbon profiles pasted onto the project's: find them, let the user
    /// decide them in the conflict dialog when needed, then build the paste request. Pasted profiles
    /// get new ids so copies within one project do not clash.
    /// </summary>
    public class AllCarbonProfilesConflictResolutionProcessor
        : ConflictResolutionProcessorBase<AllCarbonProfilesConflictResolutionProcessorContext,
            CarbonProfilesConflictResolutionDecisions, CarbonProfileConflictResults>,
          IAllCarbonProfilesConflictResolutionProcessor
    {
        private readonly IAllCarbonProfilesConflictExtractor _conflictExtractor;
        private readonly ICarbonProfilePasteDataProcessor _pasteDataProcessor;
        /// <summary>
        /// Builds the conflict dialog's view model from the decisions and their resolution scope.
        /// </summary>
        private readonly AltResourceConflictResolutionViewModel.Factory _resolutionViewModelFactory;

        /// <summary>
        /// The dialog provider and the lifetime tracker and reference go to the base class, which
        /// opens the popup.
        /// </summary>
        public AllCarbonProfilesConflictResolutionProcessor(
            IModalDialogProvider modalDialogProvider,
            IAllCarbonProfilesConflictExtractor conflictExtractor,
            ICarbonProfilePasteDataProcessor pasteDataProcessor,
            AltResourceConflictResolutionViewModel.Factory resolutionViewModelFactory,
            ILifetimeTracker lifetimeTracker,
            ILifetimeReference lifetimeReference)
            : base(modalDialogProvider, lifetimeTracker, lifetimeReference)
        {
            _conflictExtractor = conflictExtractor;
            _pasteDataProcessor = pasteDataProcessor;
            _resolutionViewModelFactory = resolutionViewModelFactory;
        }

        /// <summary>
        /// Null inputs become empty arrays, so the extractor and the paste processor never receive
        /// null arrays from here.
        /// </summary>
        public CarbonProfileConflictResults ResolveAnyConflicts(
            CarbonProfileClipboardModel[] clipboardProfiles,
            CarbonProfilesClipboardModel existingCarbonProfiles)
        {
            var context = new AllCarbonProfilesConflictResolutionProcessorContext
            {
                ClipboardProfiles = clipboardProfiles ?? Array.Empty<CarbonProfileClipboardModel>(),
                ExistingCarbonProfiles = existingCarbonProfiles?.Profiles ?? Array.Empty<CarbonProfileClipboardModel>()
            };

            // The result comes back from the base class's flow, not from this method directly.
            return DoResolveAnyConflicts(context);
        }

        protected override CarbonProfilesConflictResolutionDecisions GetConflictDecisionsToContext(AllCarbonProfilesConflictResolutionProcessorContext context)
        {
            // Sorts the pasted profiles against the project's into new, conflicted and unchanged.
            return _conflictExtractor.GetAllConflicts(context.ClipboardProfiles, context.ExistingCarbonProfiles);
        }

        protected override PopupViewModel GetPopup(AllCarbonProfilesConflictResolutionProcessorContext context)
        {
            // The dialog receives the same decisions object that ProcessDecisions later reads.
            return _resolutionViewModelFactory(context.Decisions, context.Decisions.ResolutionScope);
        }

        protected override CarbonProfileConflictResults ProcessDecisions(AllCarbonProfilesConflictResolutionProcessorContext context)
        {
            // Passing true gives every non-conflicting profile a fresh id. The project's profiles
            // double as the list of names that still exist.
            var requests = _pasteDataProcessor.Process(
                context.Decisions.NonConflictingCarbonProfiles,
                context.Decisions.ConflictedCarbonProfiles,
                context.Decisions.DefaultCarbonProfileDecision,
                context.ExistingCarbonProfiles,
                true);

            // The request is built only from the decided profiles; unchanged duplicates never
            // reach it.
            return new CarbonProfileConflictResults
            {
                CarbonProfiles = CarbonProfilePasteDataBase.ToPasteRequest(requests, null)
            };
        }
    }

    /// <summary>
    /// Holds the two profile arrays; Decisions comes from the base context type.
    /// </summary>
    public class AllCarbonProfilesConflictResolutionProcessorContext : ConflictResolutionProcessorContext<CarbonProfilesConflictResolutionDecisions>
    {
        /// <summary>
        /// The profiles being pasted, never null when set by ResolveAnyConflicts.
        /// </summary>
        public CarbonProfileClipboardModel[] ClipboardProfiles { get; set; }

        /// <summary>
        /// The project's current profiles, used both for conflict detection and as the name list.
        /// </summary>
        public CarbonProfileClipboardModel[] ExistingCarbonProfiles { get; set; }
    }
}
