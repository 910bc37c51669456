/*
 * Runs the client shell against the server fixture to check the overhead quantities-over-time
 * screen end to end. The project is seeded with two overhead items that carry quantities and a
 * weekly quantities-over-time scenario. The test then opens the scenario list, focuses the
 * scenario, finds the Overhead Cost Scheduling item in the tab's ribbon and runs it. It checks the
 * new screen's rows and dates, enters a quantity through UpdateField, and reads it back from the
 * cash flow query service to confirm the server stored it.
 */
using System;
using System.Linq;
using System.Threading;
using Autofac;
using Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowScenarios;
using Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowScenarios.Actions;
using Calretec.ExpertEstimation.Client.ViewModels.CashFlow.QuantitiesOverTime;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Cashflow;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    [Collection(nameof(ServerFixture))]
    public class QuantitiesOverTimeTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _fixture;

        public QuantitiesOverTimeTests(ServerFixture fixture)
        {
            _fixture = fixture;
        }

        /// <summary>
        /// In the client as it joins itself, a quantities over time scenario selected on the Cash
        /// Flow Scenarios screen and its ribbon's Overhead Cost Scheduling run: the screen shows a
        /// row per overhead item with the scenario's dates, and a quantity entered in a date cell
        /// (as the view's CellValueChanged hands it on) is stored by the server.
        /// </summary>
        [Fact]
        public void OverheadCostSchedulingShowsTheOverheadItemsAndStoresAnEnteredQuantity()
        {
            using var client = new ClientShell(_fixture);
            // Scenario start. A 14-day span with weekly periods is expected to give three dates:
            // start, start + 7 and start + 14.
            var start = new DateTime(2026, 1, 5);
            client.OpenNewProject(() =>
            {
                // Items with a quantity (the others are text lines, which get no activity).
                var overheads = IoC.Container.Resolve<IOverheadCostScheduleCommandService>();
                var items = overheads.AddScheduleItems(new AddOverheadScheduleItemsRequest
                {
                    NumberToAdd = 2, CostEstimateCalculationMode = CostEstimateCalculationMode.Quantity
                }).NewItemIds;
                var quantities = new UpdateOverheadCostScheduleQuantityRequest();
                // Sets a quantity of 10 on both new items.
                quantities.UpdateQuantityRequests.AddRange(items.Select(id => new WebServices.Shared.UpdateQuantityRequestDto(id, null, 10m, false)));
                overheads.UpdateQuantity(quantities);
                // The scenario draws its activities from the cost schedule and uses the project's
                // first cash flow calendar; First throws if the project has no calendar.
                IoC.Container.Resolve<ICashFlowCommandService>().CreateScenario(new CreateScenarioRequest
                {
                    Name = "Weekly", ActivitySource = ActivitySource.CostSchedule, CalculationMethod = CashFlowCalculationMethod.QuantitiesOverTime,
                    StartDate = start, FinishDate = start.AddDays(14), PeriodLength = CashFlowPeriodLength.Week,
                    CalendarId = IoC.Container.Resolve<IProjectQueryService>().GetProjectProperties(new GetProjectPropertiesRequest()).ProjectProperties.CashFlow.Calendars.First().Id
                });
            });
            client.Broker.PublishClientRequest(new ViewClientRequest(typeof(CashFlowScenarioListViewModel)));
            var tab = client.Shell.ActiveItem.ActiveItem;
            var scenarios = Assert.IsType<CashFlowScenarioListViewModel>(tab.ChildViewModel);
            // The list loads asynchronously; once it holds the one scenario, that scenario is
            // focused so the ribbon action has one to work on.
            Assert.True(SpinWait.SpinUntil(() => scenarios.IsReady && scenarios.Items.Count == 1, 30000));
            scenarios.FocusedItem = scenarios.Items.Single();
            // Searches every category, page and group of the tab's ribbon for the one item whose
            // action is ViewOverheadCostSchedulingAction; Single fails if there are none or more
            // than one.
            var scheduling = tab.Categories.SelectMany(c => c.Pages).SelectMany(p => p.Groups).SelectMany(g => g.Items)
                .Single(i => i.Action is ViewOverheadCostSchedulingAction).Command;
            Assert.True(SpinWait.SpinUntil(() => scheduling.CanExecute(null), 30000));
            scheduling.Execute(null);

            // Running the action is expected to open a new active tab holding the quantities
            // screen.
            var screen = Assert.IsType<OverheadCostQuantitiesOverTimeViewModel>(client.Shell.ActiveItem.ActiveItem.ChildViewModel);
            Assert.True(SpinWait.SpinUntil(() => screen.IsReady && screen.Items.Count == 2, 30000), $"{screen.Items.Count}");
            Assert.Equal(new[] { start, start.AddDays(7), start.AddDays(14) }, screen.Dates);
            var row = screen.Items[0];
            // Enters 5 in the second week's column of the first row, using the field name
            // QuantityColumns gives for that date; UpdateField must return true.
            Assert.True(screen.UpdateField(new[] { row }, QuantityColumns.GetFieldName(start.AddDays(7)), 5m, null));

            // Reads back from the server: the row's activity, found by ActivityId among the single
            // scenario's overhead activities, must hold 5 at start + 7.
            var stored = IoC.Container.Resolve<ICashFlowQueryService>().GetAllScenarios(new GetAllCashFlowScenariosRequest()).CashFlowScenarios.Single()
                .Activities.Single(a => a.ActivityType == ActivityType.OverheadCosts).Activities.Single(a => a.Id == row.ActivityId);
            Assert.Equal(5m, stored.Quantities[start.AddDays(7)]);
        }
    }
}
