/*
 * Project data provider for cash flow scenarios. It offers a bindable collection of all scenarios,
 * the active scenario, and two flags: whether escalation is enabled and whether escalation is
 * included in sell.
 */
#nullable enable

using Calretec.ExpertEstimation.Client.Models.CashFlowScenarios;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;

namespace Calretec.ExpertEstimation.Client.Providers
{
    public interface ICashFlowScenarioProvider : IProjectModelDataProvider
    {
        CashFlowScenarioModel GetActiveCashFlowScenario();

        bool IsEscalationEnabled { get; }

        bool IsEscalationIncludedInSell { get; }

        BindableCollectionEx<CashFlowScenarioModel> Items { get; }
    }
}
