/*
 * Supplies the Data Relay steps to a shared conflict resolution base: building the decisions,
 * building the dialog's view model, and turning the decisions into results. The base's
 * DoResolveAnyConflicts drives them. A context object carries the clipboard model and the
 * decisions between the steps.
 */
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Common;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.ConflictResolutionDecisionsMapper;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.DataRelay;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.LifetimeTracking;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.DataRelay
{
    /// <summary>
    /// Resolves the conflicts of a Data Relay paste: find them (starting from the user's default
    /// decisions), let the user decide them in the Data Relay conflict dialog when needed, then
    /// aggregate the decisions into the cost schedule data to paste.
    /// </summary>
    public class DataRelayConflictResolutionProcessor
        : ConflictResolutionProcessorBase<DataRelayConflictResolutionProcessorContext,
            DataRelayConflictResolutionDecisions, CostScheduleConflictResults>,
          IDataRelayConflictResolutionProcessor
    {
        private readonly IAllDataRelayConflictExtractor _conflictExtractor;
        private readonly IDataRelayCostScheduleConflictResultAggregator _resultAggregator;
        private readonly IConflictResolutionDefaultDecisionsResolutionService _defaultDecisionsResolutionService;
        private readonly DataRelayConflictResolutionViewModel.Factory _resolutionViewModelFactory;

        /// <summary>
        /// The dialog provider and lifetime tracking go to the base; the other services are kept
        /// for the individual steps.
        /// </summary>
        public DataRelayConflictResolutionProcessor(
            IModalDialogProvider modalDialogProvider,
            IAllDataRelayConflictExtractor conflictExtractor,
            IDataRelayCostScheduleConflictResultAggregator resultAggregator,
            IConflictResolutionDefaultDecisionsResolutionService defaultDecisionsResolutionService,
            DataRelayConflictResolutionViewModel.Factory resolutionViewModelFactory,
            ILifetimeTracker lifetimeTracker,
            ILifetimeReference lifetimeReference)
            : base(modalDialogProvider, lifetimeTracker, lifetimeReference)
        {
            _conflictExtractor = conflictExtractor;
            _resultAggregator = resultAggregator;
            _defaultDecisionsResolutionService = defaultDecisionsResolutionService;
            _resolutionViewModelFactory = resolutionViewModelFactory;
        }

        public CostScheduleConflictResults ResolveAnyConflicts(DataRelayCostScheduleClipboardModel dto)
        {
            // A fresh context is built for each call, so nothing from an earlier paste carries
            // over apart from the injected services.
            var context = new DataRelayConflictResolutionProcessorContext
            {
                ClipboardModel = dto
            };

            return DoResolveAnyConflicts(context);
        }

        protected override DataRelayConflictResolutionDecisions GetConflictDecisionsToContext(DataRelayConflictResolutionProcessorContext context)
        {
            // The default decisions are fetched anew for each resolution, so a change to the
            // user's defaults applies to the next paste.
            return _conflictExtractor.GetAllConflicts(_defaultDecisionsResolutionService.GetDefaultDecisions(), context.ClipboardModel);
        }

        protected override PopupViewModel GetPopup(DataRelayConflictResolutionProcessorContext context)
        {
            // This reads context.Decisions, which this class never sets, so it depends on the
            // decisions being stored in the context before the popup is requested.
            return _resolutionViewModelFactory(context.Decisions);
        }

        protected override CostScheduleConflictResults ProcessDecisions(DataRelayConflictResolutionProcessorContext context)
        {
            // The aggregator receives the same decisions object that was handed to the dialog's
            // view model, together with the original clipboard model.
            return _resultAggregator.Process(context.ClipboardModel, context.Decisions);
        }
    }

    /// <summary>
    /// ClipboardModel is set by ResolveAnyConflicts; Decisions comes from the base context type.
    /// </summary>
    public class DataRelayConflictResolutionProcessorContext : ConflictResolutionProcessorContext<DataRelayConflictResolutionDecisions>
    {
        public DataRelayCostScheduleClipboardModel ClipboardModel { get; set; }
    }
}
