/*
 * Asks the cost estimate screen of the given lock scope to open its managed defines screen. Unlike
 * the global strategy, it requests no view itself: it publishes a message carrying only the lock
 * scope.
 */
using System;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Actions.GoToDefinition
{
    /// <summary>
    /// A managed define: the cost estimate screen of the lines opens its managed defines screen.
    /// </summary>
    public class ManagedDefineNavigationStrategy : IDefineNavigationStrategy<CostEstimateLineViewModel>
    {
        private readonly IClientEventBroker _clientEventBroker;

        public ManagedDefineNavigationStrategy(IClientEventBroker clientEventBroker)
        {
            _clientEventBroker = clientEventBroker;
        }

        public bool CanOpenView => true;

        public DefinedValueType DefineType => DefinedValueType.ManagedDefine;

        public void NavigateTo(ReferencedDefineDataModel dto, CostEstimateLineViewModel[] selectedItems, Guid lockScope)
        {
            // The message holds the lock scope and nothing else, so the define named in dto is not
            // passed on.
            _clientEventBroker.PublishClientMessage(new NavigateToManagedDefineClientMessage(lockScope));
        }
    }
}
