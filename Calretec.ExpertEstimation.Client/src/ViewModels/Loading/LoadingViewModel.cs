/*
 * Shows the loading progress of each data provider while a project opens, and closes its own view
 * once the project is ready. All state is one dictionary keyed by the Provider enum, with every
 * entry starting as Loading. Each status-changed handler, reached through Caliburn.Micro's IHandle
 * interface, overwrites one entry and raises a change notification for the one bound status
 * property that reads that key, so only that row of the view refreshes. The project-ready handler
 * does not look at the dictionary, so the view can close while some providers still report
 * Loading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CashFlow.CashFlowScenarios;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CodeSets;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostEstimates;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Direct;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Overhead;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Matrices;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Metrics;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.QuotationComparisons;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.SubcontractorComparisons;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.TakeOffSets;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.Loading
{
    /// <summary>
    /// View model for the loading screen. It pairs a constant header with a live status for each
    /// provider, and it handles one status message type per provider plus the project-ready
    /// message.
    /// </summary>
    public class LoadingViewModel : ViewModel,
        IHandle<ResourceProviderLoadingStatusChangedClientMessage>,
        IHandle<CurrentProjectReadyClientMessage>,
        IHandle<DirectCostScheduleProviderLoadingStatusChangedClientMessage>,
        IHandle<OverheadCostScheduleProviderLoadingStatusChangedClientMessage>,
        IHandle<SubcontractorComparisonProviderLoadingStatusChangedClientMessage>,
        IHandle<QuotationComparisonProviderLoadingStatusChangedClientMessage>,
        IHandle<TakeOffSetProviderLoadingStatusChangedClientMessage>,
        IHandle<CodeProviderLoadingStatusChangedClientMessage>,
        IHandle<CashFlowScenarioProviderLoadedStatusChangedClientMessage>,
        IHandle<MatrixProviderLoadingStatusChangedClientMessage>,
        IHandle<MetricProviderLoadedStatusChangedClientMessage>,
        IHandle<CostEstimateProviderLoadedStatusChangedClientMessage>
    {
        /// <summary>
        /// Holds the latest reported status per provider. Entries are created only in the
        /// constructor, and the handlers only overwrite them, so every status property lookup finds
        /// its key.
        /// </summary>
        private readonly Dictionary<Provider, ProviderLoadedStatus> _providerStatus;

        public LoadingViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider)
            : base(clientEventBroker, securityProvider)
        {
            DisplayName = "Loading...";

            // Enum.GetValues returns every declared Provider member, so a newly added member gets
            // a Loading entry automatically. If two member names shared one underlying value,
            // GetValues would return that value twice and ToDictionary would throw on the
            // duplicate key.
            _providerStatus = Enum.GetValues(typeof(Provider)).Cast<Provider>()
                .ToDictionary(d => d, d => ProviderLoadedStatus.Loading);
        }

        /// <summary>
        /// Marks the view model ready, then publishes a close request that carries this instance,
        /// so the receiver knows which view to close.
        /// </summary>
        public void Handle(CurrentProjectReadyClientMessage clientMessage)
        {
            IsReady = true;

            ClientEventBroker.PublishClientRequest(new CloseViewClientRequest(this), true);
        }

        /// <summary>
        /// Each handler below follows the same two steps: store the status, then notify the
        /// property that reads the same key. If the notified name and the stored key disagree, the
        /// binding keeps showing the old value, because the status properties are computed and are
        /// not re-read on their own.
        /// </summary>
        public void Handle(DirectCostScheduleProviderLoadingStatusChangedClientMessage clientMessage)
        {
            _providerStatus[Provider.DirectCost] = clientMessage.Status;
            NotifyOfPropertyChange(() => DirectCostProviderStatus);
        }

        public void Handle(ResourceProviderLoadingStatusChangedClientMessage clientMessage)
        {
            _providerStatus[Provider.Resource] = clientMessage.Status;
            NotifyOfPropertyChange(() => ResourceProviderStatus);
        }

        public void Handle(OverheadCostScheduleProviderLoadingStatusChangedClientMessage clientMessage)
        {
            _providerStatus[Provider.OverheadCost] = clientMessage.Status;
            NotifyOfPropertyChange(() => OverheadCostProviderStatus);
        }

        public void Handle(SubcontractorComparisonProviderLoadingStatusChangedClientMessage clientMessage)
        {
            _providerStatus[Provider.SubcontractorComparison] = clientMessage.Status;
            NotifyOfPropertyChange(() => SubcontractorComparisonProviderStatus);
        }

        public void Handle(QuotationComparisonProviderLoadingStatusChangedClientMessage clientMessage)
        {
            _providerStatus[Provider.QuotationComparison] = clientMessage.Status;
            NotifyOfPropertyChange(() => QuotationComparisonProviderStatus);
        }

        public void Handle(TakeOffSetProviderLoadingStatusChangedClientMessage clientMessage)
        {
            _providerStatus[Provider.TakeOff] = clientMessage.Status;
            NotifyOfPropertyChange(() => TakeOffProviderStatus);
        }

        public void Handle(CodeProviderLoadingStatusChangedClientMessage clientMessage)
        {
            _providerStatus[Provider.Codes] = clientMessage.Status;
            NotifyOfPropertyChange(() => CodesProviderStatus);
        }

        /// <summary>
        /// This message type is named "Loaded…StatusChanged" rather than "Loading…", but it is
        /// handled exactly like the others.
        /// </summary>
        public void Handle(CashFlowScenarioProviderLoadedStatusChangedClientMessage clientMessage)
        {
            _providerStatus[Provider.CashFlow] = clientMessage.Status;
            NotifyOfPropertyChange(() => CashFlowProviderStatus);
        }

        /// <summary>
        /// The dictionary key is Matrix, but the property that reads it and is notified is named
        /// MatricesProviderStatus.
        /// </summary>
        public void Handle(MatrixProviderLoadingStatusChangedClientMessage clientMessage)
        {
            _providerStatus[Provider.Matrix] = clientMessage.Status;
            NotifyOfPropertyChange(() => MatricesProviderStatus);
        }

        public void Handle(MetricProviderLoadedStatusChangedClientMessage clientMessage)
        {
            _providerStatus[Provider.Metrics] = clientMessage.Status;
            NotifyOfPropertyChange(() => MetricsProviderStatus);
        }

        /// <summary>
        /// The key is CostEstimates, while the notified property is the singular
        /// CostEstimateProviderStatus. Any rename has to keep this handler, the property and the
        /// view binding in step.
        /// </summary>
        public void Handle(CostEstimateProviderLoadedStatusChangedClientMessage clientMessage)
        {
            _providerStatus[Provider.CostEstimates] = clientMessage.Status;
            NotifyOfPropertyChange(() => CostEstimateProviderStatus);
        }

        /// <summary>
        /// Header texts come from each enum member's ToDescription result. They depend only on a
        /// constant, so they never need change notifications.
        /// </summary>
        public string ResourceProviderHeader => Provider.Resource.ToDescription();
        public string DirectCostProviderHeader => Provider.DirectCost.ToDescription();
        public string OverheadCostProviderHeader => Provider.OverheadCost.ToDescription();
        public string SubcontractorComparisonProviderHeader => Provider.SubcontractorComparison.ToDescription();
        public string QuotationComparisonProviderHeader => Provider.QuotationComparison.ToDescription();
        public string TakeOffProviderHeader => Provider.TakeOff.ToDescription();
        public string CodesProviderHeader => Provider.Codes.ToDescription();
        public string CashFlowProviderHeader => Provider.CashFlow.ToDescription();
        public string MatricesProviderHeader => Provider.Matrix.ToDescription();
        public string MetricsProviderHeader => Provider.Metrics.ToDescription();
        public string CostEstimatesProviderHeader => Provider.CostEstimates.ToDescription();
        /// <summary>
        /// Status properties are read-only views of the dictionary. Before any message arrives,
        /// each one returns the Loading value set in the constructor.
        /// </summary>
        public ProviderLoadedStatus ResourceProviderStatus => _providerStatus[Provider.Resource];
        public ProviderLoadedStatus DirectCostProviderStatus => _providerStatus[Provider.DirectCost];
        public ProviderLoadedStatus OverheadCostProviderStatus => _providerStatus[Provider.OverheadCost];
        public ProviderLoadedStatus MetricsProviderStatus => _providerStatus[Provider.Metrics];

        public ProviderLoadedStatus SubcontractorComparisonProviderStatus =>
            _providerStatus[Provider.SubcontractorComparison];

        public ProviderLoadedStatus QuotationComparisonProviderStatus =>
            _providerStatus[Provider.QuotationComparison];

        public ProviderLoadedStatus TakeOffProviderStatus => _providerStatus[Provider.TakeOff];
        public ProviderLoadedStatus CodesProviderStatus => _providerStatus[Provider.Codes];
        public ProviderLoadedStatus CashFlowProviderStatus => _providerStatus[Provider.CashFlow];
        public ProviderLoadedStatus MatricesProviderStatus => _providerStatus[Provider.Matrix];
        /// <summary>
        /// The name is singular here, while its header property CostEstimatesProviderHeader is
        /// plural, so view bindings must use each exact name.
        /// </summary>
        public ProviderLoadedStatus CostEstimateProviderStatus => _providerStatus[Provider.CostEstimates];
    }
}
