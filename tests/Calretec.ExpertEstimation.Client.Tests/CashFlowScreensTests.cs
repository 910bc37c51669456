using System;
using System.Linq;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowGraph;
using Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowGraph.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    public class CashFlowScreensTests
    {
        /// <summary>
        /// The cash flow graph shows the period results of the active scenario from the server's
        /// results service, and its Refresh action reads them again.
        /// </summary>
        [Fact]
        public void CashFlowGraphShowsTheScenarioResultsAndItsRefreshReadsThemAgain()
        {
            var broker = new ClientEventBroker(new IMessageInterceptor[0]);
            var calls = 0;
            var service = new ProxyGenerator().CreateInterfaceProxyWithoutTarget<ICashFlowScenarioResultsQueryService>(new Answers(i =>
            {
                calls++;
                var result = new CalculatedCashFlowScenarioResultDto { CashFlowScenarioName = "Base" };
                result.DailyResults.AddRange(Enumerable.Range(1, calls).Select(day => new CalculatedCashFlowDailyResultDto { ResultDayNumber = day }));
                return new GetCashFlowScenarioResultsResponse { CalculatedCashFlowScenarioResultDto = result };
            }));
            var screen = new CashFlowGraphViewModel(broker, null, service);
            var refresh = new RefreshDataAction(broker, null, null);
            refresh.SetLockScope(screen.LockScope);
            broker.Subscribe(screen);

            screen.PopulateData();
            Assert.Equal(new[] { "Base" }, screen.OptionsDisplay);
            refresh.OnExecute();

            Assert.Equal(new[] { 1, 2 }, screen.Results.Select(r => r.ResultDayNumber));
            GC.KeepAlive(screen);
        }
    }
}
