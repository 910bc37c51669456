/*
 * Supplies the properties pane base class with a way to save one user column value for several
 * selected rows, using one command service call. It also tells the base class to refresh whenever
 * item user column values or the project's user columns change. The base class takes the map of
 * failed items that the save returns; what it does with that map is up to the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Providers.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectProperties;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead
{
    /// <summary>
    /// The properties pane of the overhead cost schedule screen (the user column values of the
    /// selected rows), saved through the overhead cost schedule command service.
    /// </summary>
    public class OverheadCostSchedulePropertiesViewModel : CostSchedulePropertiesViewModelBase<OverheadCostScheduleItemViewModel, OverheadCostScheduleItemDataModel>,
        IHandle<OverheadCostScheduleItemUserColumnValuesChangedClientMessage>,
        IHandle<UserColumnsChangedClientMessage>
    {
        /// <summary>
        /// Only the lock scope comes from the caller; the base and command services are supplied
        /// when the delegate is resolved.
        /// </summary>
        public delegate OverheadCostSchedulePropertiesViewModel Factory(Guid lockScope);

        private readonly IOverheadCostScheduleCommandService _commandService;

        public OverheadCostSchedulePropertiesViewModel(Guid lockScope, IClientEventBroker clientEventBroker, IUserColumnsProvider userColumnsProvider,
            IOverheadCostScheduleCommandService commandService)
            : base(lockScope, clientEventBroker, userColumnsProvider)
        {
            _commandService = commandService;
        }

        /// <summary>
        /// Builds one request per item, each with the same column id and value, and sends them all
        /// in a single call. The result maps each failed item id to its error messages.
        /// </summary>
        protected override IDictionary<Guid, string[]> SaveUserColumnValue(IReadOnlyCollection<OverheadCostScheduleItemViewModel> items, Guid columnId, string value)
        {
            return _commandService.UpdateUserColumnValues(new UpdateOverheadCostScheduleUserColumnValuesRequest
            {
                Requests = items.Select(i => new UpdateOverheadCostScheduleItemUserColumnValueRequestDto { Id = i.Id, ColumnId = columnId, Value = value }).ToList()
            }).FailedUpdatedItems;
        }

        /// <summary>
        /// Any change to item user column values signals the base class to refresh, whichever items
        /// changed.
        /// </summary>
        public void Handle(OverheadCostScheduleItemUserColumnValuesChangedClientMessage message) => SignalRefresh();

        /// <summary>
        /// Added, removed or updated user columns also trigger a refresh, so the pane's column list
        /// stays current.
        /// </summary>
        public void Handle(UserColumnsChangedClientMessage message) => SignalRefresh();
    }
}
