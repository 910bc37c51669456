/*
 * Runs the same base-class conflict-resolution flow for pasted take-off sets. ResolveAnyConflicts
 * puts the clipboard models in a fresh context and calls DoResolveAnyConflicts. The overrides get
 * the conflicts from the extractor, build the resolution popup from the decisions on the context,
 * and hand those decisions to the aggregator to produce paste requests. Unlike the resource
 * processor there is no scope, and the aggregator receives only the decisions, never the original
 * models.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.TakeOffSets;
using Calretec.ExpertEstimation.ClientInfrastructure.LifetimeTracking;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Common;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.TakeOffSets {
    public class AllTakeOffSetConflictResolutionProcessor
        : ConflictResolutionProcessorBase<AllTakeOffSetConflictResolutionProcessorContext,
            TakeOffSetsConflictResolutionDecisions, TakeoffSetConflictResults>
        , IAllTakeOffSetConflictResolutionProcessor {

        private readonly ITakeOffSetConflictExtractor _conflictExtractor;
        private readonly ITakeOffSetResultAggregator _resultAggregator;
        private readonly TakeOffSetConflictResolutionViewModel.Factory _resolutionViewModelFactory;

        public AllTakeOffSetConflictResolutionProcessor(
            IModalDialogProvider modalDialogProvider,
            ITakeOffSetConflictExtractor conflictExtractor,
            ITakeOffSetResultAggregator resultAggregator,
            TakeOffSetConflictResolutionViewModel.Factory resolutionViewModelFactory,
            ILifetimeTracker lifetimeTracker, 
            ILifetimeReference lifetimeReference
        ) : base(modalDialogProvider, lifetimeTracker, lifetimeReference) {
            _conflictExtractor = conflictExtractor;
            _resultAggregator = resultAggregator;
            _resolutionViewModelFactory = resolutionViewModelFactory;
        }

        /// <summary>
        /// The sequence is stored as given. When the extractor is TakeOffSetConflictExtractor, it
        /// throws on null or empty input and enumerates the models several times, so a lazy
        /// sequence is re-evaluated each time.
        /// </summary>
        public TakeoffSetConflictResults ResolveAnyConflicts(IEnumerable<ClipboardModel.TakeOffSetClipboardModel> clipboardModels) {

            var context = new AllTakeOffSetConflictResolutionProcessorContext {
                ClipboardModels = clipboardModels
            };

            return DoResolveAnyConflicts(context);
        }

        protected override TakeOffSetsConflictResolutionDecisions GetConflictDecisionsToContext(AllTakeOffSetConflictResolutionProcessorContext context) {
            return _conflictExtractor.GetAllConflicts(context.ClipboardModels);
        }

        protected override PopupViewModel GetPopup(AllTakeOffSetConflictResolutionProcessorContext context) {
            return _resolutionViewModelFactory(context.Decisions);
        }

        protected override TakeoffSetConflictResults ProcessDecisions(AllTakeOffSetConflictResolutionProcessorContext context) {
            // Only the decisions are passed: the non-conflicting models and the conflicted models
            // keyed inside the decisions carry everything the aggregator reads.
            return _resultAggregator.Process(context.Decisions);
        }

    }

    public class AllTakeOffSetConflictResolutionProcessorContext : ConflictResolutionProcessorContext<TakeOffSetsConflictResolutionDecisions> {
        public IEnumerable<ClipboardModel.TakeOffSetClipboardModel> ClipboardModels { get; set; }
    }
}
