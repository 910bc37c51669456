using System;
using System.Collections.Generic;
using System.Linq;
using Autofac.Features.Metadata;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests;
using Calretec.ExpertEstimation.Client.Infrastructure.Locking;
using Calretec.ExpertEstimation.Client.ViewActivators.CostEstimates;
using Calretec.ExpertEstimation.Client.Views;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Direct;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.PropertiesPane;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct
{
    /// <summary>
    /// The direct cost schedule screen, the main estimating screen: one row per direct schedule
    /// item of the open project in line order, read from the direct cost schedule provider and
    /// kept current from the provider's client messages. Edits of a cell go through the update
    /// strategies of its field (as undoable operations of the screen's operation handler); the
    /// properties pane shows the selected rows' user column values; copied rows go through the
    /// grid's clipboard context; the rows show the items other screens or users hold locked.
    /// </summary>
    [RibbonActivateView(typeof(RibbonLocations.HomeTab.ProjectDataGroup), "Direct Cost Schedule", 10, "DC", "Open the direct cost schedule of the project.")]
    [ViewId(ViewIdReference.DirectCostScheduleViewModelViewId)]
    public class DirectCostScheduleViewModel : ViewModel, IHaveOperationHandler, ISupportPropertiesPane, IHaveChildItems<DirectCostScheduleItemViewModel>,
        IHandle<DirectCostScheduleItemsChangedClientMessage>,
        IHandle<DirectCostScheduleItemsParentChangedClientMessage>,
        IHandle<DirectCostScheduleItemRowsAddedClientMessage>,
        IHandle<DirectCostScheduleItemRowsInsertedClientMessage>,
        IHandle<DirectCostScheduleItemRowsRemovedClientMessage>,
        IHandle<DirectCostScheduleProviderLoadingStatusChangedClientMessage>,
        IHandle<GetPreviousDirectCostScheduleItemModelClientRequest>,
        IHandle<GetNextDirectCostScheduleItemModelClientRequest>,
        IHandle<GetLineItemsClientRequest<DirectCostScheduleItemViewModel>>,
        IHandle<ShowPropertiesPaneClientRequest>
    {
        private readonly IDirectCostScheduleProvider _directCostScheduleProvider;
        private readonly IEnumerable<Meta<Lazy<IUpdateStrategy>, IUpdateMetadata>> _updateStrategies;
        private readonly IContextualViewActivator<DirectScheduleItemCostEstimateActivationContext> _costEstimateActivator;
        private readonly LockingManager<DirectCostScheduleViewModel, DirectCostScheduleItemViewModel> _lockingManager;
        private readonly BindableCollectionEx<DirectCostScheduleItemViewModel> _items = new BindableCollectionEx<DirectCostScheduleItemViewModel>();
        private DirectCostScheduleItemViewModel _focusedItem;

        public DirectCostScheduleViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IDirectCostScheduleProvider directCostScheduleProvider,
            IEnumerable<Meta<Lazy<IUpdateStrategy>, IUpdateMetadata>> updateStrategies,
            DirectCostSchedulePropertiesViewModel.Factory propertiesViewModelFactory,
            IClipboardContext<DirectCostScheduleItemViewModel, DirectCostScheduleClipboardModel> clipboardContext,
            IContextualViewActivator<DirectScheduleItemCostEstimateActivationContext> costEstimateActivator = null,
            Func<DirectCostScheduleViewModel, LockingManager<DirectCostScheduleViewModel, DirectCostScheduleItemViewModel>> lockingManagerFactory = null)
            : base(clientEventBroker, securityProvider)
        {
            _costEstimateActivator = costEstimateActivator;
            _lockingManager = lockingManagerFactory?.Invoke(this);
            ClipboardContext = clipboardContext;
            ClipboardContext?.SetLockScope(LockScope);
            _directCostScheduleProvider = directCostScheduleProvider;
            _updateStrategies = updateStrategies ?? Enumerable.Empty<Meta<Lazy<IUpdateStrategy>, IUpdateMetadata>>();
            DisplayName = "Direct Cost Schedule";
            OperationHandler = new OperationHandler(clientEventBroker, LockScope);
            DirectPropertiesViewModel = propertiesViewModelFactory?.Invoke(LockScope);
            SelectedItems.CollectionChanged += (_, _) => PublishSelection();
        }

        public BindableCollectionEx<DirectCostScheduleItemViewModel> Items => _items;

        /// <summary>
        /// The grid's focused row (its CurrentItem) and selected rows (its SelectedItems): the
        /// selection the screen's actions follow.
        /// </summary>
        public DirectCostScheduleItemViewModel FocusedItem
        {
            get => _focusedItem;
            set
            {
                _focusedItem = value;
                NotifyOfPropertyChange();
                PublishSelection();
            }
        }

        public BindableCollectionEx<DirectCostScheduleItemViewModel> SelectedItems { get; } = new BindableCollectionEx<DirectCostScheduleItemViewModel>(false);

        private void PublishSelection() => PublishGridSelection(SelectedItems, _focusedItem, Items);

        public OperationHandler OperationHandler { get; private set; }

        /// <summary>
        /// The clipboard of the grid, shared with the copy action of the screen's ribbon.
        /// </summary>
        public IClipboardContext<DirectCostScheduleItemViewModel, DirectCostScheduleClipboardModel> ClipboardContext { get; }

        /// <summary>
        /// The user column values of the rows selected in the grid.
        /// </summary>
        public DirectCostSchedulePropertiesViewModel DirectPropertiesViewModel { get; }

        public IPropertiesPaneViewModel PropertiesViewModel => DirectPropertiesViewModel;

        /// <summary>
        /// The undo history and the properties pane follow the screen into its new scope.
        /// </summary>
        public override void SetLockScope(Guid lockScope)
        {
            base.SetLockScope(lockScope);
            OperationHandler = new OperationHandler(ClientEventBroker, lockScope);
            DirectPropertiesViewModel?.SetLockScope(lockScope);
            ClipboardContext?.SetLockScope(lockScope);
        }

        /// <summary>
        /// Brings the rows to the provider's items in line order. A row already shown stays the
        /// same instance (it keeps its lock state); rows of removed items go.
        /// </summary>
        public override void PopulateData()
        {
            var rowsById = _items.ToDictionary(row => row.Id);
            var rows = _directCostScheduleProvider.Items
                .OrderBy(item => item.LineNumber)
                .Select(item => rowsById.TryGetValue(item.Id, out var row) && ReferenceEquals(row.Model, item)
                    ? row
                    : new DirectCostScheduleItemViewModel(item))
                .ToArray();
            _items.ReplaceWith(rows);
            _lockingManager?.ApplyLocks();
            IsReady = true;
        }

        public void Handle(DirectCostScheduleProviderLoadingStatusChangedClientMessage message)
        {
            if (message.Status == ProviderLoadedStatus.Loaded)
            {
                PopulateData();
            }
        }

        /// <summary>
        /// The rows of the changed items show their new values; an item the screen does not show
        /// yet (or a renumbering) brings the rows to the provider again.
        /// </summary>
        public void Handle(DirectCostScheduleItemsModelPropertyUpdatedClientMessage message)
        {
            var ids = message.ItemIds ?? new HashSet<Guid>();
            var rows = _items.Where(row => ids.Contains(row.Id)).ToArray();
            if (rows.Length != ids.Count || !IsInLineOrder())
            {
                PopulateData();
            }

            foreach (var row in rows)
            {
                row.Refresh();
            }
        }

        /// <summary>
        /// The broker hands a message to the handlers of its own type only: the provider's two
        /// kinds of item change.
        /// </summary>
        public void Handle(DirectCostScheduleItemsChangedClientMessage message) => Handle((DirectCostScheduleItemsModelPropertyUpdatedClientMessage)message);

        public void Handle(DirectCostScheduleItemsParentChangedClientMessage message) => Handle((DirectCostScheduleItemsModelPropertyUpdatedClientMessage)message);

        public void Handle(DirectCostScheduleItemRowsAddedClientMessage message) => PopulateData();

        public void Handle(DirectCostScheduleItemRowsInsertedClientMessage message) => PopulateData();

        public void Handle(DirectCostScheduleItemRowsRemovedClientMessage message) => PopulateData();

        /// <summary>
        /// The item before the given one in the schedule's rows (for the cost estimate screen's
        /// previous button); none for the first row or an item not in the schedule.
        /// </summary>
        public void Handle(GetPreviousDirectCostScheduleItemModelClientRequest message) => AnswerAdjacentItem(message, -1);

        public void Handle(GetNextDirectCostScheduleItemModelClientRequest message) => AnswerAdjacentItem(message, 1);

        public void Handle(OperationHandlerClientRequest message)
        {
            message.OperationHandler = OperationHandler;
            message.IsHandled = true;
        }

        public void Handle(GetLineItemsClientRequest<DirectCostScheduleItemViewModel> message)
        {
            message.Items = _items;
            message.IsHandled = true;
        }

        public void Handle(ShowPropertiesPaneClientRequest message)
        {
            DirectPropertiesViewModel?.DisplayPropertiesPane();
            message.IsHandled = true;
        }

        /// <summary>
        /// Opens (or brings forward) the cost estimate of the row's item.
        /// </summary>
        public void OpenCostEstimate(DirectCostScheduleItemViewModel row)
        {
            if (row != null)
            {
                _costEstimateActivator?.Activate(new DirectScheduleItemCostEstimateActivationContext(row.Id));
            }
        }

        /// <summary>
        /// Whether the grid's cell of the row can be edited: the screen and the row's field are not
        /// read-only, and an update strategy changes that field.
        /// </summary>
        public bool CanEditField(DirectCostScheduleItemViewModel row, string columnFieldName)
        {
            return row != null && !IsReadOnly && !row.IsFieldReadOnly(FieldName(columnFieldName))
                && Enum.TryParse(FieldName(columnFieldName), out DirectCostScheduleItemFields field) && StrategyFor(field) != null;
        }

        /// <summary>
        /// Hands the new value of a field of the rows (an edited cell of the grid) to the update
        /// strategy of that field, in the screen's lock scope. False when the value is unchanged,
        /// and (with a warning) when no strategy changes that field.
        /// </summary>
        public bool UpdateField(DirectCostScheduleItemViewModel[] rows, string columnFieldName, object value, object oldValue)
        {
            if (Equals(value, oldValue) || !Enum.TryParse(FieldName(columnFieldName), out DirectCostScheduleItemFields field) || field == DirectCostScheduleItemFields.None)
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

        private Meta<Lazy<IUpdateStrategy>, IUpdateMetadata> StrategyFor(DirectCostScheduleItemFields field)
        {
            return field == DirectCostScheduleItemFields.None ? null : _updateStrategies.FirstOrDefault(s =>
                s.Metadata.FieldType == typeof(DirectCostScheduleItemFields) && ((DirectCostScheduleItemFields)s.Metadata.Field).HasFlag(field));
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
            if (close)
            {
                DirectPropertiesViewModel?.Dispose();
            }
        }

        /// <summary>
        /// The grid's columns bind the row or its model ("Model.Description"); the field is the
        /// last part of the path.
        /// </summary>
        private static string FieldName(string columnFieldName)
        {
            var path = columnFieldName ?? string.Empty;
            return path.Substring(path.LastIndexOf('.') + 1);
        }

        private bool IsInLineOrder()
        {
            var rows = _items.ToArray();
            for (var i = 1; i < rows.Length; i++)
            {
                if (rows[i - 1].Model.LineNumber >= rows[i].Model.LineNumber)
                {
                    return false;
                }
            }

            return true;
        }

        private void AnswerAdjacentItem(CostScheduleItemModelClientRequest message, int offset)
        {
            var rows = _items.ToArray();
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
