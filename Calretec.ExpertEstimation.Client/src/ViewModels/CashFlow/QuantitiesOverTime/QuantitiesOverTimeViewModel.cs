/*
 * Shows, for one cash flow scenario, a grid of activities against dates, where each cell is the
 * activity's quantity on that date, and keeps the grid in step with the server. PopulateData
 * fetches the scenario, keeps the child activities of the root of the subclass's ActivityType,
 * links each one to a cost schedule item model, and builds the rows and the ordered date list. The
 * view's date columns are rebuilt from Dates once both the data and the view exist. Commands reach
 * the screen through broker requests of its lock scope, which it answers with its scenario id,
 * operation handler, line numbers and grid selection. Server messages for this scenario then patch
 * row quantities in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac.Features.Metadata;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.CashFlow;
using Calretec.ExpertEstimation.Client.Models.CashFlowScenarios;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Activities;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages.Activities;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.QuantitiesOverTime
{
    /// <summary>
    /// The quantities over time screen of one cash flow scenario (parameter "scenario"): a row per
    /// cost schedule activity of the scenario (a child of its root activity of the screen's kind,
    /// allocated to one cost schedule item) with its quantity on each date. Edits and fills run as
    /// undoable operations of this screen's scope; the server's quantity messages update the rows.
    /// </summary>
    public abstract class QuantitiesOverTimeViewModel<TDataModel, TItemViewModel> : ViewModel,
        IHandle<GetParentIdClientRequest>,
        IHandle<OperationHandlerClientRequest>,
        IHandle<GetCurrentLineNumbersClientRequest>,
        IHandle<GoToLineNumberClientMessage>,
        IHandle<QuantitiesOverTimeSelectionClientRequest<TDataModel>>,
        IHandle<ActivityQuantitiesChangedMessage>,
        IHandle<ActivityQuantityChangedMessage>
        where TDataModel : CostScheduleItemDataModel
        where TItemViewModel : QuantitiesOverTimeItemViewModel<TDataModel>
    {
        private readonly ICashFlowQueryService _cashFlowQueryService;
        private readonly ICostScheduleProvider<TDataModel> _costScheduleProvider;
        private readonly CashFlowScenarioModel _scenario;
        private readonly IEnumerable<Meta<Lazy<IUpdateStrategy>, IUpdateMetadata>> _updateStrategies;
        /// <summary>
        /// Operations run through this handler belong to this screen's scope. It is replaced
        /// whenever the scope changes, so the requests and the handler always agree.
        /// </summary>
        private OperationHandler _operationHandler;
        private TItemViewModel _selectedItem;

        protected QuantitiesOverTimeViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ICashFlowQueryService cashFlowQueryService, ICostScheduleProvider<TDataModel> costScheduleProvider,
            CashFlowScenarioModel scenario, string title, IEnumerable<Meta<Lazy<IUpdateStrategy>, IUpdateMetadata>> updateStrategies)
            : base(clientEventBroker, securityProvider)
        {
            _updateStrategies = updateStrategies;
            _operationHandler = new OperationHandler(clientEventBroker, LockScope);
            _cashFlowQueryService = cashFlowQueryService;
            _costScheduleProvider = costScheduleProvider;
            _scenario = scenario;
            Items = new BindableCollectionEx<TItemViewModel>();
            DisplayName = $"{title} - {scenario.Name}";
        }

        public BindableCollectionEx<TItemViewModel> Items { get; }

        /// <summary>
        /// The dates of the quantity columns, in order.
        /// </summary>
        public DateTime[] Dates { get; private set; } = Array.Empty<DateTime>();

        public TItemViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (Equals(_selectedItem, value)) return;
                _selectedItem = value;
                NotifyOfPropertyChange();
            }
        }

        /// <summary>
        /// The root activity of this screen's kind of cost schedule items (its children are the rows).
        /// </summary>
        protected abstract ActivityType ActivityType { get; }

        /// <summary>
        /// The cost schedule items the activity is allocated to.
        /// </summary>
        protected abstract IEnumerable<Guid> GetAllocatedItemIds(ActivityDto activity);

        protected abstract TItemViewModel CreateItem(Guid activityId, TDataModel model, IDictionary<DateTime, decimal?> quantities);

        public override void SetLockScope(Guid lockScope)
        {
            base.SetLockScope(lockScope);
            _operationHandler = new OperationHandler(ClientEventBroker, lockScope);
        }

        /// <summary>
        /// Runs after the screen's data has loaded (PopulateData, on opening).
        /// </summary>
        public override IEnumerable<IResult> Initialize()
        {
            // Rows come from PopulateData, so this only sets IsReady.
            IsReady = true;
            yield break;
        }

        /// <summary>
        /// Loads the scenario's activities of this kind from the server, one row per activity.
        /// </summary>
        public override void PopulateData()
        {
            var response = _cashFlowQueryService.GetAllScenarios(new GetAllCashFlowScenariosRequest());
            if (!response.Success)
            {
                Alert.OfError(DisplayName, string.Join(Environment.NewLine, response.ErrorMessages.Select(m => m.ToString())));
                return;
            }

            // If the scenario no longer exists on the server, there are no rows and no dates.
            var scenario = response.CashFlowScenarios.FirstOrDefault(s => s.Id == _scenario.Id);
            // Only one level is expanded, the direct children of each root activity of this kind;
            // null activity lists count as empty.
            var activities = scenario == null
                ? new List<ActivityDto>()
                : (scenario.Activities ?? new List<ActivityDto>()).Where(a => a.ActivityType == ActivityType)
                    .SelectMany(a => a.Activities ?? new List<ActivityDto>()).ToList();

            // Each activity maps to its first allocated item; activities with none give Guid.Empty
            // and are dropped. Two activities with the same Id make ToDictionary throw.
            var itemIdByActivityId = activities
                .Select(a => new { a.Id, ItemId = GetAllocatedItemIds(a).FirstOrDefault() })
                .Where(a => a.ItemId != Guid.Empty)
                .ToDictionary(a => a.Id, a => a.ItemId);
            // An item shared by several activities is fetched once; any id that gets no returned
            // model leaves its activity out below.
            var modelsById = _costScheduleProvider.GetModelsForIds(itemIdByActivityId.Values.Distinct()).ToDictionary(m => m.Id);

            // Dates is the sorted union of every activity's quantity dates, including activities
            // that get no row, and each activity's Quantities must be non-null. For example, A
            // with 1 Mar and 1 Feb and B with 1 Feb give [1 Feb, 1 Mar].
            Dates = activities.SelectMany(a => a.Quantities.Keys).Distinct().OrderBy(d => d).ToArray();
            // Each row gets its own copy of the activity's quantities, and the rows are ordered by
            // their item's line number.
            Items.ReplaceWith(activities
                .Where(a => itemIdByActivityId.ContainsKey(a.Id) && modelsById.ContainsKey(itemIdByActivityId[a.Id]))
                .Select(a => CreateItem(a.Id, modelsById[itemIdByActivityId[a.Id]], new Dictionary<DateTime, decimal?>(a.Quantities)))
                .OrderBy(i => i.Model.LineNumber)
                .ToList());
            NotifyOfPropertyChange(nameof(Dates));
            // OnViewLoaded also builds the columns; building them here as well covers data that
            // arrives after the view. This runs on the UI thread because it changes the view.
            Execute.OnUIThread(CreateQuantityColumns);
        }

        /// <summary>
        /// A value edited in a date column goes to the quantity update strategy of this screen's
        /// rows (the direct and overhead strategies share the field's metadata, so it is picked by
        /// its item type).
        /// </summary>
        public bool UpdateField(TItemViewModel[] rows, string columnFieldName, object value, object oldValue)
        {
            // Returns false, and sends nothing, for columns that are not date columns and for
            // values that did not change.
            var date = QuantityColumns.TryGetDate(columnFieldName);
            if (Equals(value, oldValue) || date == null)
            {
                return false;
            }

            // The direct and overhead strategies share the field type, so the generic type test
            // picks this screen's strategy; First throws when none is registered.
            var strategy = _updateStrategies.Where(s => s.Metadata.FieldType == typeof(QuantitiesOverTimeFields))
                .Select(s => s.Value.Value).OfType<UpdateStrategy<TItemViewModel, DateTime>>().First();
            // The single edited value and its old value are repeated once per row, so a multi-row
            // edit sets every row's quantity on that date to the same value.
            strategy.Execute(LockScope, rows.Cast<object>().ToArray(), date.Value, rows.Select(_ => value).ToArray(), rows.Select(_ => oldValue).ToArray());
            return true;
        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            CreateQuantityColumns();
        }

        private void CreateQuantityColumns()
        {
            // Does nothing until a view that implements IHaveQuantityOverTimeColumns is attached.
            if (GetView() is IHaveQuantityOverTimeColumns view)
            {
                // Old columns are removed first, so a reload replaces the date columns instead of
                // appending to them.
                view.RemoveQuantityColumns();
                view.CreateQuantityColumns(Dates);
            }
        }

        public void Handle(GetParentIdClientRequest message)
        {
            // Gives commands of this scope the scenario id, which UpdateQuantitiesAction uses to
            // find the scenario to fill.
            message.Id = _scenario.Id;
            message.IsHandled = true;
        }

        public void Handle(OperationHandlerClientRequest message)
        {
            // Hands out this screen's handler, so operations started elsewhere run in its scope.
            message.OperationHandler = _operationHandler;
            message.IsHandled = true;
        }

        public void Handle(GetCurrentLineNumbersClientRequest message)
        {
            // Line numbers come in row order, which is ascending line number after PopulateData.
            message.LineNumbers = Items.Select(i => i.Model.LineNumber).ToArray();
            message.IsHandled = true;
        }

        public void Handle(GoToLineNumberClientMessage message)
        {
            // A line number with no row leaves the selection unchanged.
            var item = Items.FirstOrDefault(i => i.Model.LineNumber == message.LineNumber);
            if (item != null)
            {
                SelectedItem = item;
            }
        }

        /// <summary>
        /// The rows selected in the grid and the dates of the selected quantity cells.
        /// </summary>
        public void Handle(QuantitiesOverTimeSelectionClientRequest<TDataModel> message)
        {
            var grid = (GetView() as IHaveQuantityOverTimeColumns)?.Grid;
            // Without a grid the request is left unhandled.
            if (grid == null) return;

            // Only rows of this screen's data model type are returned; a null selection counts as
            // empty.
            message.SelectedItems = (grid.SelectedItems ?? new object[0]).OfType<QuantitiesOverTimeItemViewModel<TDataModel>>().ToArray();
            // Cells outside the date columns are ignored, and dates are deduplicated and sorted,
            // so one date selected in several rows appears once.
            message.SelectedDates = (grid.SelectedCellInformation ?? new List<ClientInfrastructure.Interfaces.Behaviours.ICellInformation>())
                .Select(c => QuantityColumns.TryGetDate(c.FieldName))
                .Where(d => d.HasValue)
                .Select(d => d.Value)
                .Distinct()
                .OrderBy(d => d)
                .ToArray();
            message.IsHandled = true;
        }

        public void Handle(ActivityQuantitiesChangedMessage message)
        {
            // Messages for other scenarios are ignored.
            if (message.ScenarioId != _scenario.Id) return;

            Execute.OnUIThread(() =>
            {
                foreach (var item in Items)
                {
                    // Only rows named in the message change, and only on the dates it lists; null
                    // entries are skipped.
                    if (message.DateQuantitiesByActivityId.TryGetValue(item.ActivityId, out var changed) && changed?.DateQuantities != null)
                    {
                        SetQuantities(item, changed.DateQuantities);
                    }
                }
            });
        }

        public void Handle(ActivityQuantityChangedMessage message)
        {
            if (message.ScenarioId != _scenario.Id) return;

            Execute.OnUIThread(() =>
            {
                foreach (var item in Items.Where(i => i.ActivityId == message.ActivityId))
                {
                    // A single-date change goes through the same merge as a multi-date one.
                    SetQuantities(item, new Dictionary<DateTime, decimal?> { { message.Date, message.Quantity } });
                }
            });
        }

        /// <summary>
        /// Replaces the row's quantities on the given dates (a new dictionary, so the row raises its
        /// change notifications).
        /// </summary>
        private static void SetQuantities(TItemViewModel item, IDictionary<DateTime, decimal?> changes)
        {
            // For example, {1 Feb: 5, 1 Mar: 3} with the change {1 Mar: null} becomes {1 Feb: 5, 1
            // Mar: null}. A date not yet in Dates is added to the row but gets no column until
            // PopulateData runs again.
            var quantities = new Dictionary<DateTime, decimal?>(item.Quantities);
            foreach (var change in changes)
            {
                quantities[change.Key] = change.Value;
            }

            item.Quantities = quantities;
        }
    }
}
