/*
 * Shows the cash flow scenario's daily results as a graph. LoadGraphData, a hook of the graph base
 * class, fetches the scenario results from the query service. It then replaces the Results
 * collection with their daily results and passes the scenario name to the options display.
 */
using System.Collections.Generic;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.ViewModels.Graphing;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios.Query;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowGraph
{
    /// <summary>
    /// The cash flow graph of the active scenario: its period results, read from the server's cash
    /// flow scenario results service on first activation and on the graph's Refresh action.
    /// </summary>
    [ViewId(ViewIdReference.CashFlowGraphViewModelViewId)]
    public class CashFlowGraphViewModel : GraphViewModel
    {
        private readonly ICashFlowScenarioResultsQueryService _cashFlowScenarioResultsQueryService;

        public CashFlowGraphViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ICashFlowScenarioResultsQueryService cashFlowScenarioResultsQueryService)
            : base(clientEventBroker, securityProvider, null, null)
        {
            _cashFlowScenarioResultsQueryService = cashFlowScenarioResultsQueryService;
            DisplayName = "Cash Flow Graph";
        }

        public BindableCollection<CalculatedCashFlowDailyResultDto> Results { get; } = new BindableCollection<CalculatedCashFlowDailyResultDto>();

        protected override void LoadGraphData()
        {
            // The request is sent with none of its properties set.
            var result = _cashFlowScenarioResultsQueryService.GetCashFlowScenarioResults(new GetCashFlowScenarioResultsRequest())
                .CalculatedCashFlowScenarioResultDto;
            // Results are cleared before adding, so each load replaces the data rather than
            // appending to it. When the response has no scenario result, the collection ends up
            // empty.
            Results.Clear();
            Results.AddRange(result?.DailyResults ?? new List<CalculatedCashFlowDailyResultDto>());
            // Without a scenario result, the options display gets a single null name.
            SetOptionsDisplay(new[] { result?.CashFlowScenarioName });
        }
    }
}
