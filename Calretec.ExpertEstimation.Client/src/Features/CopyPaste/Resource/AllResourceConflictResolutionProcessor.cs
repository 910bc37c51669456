/*
 * Runs the conflict-resolution flow for a pasted resource schedule by plugging three
 * resource-specific steps into ConflictResolutionProcessorBase. ResolveAnyConflicts packs the
 * clipboard model and the scope into a new context and hands it to the base class's
 * DoResolveAnyConflicts. The overrides then work from that context: one asks the extractor for the
 * conflicts and default decisions, one builds the resolution popup from them, and one turns the
 * decisions into results through the aggregator. GetPopup and ProcessDecisions both read
 * context.Decisions, so they depend on it being filled before they run.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource;
using Calretec.ExpertEstimation.ClientInfrastructure.LifetimeTracking;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Common;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Resource {
    public class AllResourceConflictResolutionProcessor
        : ConflictResolutionProcessorBase<AllResourceConflictResolutionProcessorContext,
            ConflictResolutionDecisions, ResourceConflictResults>
        , IAllResourceConflictResolutionProcessor {

        private readonly IAllResourceConflictsExtractor _conflictExtractor;
        private readonly IResourceResultAggregator _resultsAggregator;


        private readonly ViewModels.ResourceConflictResolution.ResourceConflictResolutionViewModel.Factory _resolutionViewModelFactory;

        private readonly ILifetimeTracker _lifetimeTracker;
        private readonly ILifetimeReference _lifetimeReference;

        public AllResourceConflictResolutionProcessor(
            IModalDialogProvider modalDialogProvider,
            IAllResourceConflictsExtractor conflictExtractor,
            IResourceResultAggregator resultsAggregator,
            ViewModels.ResourceConflictResolution.ResourceConflictResolutionViewModel.Factory resolutionViewModelFactory,
            ILifetimeTracker lifetimeTracker,
            ILifetimeReference lifetimeReference
        ) : base(modalDialogProvider, lifetimeTracker, lifetimeReference) {
            _conflictExtractor = conflictExtractor;
            _resultsAggregator = resultsAggregator;

            _resolutionViewModelFactory = resolutionViewModelFactory;
            _lifetimeTracker = lifetimeTracker;
            _lifetimeReference = lifetimeReference;
        }

        /// <summary>
        /// resolutionScope defaults to Resource. It is passed unchanged to both the extractor and
        /// the popup factory, so the conflicts found and the dialog shown use the same scope.
        /// </summary>
        public ResourceConflictResults ResolveAnyConflicts(ResourceScheduleClipboardModel model, ResolutionScope resolutionScope = ResolutionScope.Resource) {

            var context = new AllResourceConflictResolutionProcessorContext {
                Model = model,
                ResolutionScope = resolutionScope
            };

            return DoResolveAnyConflicts(context);
        }

        /// <summary>
        /// Only this override queries for conflicts; the other two work from context.Decisions
        /// rather than querying again.
        /// </summary>
        protected override ConflictResolutionDecisions GetConflictDecisionsToContext(AllResourceConflictResolutionProcessorContext context) {
            return _conflictExtractor.GetAllConflicts(context.Model, context.ResolutionScope);
        }

        protected override PopupViewModel GetPopup(AllResourceConflictResolutionProcessorContext context) {
            return _resolutionViewModelFactory(context.Decisions, context.ResolutionScope);
        }

        protected override ResourceConflictResults ProcessDecisions(AllResourceConflictResolutionProcessorContext context) {
            // The clipboard model held on the context goes to the aggregator together with the
            // decisions, and it is the same instance the caller gave ResolveAnyConflicts.
            return _resultsAggregator.Process(context.Model, context.Decisions);
        }

    }

    /// <summary>
    /// Each ResolveAnyConflicts call creates a fresh instance, so no model or scope carries over
    /// between pastes. The Decisions property comes from the generic base context.
    /// </summary>
    public class AllResourceConflictResolutionProcessorContext : ConflictResolutionProcessorContext<ConflictResolutionDecisions> {
        public ResourceScheduleClipboardModel Model { get; set; }
        public ResolutionScope ResolutionScope { get; set; }
    }

}
