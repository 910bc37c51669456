/*
 * Writes a user column value typed into the properties pane to every selected direct schedule row
 * with a single command service call. It asks the pane to refresh when either the items' user
 * column values or the column definitions themselves change. The lock scope is fixed at creation
 * through the Factory delegate and passed to the base together with the broker and the user
 * columns provider.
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
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct
{
    /// <summary>
    /// The properties pane of the direct cost schedule screen (the user column values of the
    /// selected rows), saved through the direct cost schedule command service.
    /// </summary>
    public class DirectCostSchedulePropertiesViewModel : CostSchedulePropertiesViewModelBase<DirectCostScheduleItemViewModel, DirectCostScheduleItemDataModel>,
        IHandle<DirectCostScheduleItemUserColumnValuesChangedClientMessage>,
        IHandle<UserColumnsChangedClientMessage>
    {
        /// <summary>
        /// The screen invokes this with its own LockScope, while the container supplies the other
        /// constructor arguments.
        /// </summary>
        public delegate DirectCostSchedulePropertiesViewModel Factory(Guid lockScope);

        private readonly IDirectCostScheduleCommandService _commandService;

        public DirectCostSchedulePropertiesViewModel(Guid lockScope, IClientEventBroker clientEventBroker, IUserColumnsProvider userColumnsProvider,
            IDirectCostScheduleCommandService commandService)
            : base(lockScope, clientEventBroker, userColumnsProvider)
        {
            _commandService = commandService;
        }

        /// <summary>
        /// Each row becomes one DTO carrying the same column id and value, so two rows and the
        /// value "A" send two DTOs in one request; the response's FailedUpdatedItems map is handed
        /// back unchanged.
        /// </summary>
        protected override IDictionary<Guid, string[]> SaveUserColumnValue(IReadOnlyCollection<DirectCostScheduleItemViewModel> items, Guid columnId, string value)
        {
            return _commandService.UpdateUserColumnValues(new UpdateDirectCostScheduleUserColumnValuesRequest
            {
                Requests = items.Select(i => new UpdateDirectCostScheduleItemUserColumnValueRequestDto { Id = i.Id, ColumnId = columnId, Value = value }).ToList()
            }).FailedUpdatedItems;
        }

        /// <summary>
        /// Both handlers only signal a refresh rather than patching values from the message.
        /// </summary>
        public void Handle(DirectCostScheduleItemUserColumnValuesChangedClientMessage message) => SignalRefresh();

        public void Handle(UserColumnsChangedClientMessage message) => SignalRefresh();
    }
}
