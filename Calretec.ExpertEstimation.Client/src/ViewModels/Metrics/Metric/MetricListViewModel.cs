/*
 * Shows the open project's metrics as rows, sorted by name, each wrapping a model from the metric
 * provider and holding Save as its edit callback. When a row's name or description changes, Save
 * sends it to the metric command service, and the row keeps the new value only if the service
 * succeeds. Each of the metric change messages handled here rebuilds the whole list. Focus is
 * restored by Id after a rebuild. Every focus change publishes a selection message for this lock
 * scope, and the focused metric's Id answers GetMetricIdClientRequest for the same scope.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Infrastructure.Locking;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.Metrics.CalculationSheet;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Metrics;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.MetricCalculationSheet;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Metrics;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Metrics;
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;

namespace Calretec.ExpertEstimation.Client.ViewModels.Metrics.Metric
{
    /// <summary>
    /// The metrics of the open project (name, description, bounds, result type and result), read
    /// from the metric provider and read again when metrics are added, removed or change. A name
    /// or description edited in the grid is saved through the metric command service; a refused
    /// save keeps the old value and shows the server's reason. The focused metric's calculation
    /// sheet opens in its own tab. The rows show the metrics other screens or users hold locked.
    /// </summary>
    [RibbonActivateView(typeof(RibbonLocations.HomeTab.MetricsGroup), "Metrics", 10, "ME", "Open the metrics of the project.")]
    [ViewId("90AD9A54-61D6-41DB-85FD-9E53523BD1D8")]
    public class MetricListViewModel : ViewModel, IHaveChildItems<MetricItemViewModel>,
        IHandle<MetricsCountChangedClientMessage>,
        IHandle<MetricNameChangedClientMessage>,
        IHandle<MetricDescriptionChangedClientMessage>,
        IHandle<MetricMinimumChangedClientMessage>,
        IHandle<MetricMaximumChangedClientMessage>,
        IHandle<MetricResultChangedClientMessage>,
        IHandle<GetMetricIdClientRequest>
    {
        private readonly IMetricProvider _metricProvider;
        private readonly IMetricCommandService _metricCommandService;
        private readonly IModalDialogProvider _modalDialogProvider;
        /// <summary>
        /// Optional; when no factory is given, no locks are applied to the rows.
        /// </summary>
        private readonly LockingManager<MetricListViewModel, MetricItemViewModel> _lockingManager;
        /// <summary>
        /// Backing field of FocusedItem; PopulateData reads it directly to remember which metric
        /// was focused.
        /// </summary>
        private MetricItemViewModel _focusedItem;

        public MetricListViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IMetricProvider metricProvider, IMetricCommandService metricCommandService, IModalDialogProvider modalDialogProvider,
            Func<MetricListViewModel, LockingManager<MetricListViewModel, MetricItemViewModel>> lockingManagerFactory = null)
            : base(clientEventBroker, securityProvider)
        {
            // The factory is handed this instance before the other fields and Items are set, so it
            // must not read them during construction.
            _lockingManager = lockingManagerFactory?.Invoke(this);
            _metricProvider = metricProvider;
            _metricCommandService = metricCommandService;
            _modalDialogProvider = modalDialogProvider;
            DisplayName = "Metrics";
            // Items has no setter, so this one collection instance serves for the screen's
            // lifetime, and reloads change only its contents.
            Items = new BindableCollectionEx<MetricItemViewModel>();
        }

        public BindableCollectionEx<MetricItemViewModel> Items { get; }

        public MetricItemViewModel FocusedItem
        {
            get => _focusedItem;
            // Nothing guards against setting the same value, so every assignment notifies and
            // publishes. The message carries one row, or none when focus is cleared, with the full
            // list as AllItems.
            set
            {
                _focusedItem = value;
                NotifyOfPropertyChange();
                ClientEventBroker.PublishClientMessage(new SelectionChangedClientMessage<MetricItemViewModel>(LockScope,
                    value == null ? Array.Empty<MetricItemViewModel>() : new[] { value }, value)
                {
                    AllItems = Items
                });
            }
        }

        public override void PopulateData()
        {
            // The rows are about to be replaced by new instances, so focus is remembered by Id
            // rather than by reference.
            var focusedId = _focusedItem?.Id;
            // Sorted with the default string comparer for Name. Each row gets Save as its
            // callback, so grid edits reach the command service.
            Items.ReplaceWith(_metricProvider.GetMetrics()
                .OrderBy(metric => metric.Name)
                .Select(metric => new MetricItemViewModel(metric, Save))
                .ToArray());
            // Runs after the rebuild because the new row objects start without lock state.
            _lockingManager?.ApplyLocks();
            // Example: if the focused metric was removed, focus moves to the first row by name; an
            // empty list sets focus to null. Either way the setter publishes the selection again.
            FocusedItem = Items.FirstOrDefault(item => item.Id == focusedId) ?? Items.FirstOrDefault();
            IsReady = true;
        }

        /// <summary>
        /// Opens the calculation sheet of the focused metric.
        /// </summary>
        public void OpenCalculationSheet()
        {
            if (FocusedItem == null)
            {
                return;
            }

            // The sheet view is asked for by type, with the metric Id as its "metricId" parameter.
            ClientEventBroker.PublishClientRequest(new ViewClientRequest(typeof(CalculationSheetViewModel),
                new ViewRequestParameter("metricId", FocusedItem.Id)));
        }

        public void Handle(GetMetricIdClientRequest message)
        {
            // Requests from another lock scope, or arriving while nothing is focused, are left
            // unhandled so another handler may answer them.
            if (message.ScopeId != LockScope || FocusedItem == null)
            {
                return;
            }

            message.MetricId = FocusedItem.Id;
            message.IsHandled = true;
        }

        /// <summary>
        /// Each of these messages reloads the whole list from the provider instead of patching one
        /// row, which also reapplies locks and restores focus.
        /// </summary>
        public void Handle(MetricsCountChangedClientMessage message) => PopulateData();

        public void Handle(MetricNameChangedClientMessage message) => PopulateData();

        public void Handle(MetricDescriptionChangedClientMessage message) => PopulateData();

        public void Handle(MetricMinimumChangedClientMessage message) => PopulateData();

        public void Handle(MetricMaximumChangedClientMessage message) => PopulateData();

        public void Handle(MetricResultChangedClientMessage message) => PopulateData();

        /// <summary>
        /// Returning true lets the row store the value. Returning false leaves the model as it was,
        /// and the row's notification makes the grid show the old value again.
        /// </summary>
        private bool Save(MetricItemViewModel item, string propertyName, string value)
        {
            // A read-only screen refuses edits without calling the service or showing a message.
            if (IsReadOnly)
            {
                return false;
            }

            ResponseBase response;
            switch (propertyName)
            {
                case nameof(MetricItemViewModel.Name):
                    // The service takes a batch, so the single edit is sent as a one-element
                    // array.
                    response = _metricCommandService.UpdateMetricNames(new UpdateMetricNameRequest(new[] { new UpdateNameRequestDto { Id = item.Id, Name = value } }));
                    break;
                case nameof(MetricItemViewModel.Description):
                    response = _metricCommandService.UpdateMetricDescriptions(new UpdateDescriptionRequest(new[] { new UpdateDescriptionRequestDto { Id = item.Id, Description = value } }));
                    break;
                // Only Name and Description are saved; any other property name is refused.
                default:
                    return false;
            }

            if (response.Success)
            {
                return true;
            }

            // Every error message from the response is shown in one message box, one per line,
            // titled with the screen's name.
            _modalDialogProvider.ShowMessageBox(string.Join(Environment.NewLine, response.ErrorMessages.Select(m => m.ErrorMessage)), DisplayName);
            return false;
        }
    }
}
