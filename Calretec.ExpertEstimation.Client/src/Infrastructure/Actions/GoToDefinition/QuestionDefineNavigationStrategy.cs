/*
 * Opens the question defines screen of the schedule item whose estimate is open in the lock scope.
 * NavigateTo asks for that item's id and decides from the direct cost schedule provider which
 * schedule the item belongs to. It then hands the id, the schedule type and the lock scope to a
 * view activator instead of publishing a view request.
 */
using System;
using Calretec.ExpertEstimation.Client.ViewActivators.QuestionDefines;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates;
using Calretec.ExpertEstimation.Client.Views;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Actions.GoToDefinition
{
    /// <summary>
    /// A question define: the question defines screen of the schedule item whose cost estimate
    /// screen holds the lines (nothing opens for an estimate of no schedule item).
    /// </summary>
    public class QuestionDefineNavigationStrategy : IDefineNavigationStrategy<CostEstimateLineViewModel>
    {
        private readonly IClientEventBroker _clientEventBroker;
        private readonly IDirectCostScheduleProvider _directCostScheduleProvider;
        /// <summary>
        /// This activator opens the question defines screen from its context; this strategy
        /// publishes no view request of its own.
        /// </summary>
        private readonly IContextualViewActivator<ScheduleEstimateQuestionDefineActivationContext> _questionDefineViewActivator;

        public QuestionDefineNavigationStrategy(IClientEventBroker clientEventBroker, IDirectCostScheduleProvider directCostScheduleProvider,
            IContextualViewActivator<ScheduleEstimateQuestionDefineActivationContext> questionDefineViewActivator)
        {
            _clientEventBroker = clientEventBroker;
            _directCostScheduleProvider = directCostScheduleProvider;
            _questionDefineViewActivator = questionDefineViewActivator;
        }

        public bool CanOpenView => true;

        public DefinedValueType DefineType => DefinedValueType.QuestionDefine;

        public void NavigateTo(ReferencedDefineDataModel dto, CostEstimateLineViewModel[] selectedItems, Guid lockScope)
        {
            var request = new GetCostEstimateScheduleItemIdClientRequest(lockScope);
            // If the request goes unanswered, for example for an estimate of no schedule item, the
            // method returns before any screen is opened.
            if (!_clientEventBroker.PublishClientRequest(request, false))
            {
                return;
            }

            // Any id the direct cost schedule does not hold counts as overhead. For example, an id
            // found in ItemsById gives DirectCostSchedule, and every other id gives
            // OverheadCostSchedule, even one held by neither schedule.
            var scheduleType = _directCostScheduleProvider.ItemsById.ContainsKey(request.CostScheduleLineId)
                ? CostScheduleType.DirectCostSchedule
                : CostScheduleType.OverheadCostSchedule;
            _questionDefineViewActivator.Activate(new ScheduleEstimateQuestionDefineActivationContext(request.CostScheduleLineId, scheduleType, lockScope));
        }
    }
}
