/*
 * Runs a global define paste through the shared conflict resolution base: ResolveAnyConflicts
 * packs the clipboard defines and the project's current defines into a context and hands it to
 * DoResolveAnyConflicts. The three overrides are hooks for the base. The extractor builds the
 * decisions, the factory wraps those decisions in the dialog, and the aggregator turns them into
 * paste requests. The dialog and the aggregator read context.Decisions, which this class never
 * sets.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Common;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.GlobalDefine;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.LifetimeTracking;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.GlobalDefines;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.GlobalDefine
{
    /// <summary>
    /// Resolves the conflicts of pasted global defines against the project's current ones: find them,
    /// let the user decide them in the global define conflict dialog when needed, then aggregate the
    /// decisions into paste requests.
    /// </summary>
    public class AllGlobalDefineConflictResolutionProcessor
        : ConflictResolutionProcessorBase<AllGlobalDefineConflictResolutionProcessorContext,
            GlobalDefineConflictResolutionDecisions, GlobalDefineConflictResults>,
          IAllGlobalDefineConflictResolutionProcessor
    {
        private readonly IAllGlobalDefineConflictExtractor _conflictExtractor;
        private readonly IGlobalDefinePasteResultsAggregator _resultAggregator;
        private readonly GlobalDefineConflictResolutionViewModel.Factory _resolutionViewModelFactory;

        public AllGlobalDefineConflictResolutionProcessor(
            IModalDialogProvider modalDialogProvider,
            IAllGlobalDefineConflictExtractor conflictExtractor,
            IGlobalDefinePasteResultsAggregator resultAggregator,
            GlobalDefineConflictResolutionViewModel.Factory resolutionViewModelFactory,
            ILifetimeTracker lifetimeTracker,
            ILifetimeReference lifetimeReference)
            : base(modalDialogProvider, lifetimeTracker, lifetimeReference)
        {
            _conflictExtractor = conflictExtractor;
            _resultAggregator = resultAggregator;
            _resolutionViewModelFactory = resolutionViewModelFactory;
        }

        /// <summary>
        /// Neither argument is checked here; the extractor treats a null clipboard model, a null
        /// define list or a null current list as empty.
        /// </summary>
        public GlobalDefineConflictResults ResolveAnyConflicts(
            GlobalDefineListClipboardModel clipboardModel,
            IEnumerable<IGlobalDefineDataModel> currentGlobalDefines)
        {
            var context = new AllGlobalDefineConflictResolutionProcessorContext
            {
                ClipboardModel = clipboardModel,
                CurrentGlobalDefines = currentGlobalDefines
            };

            return DoResolveAnyConflicts(context);
        }

        /// <summary>
        /// The project's current defines are passed on so the extractor can tell clashing, equal
        /// and new defines apart.
        /// </summary>
        protected override GlobalDefineConflictResolutionDecisions GetConflictDecisionsToContext(AllGlobalDefineConflictResolutionProcessorContext context)
        {
            return _conflictExtractor.GetAllConflicts(context.ClipboardModel, context.CurrentGlobalDefines);
        }

        protected override PopupViewModel GetPopup(AllGlobalDefineConflictResolutionProcessorContext context)
        {
            // The view model gets the context's decisions object itself, the same one
            // ProcessDecisions later reads.
            return _resolutionViewModelFactory(context.Decisions);
        }

        protected override GlobalDefineConflictResults ProcessDecisions(AllGlobalDefineConflictResolutionProcessorContext context)
        {
            // The current defines are passed again; GlobalDefinePasteData collects their names for
            // ProcessGlobalsToPaste when it queues pasted defines.
            return _resultAggregator.Process(context.Decisions, context.CurrentGlobalDefines);
        }
    }

    /// <summary>
    /// Per-paste state carried through the base's steps: ResolveAnyConflicts sets the inputs, and
    /// Decisions comes from the base context class.
    /// </summary>
    public class AllGlobalDefineConflictResolutionProcessorContext : ConflictResolutionProcessorContext<GlobalDefineConflictResolutionDecisions>
    {
        public GlobalDefineListClipboardModel ClipboardModel { get; set; }

        public IEnumerable<IGlobalDefineDataModel> CurrentGlobalDefines { get; set; }
    }
}
