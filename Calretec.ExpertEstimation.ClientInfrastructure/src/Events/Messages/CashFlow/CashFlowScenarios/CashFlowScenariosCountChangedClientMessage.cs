using Calretec.ExpertEstimation.ClientInfrastructure.Events;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CashFlow.CashFlowScenarios
{
    /// <summary>
    /// The number of cash flow scenarios changed.
    /// </summary>
    public class CashFlowScenariosCountChangedClientMessage : ClientMessageBase
    {
        public CashFlowScenariosCountChangedClientMessage(int count)
        {
            Count = count;
        }

        public int Count { get; }
    }
}
