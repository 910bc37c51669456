/*
 * Reports the loading status of the cash-flow scenario provider by handing it to the shared
 * ProviderLoadedStatusChangedMessage base; this class adds nothing of its own.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CashFlow.CashFlowScenarios
{
    public class CashFlowScenarioProviderLoadedStatusChangedClientMessage : ProviderLoadedStatusChangedMessage
    {
        public CashFlowScenarioProviderLoadedStatusChangedClientMessage(ProviderLoadedStatus status) : base(status)
        {
        }
    }
}
