using System;
using System.Linq;
using System.Threading;
using Autofac;
using Caliburn.Micro;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowGraph;
using Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowGraph.Actions;
using Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowScenarioOptions;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios.Query;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Cashflow;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    [Collection(nameof(ServerFixture))]
    public class CashFlowScreensTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _fixture;

        public CashFlowScreensTests(ServerFixture fixture)
        {
            _fixture = fixture;
        }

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

        /// <summary>
        /// In the client as it joins itself (its own container and broker against a server copy),
        /// a scenario's options dialog, made as the workspace makes the screen of the view request
        /// ViewScenarioOptionsAction sends (with the scenario) and activated as its window
        /// activates it: an income delay typed on its Income page and saved reaches the server.
        /// </summary>
        [Fact]
        public void AnIncomeDelaySavedInTheScenarioOptionsDialogReachesTheServer()
        {
            using var client = new ClientShell(_fixture);
            client.OpenNewProject(() => IoC.Container.Resolve<ICashFlowCommandService>().CreateScenario(new CreateScenarioRequest
            {
                Name = "Base", ActivitySource = ActivitySource.CostSchedule, CalculationMethod = CashFlowCalculationMethod.ScheduledActivities,
                CalendarId = IoC.Container.Resolve<IProjectQueryService>().GetProjectProperties(new GetProjectPropertiesRequest()).ProjectProperties.CashFlow.Calendars.First().Id
            }));
            using var scope = IoC.BeginNewTrackedLifetimeScope(IoC.Container);
            var dialog = scope.Resolve<CashFlowScenarioOptionsViewModel>(new NamedParameter("scenario", IoC.Container.Resolve<ICashFlowScenarioProvider>().Items.Single()));
            ((IActivate)dialog).Activate();
            Assert.True(SpinWait.SpinUntil(() => dialog.IsReady, 30000));

            dialog.Selection = CashFlowScenarioOptionsSection.ScenarioIncomeOptions;
            ((ScenarioIncomeOptionsViewModel)dialog.SelectedViewModel).IncomeDelay = 14;
            dialog.Save();

            Assert.Equal(14, IoC.Container.Resolve<ICashFlowQueryService>().GetAllScenarios(new GetAllCashFlowScenariosRequest()).CashFlowScenarios.Single().ScenarioOptions.IncomeDelay);
        }
    }
}
