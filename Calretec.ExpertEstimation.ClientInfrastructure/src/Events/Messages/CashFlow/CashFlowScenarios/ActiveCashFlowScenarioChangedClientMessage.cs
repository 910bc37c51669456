namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CashFlow.CashFlowScenarios
{
    /// <summary>
    /// Another cash-flow scenario became the project's active scenario.
    /// </summary>
    public class ActiveCashFlowScenarioChangedClientMessage : ClientMessageBase
    {
    }
}
