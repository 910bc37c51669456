using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Providers.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.PropertiesPane;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules
{
    /// <summary>
    /// The properties pane of a cost schedule screen: the schedule's user columns with the values
    /// of the rows selected in the grid. A value typed in is saved on every selected item through
    /// the schedule's command service; the rows show it once the server's change message arrives.
    /// </summary>
    public abstract class CostSchedulePropertiesViewModelBase<TItemViewModel, TItemModel> : PropertiesViewModelBase<TItemViewModel>
        where TItemViewModel : CostScheduleItemViewModel<TItemModel>
        where TItemModel : ICostScheduleItemDataModel
    {
        private readonly IUserColumnsProvider _userColumnsProvider;

        protected CostSchedulePropertiesViewModelBase(Guid lockScope, IClientEventBroker clientEventBroker, IUserColumnsProvider userColumnsProvider)
            : base(lockScope, clientEventBroker)
        {
            _userColumnsProvider = userColumnsProvider;
        }

        public override IList<Guid> Ids => Items.Select(i => i.Id).ToList();

        public BindableCollectionEx<UserColumnValueViewModel> UserColumnValues { get; } = new BindableCollectionEx<UserColumnValueViewModel>();

        /// <summary>
        /// Sends the value of the column for the items to the server; the ids of the items it
        /// refused, with its reasons.
        /// </summary>
        protected abstract IDictionary<Guid, string[]> SaveUserColumnValue(IReadOnlyCollection<TItemViewModel> items, Guid columnId, string value);

        /// <summary>
        /// One row per schedule user column; its value is the one all selected items hold (items
        /// without a value hold null), else null.
        /// </summary>
        protected override void RefreshData()
        {
            var items = Items;
            var rows = _userColumnsProvider.ScheduleUserColumns
                .Select(column => new UserColumnValueViewModel(column.Id, column.PropertiesPaneString, CommonValue(items, column.Id), SaveValue))
                .ToArray();
            UserColumnValues.ReplaceWith(items.Count == 0 ? new UserColumnValueViewModel[0] : rows);
        }

        private static string CommonValue(IReadOnlyCollection<TItemViewModel> items, Guid columnId)
        {
            var values = items.Select(i => i.Model.UserColumnValues != null && i.Model.UserColumnValues.TryGetValue(columnId, out var value) ? value : null)
                .Distinct()
                .ToArray();
            return values.Length == 1 ? values[0] : null;
        }

        private void SaveValue(Guid columnId, string value)
        {
            var items = Items;
            if (!CanEdit || items.Count == 0)
            {
                SignalRefresh();
                return;
            }

            var failed = SaveUserColumnValue(items, columnId, value);
            if (failed != null && failed.Count > 0)
            {
                Alert.OfError("User Defined Columns", string.Join(Environment.NewLine, failed.SelectMany(f => f.Value ?? new string[0])));
                SignalRefresh();
            }
        }
    }
}
