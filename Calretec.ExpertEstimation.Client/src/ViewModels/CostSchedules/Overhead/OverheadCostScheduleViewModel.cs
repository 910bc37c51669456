using System;
using System.Collections.Generic;
using System.Linq;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Enums;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests;
using Calretec.ExpertEstimation.Client.Infrastructure.Locking;
using Calretec.ExpertEstimation.Client.ViewActivators.CostEstimates;
using Calretec.ExpertEstimation.Client.Views;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Overhead;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectProperties;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.PropertiesPane;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.FeatureToggling;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead
{
    /// <summary>
    /// The overhead cost schedule screen: one row per overhead schedule item of the open project,
    /// read from the overhead cost schedule provider and read again when the items change. Its
    /// properties pane shows the selected rows' user column values; the rows show the items other
    /// screens or users hold locked. Edits of a cell go through the update strategies of its field
    /// (as undoable operations of the screen's operation handler).
    /// </summary>
    [RibbonActivateView(typeof(RibbonLocations.HomeTab.ProjectDataGroup), "Overhead Cost Schedule", 20, "OC", "Open the overhead cost schedule of the project.")]
    [ViewId("D5F8FB6E-87DB-40FF-91A4-759BA7E11024")]
    public class OverheadCostScheduleViewModel : ViewModel, IHaveOperationHandler, ISupportPropertiesPane, IHaveChildItems<OverheadCostScheduleItemViewModel>, IHandle<OverheadCostScheduleItemsChangedClientMessage>,
        IHandle<GetPreviousOverheadCostScheduleItemModelClientRequest>,
        IHandle<GetNextOverheadCostScheduleItemModelClientRequest>,
        IHandle<ShowPropertiesPaneClientRequest>,
        IHandle<UserColumnsChangedClientMessage>
    {
        private readonly IOverheadCostScheduleProvider _overheadCostScheduleProvider;
        private readonly IProductEditionProvider _productEditionProvider;
        private readonly IContextualViewActivator<OverheadScheduleItemCostEstimateActivationContext> _costEstimateActivator;
        private readonly LockingManager<OverheadCostScheduleViewModel, OverheadCostScheduleItemViewModel> _lockingManager;
        private readonly IEnumerable<Meta<Lazy<IUpdateStrategy>, IUpdateMetadata>> _updateStrategies;
        private readonly OverheadCostScheduleItemPropertyReferencer _propertyReferencer;
        private OverheadCostScheduleItemViewModel _focusedItem;

        public OverheadCostScheduleViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IOverheadCostScheduleProvider overheadCostScheduleProvider,
            OverheadCostSchedulePropertiesViewModel.Factory propertiesViewModelFactory = null,
            IClipboardContext<OverheadCostScheduleItemViewModel, OverheadCostScheduleClipboardModel> clipboardContext = null,
            IProductEditionProvider productEditionProvider = null,
            IContextualViewActivator<OverheadScheduleItemCostEstimateActivationContext> costEstimateActivator = null,
            Func<OverheadCostScheduleViewModel, LockingManager<OverheadCostScheduleViewModel, OverheadCostScheduleItemViewModel>> lockingManagerFactory = null,
            IEnumerable<Meta<Lazy<IUpdateStrategy>, IUpdateMetadata>> updateStrategies = null,
            OverheadCostScheduleItemPropertyReferencer propertyReferencer = null)
            : base(clientEventBroker, securityProvider)
        {
            _propertyReferencer = propertyReferencer;
            _updateStrategies = updateStrategies ?? Enumerable.Empty<Meta<Lazy<IUpdateStrategy>, IUpdateMetadata>>();
            _costEstimateActivator = costEstimateActivator;
            _lockingManager = lockingManagerFactory?.Invoke(this);
            _overheadCostScheduleProvider = overheadCostScheduleProvider;
            _productEditionProvider = productEditionProvider;
            DisplayName = "Overhead Cost Schedule";
            OperationHandler = new OperationHandler(clientEventBroker, LockScope);
            Items = new BindableCollectionEx<OverheadCostScheduleItemViewModel>();
            OverheadPropertiesViewModel = propertiesViewModelFactory?.Invoke(LockScope);
            ClipboardContext = clipboardContext;
            ClipboardContext?.SetLockScope(LockScope);
            SelectedItems.CollectionChanged += (_, _) => PublishGridSelection(SelectedItems, _focusedItem, Items);
        }

        /// <summary>
        /// The clipboard of the grid, shared with the copy action of the screen's ribbon.
        /// </summary>
        public IClipboardContext<OverheadCostScheduleItemViewModel, OverheadCostScheduleClipboardModel> ClipboardContext { get; }

        public BindableCollectionEx<OverheadCostScheduleItemViewModel> Items { get; }

        public OperationHandler OperationHandler { get; private set; }

        /// <summary>
        /// Shown while the schedule has no lines (the view's getting started button).
        /// </summary>
        public bool NoItemsExist => Items.Count == 0;

        /// <summary>
        /// The grid's current row, reported to the screen's actions, notes and properties pane.
        /// </summary>
        public OverheadCostScheduleItemViewModel FocusedItem
        {
            get => _focusedItem;
            set
            {
                _focusedItem = value;
                NotifyOfPropertyChange();
                PublishGridSelection(SelectedItems, value, Items);
            }
        }

        public BindableCollectionEx<OverheadCostScheduleItemViewModel> SelectedItems { get; } = new BindableCollectionEx<OverheadCostScheduleItemViewModel>(false);

        /// <summary>
        /// Whether the grid's cell of the row can be edited: the screen and the row's field are not
        /// read-only, and an update strategy changes that field (as on the direct schedule).
        /// </summary>
        public bool CanEditField(OverheadCostScheduleItemViewModel row, string columnFieldName)
        {
            var path = columnFieldName ?? string.Empty;
            var name = path.Substring(path.LastIndexOf('.') + 1);
            return row != null && !IsReadOnly && !row.IsFieldReadOnly(name) && Enum.TryParse(name, out OverheadCostScheduleItemFields field) && StrategyFor(field) != null;
        }

        /// <summary>
        /// A value edited in the grid goes to the update strategy of its field (the last part of
        /// the column's path, as on the direct schedule), built only when used.
        /// </summary>
        public bool UpdateField(OverheadCostScheduleItemViewModel[] rows, string columnFieldName, object value, object oldValue)
        {
            var path = columnFieldName ?? string.Empty;
            if (Equals(value, oldValue) || !Enum.TryParse(path.Substring(path.LastIndexOf('.') + 1), out OverheadCostScheduleItemFields field)
                || field == OverheadCostScheduleItemFields.None)
            {
                return false;
            }

            var strategy = StrategyFor(field);
            if (strategy == null)
            {
                Alert.OfWarning(DisplayName, $"The field {field} can't be changed here.");
                return false;
            }

            strategy.Value.Value.Execute(LockScope, rows.Cast<object>().ToArray(), field,
                rows.Select(_ => value).ToArray(), rows.Select(_ => oldValue).ToArray());
            return true;
        }

        private Meta<Lazy<IUpdateStrategy>, IUpdateMetadata> StrategyFor(OverheadCostScheduleItemFields field)
        {
            return field == OverheadCostScheduleItemFields.None ? null : _updateStrategies.FirstOrDefault(s =>
                s.Metadata.FieldType == typeof(OverheadCostScheduleItemFields) && ((OverheadCostScheduleItemFields)s.Metadata.Field).HasFlag(field));
        }

        /// <summary>
        /// The user column values of the rows selected in the grid.
        /// </summary>
        public OverheadCostSchedulePropertiesViewModel OverheadPropertiesViewModel { get; }

        public IPropertiesPaneViewModel PropertiesViewModel => OverheadPropertiesViewModel;

        /// <summary>
        /// Opens (or brings forward) the cost estimate of the row's item.
        /// </summary>
        public void OpenCostEstimate(OverheadCostScheduleItemViewModel row)
        {
            if (row != null)
            {
                _costEstimateActivator?.Activate(new OverheadScheduleItemCostEstimateActivationContext(row.Id));
            }
        }

        public override void SetLockScope(Guid lockScope)
        {
            base.SetLockScope(lockScope);
            OperationHandler = new OperationHandler(ClientEventBroker, lockScope);
            OverheadPropertiesViewModel?.SetLockScope(lockScope);
            ClipboardContext?.SetLockScope(lockScope);
        }

        public void Handle(OperationHandlerClientRequest message)
        {
            message.OperationHandler = OperationHandler;
            message.IsHandled = true;
        }

        public void Handle(ShowPropertiesPaneClientRequest message)
        {
            OverheadPropertiesViewModel?.DisplayPropertiesPane();
            message.IsHandled = true;
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
            if (close)
            {
                OverheadPropertiesViewModel?.Dispose();
            }
        }

        public override void PopulateData()
        {
            Items.ReplaceWith(_overheadCostScheduleProvider.Items
                .OrderBy(item => item.LineNumber)
                .Select(item => new OverheadCostScheduleItemViewModel(item, _propertyReferencer))
                .ToArray());
            _lockingManager?.ApplyLocks();
            NotifyOfPropertyChange(nameof(NoItemsExist));
            FocusedItem = Items.FirstOrDefault(item => item.Id == _focusedItem?.Id) ?? Items.FirstOrDefault();
            IsReady = true;
        }

        public void Handle(OverheadCostScheduleItemsChangedClientMessage message)
        {
            PopulateData();
        }

        /// <summary>
        /// The project's schedule user columns changed: this screen's view adds, removes and
        /// updates its user columns.
        /// </summary>
        public void Handle(UserColumnsChangedClientMessage message)
        {
            ClientEventBroker.PublishClientMessage(new RefreshVisibleUserColumnsClientMessage(LockScope, message.Added, message.Removed, message.Updated));
        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            if (_productEditionProvider != null)
            {
                PublishResourceTypeValueColumnsVisibility(_productEditionProvider.GetEdition());
            }
        }

        public override void Handle(UsabilityUpdatedClientMessage message)
        {
            base.Handle(message);
            PublishResourceTypeValueColumnsVisibility(message.Edition);
        }

        // The resource type value columns are offered in the view's column chooser only in the
        // editions that have resource type values; the Estimated Quantity and Duration columns in
        // the editions that support their fields, and they take typed values there.
        private void PublishResourceTypeValueColumnsVisibility(Editions edition)
        {
            ClientEventBroker.PublishClientMessage(new OverheadResouceTypeValueColumnsVisibilityUpdatedClientMessage(LockScope, FeatureInspector.IsResourceTypeValuesAvailable(edition)));
            var estimatedQuantity = OverheadCostScheduleItemFields.EstimatedQuantity.IsSupportedInEdition(edition);
            ClientEventBroker.PublishClientMessage(new EstimatedQuantityColumnUsabilityUpdatedClientMessage(LockScope, estimatedQuantity, !estimatedQuantity));
            var duration = OverheadCostScheduleItemFields.Duration.IsSupportedInEdition(edition);
            ClientEventBroker.PublishClientMessage(new OverheadCostDurationColumnUsabilityUpdatedClientMessage(LockScope, duration, !duration));
        }

        /// <summary>
        /// The item before the given one in the schedule's rows (for the cost estimate screen's
        /// previous button); none for the first row or an item not in the schedule.
        /// </summary>
        public void Handle(GetPreviousOverheadCostScheduleItemModelClientRequest message) => AnswerAdjacentItem(message, -1);

        public void Handle(GetNextOverheadCostScheduleItemModelClientRequest message) => AnswerAdjacentItem(message, 1);

        private void AnswerAdjacentItem(CostScheduleItemModelClientRequest message, int offset)
        {
            var rows = Items.ToArray();
            var index = Array.FindIndex(rows, row => row.Id == message.ScheduleItemId);
            if (index < 0)
            {
                return;
            }

            message.IsHandled = true;
            var adjacent = index + offset;
            message.ScheduleItemModel = adjacent >= 0 && adjacent < rows.Length ? rows[adjacent].Model : null;
        }
    }
}
