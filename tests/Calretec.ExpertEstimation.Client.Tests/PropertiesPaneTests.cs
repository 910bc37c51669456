/*
 * Drives a full client shell against the shared server fixture to check the cost estimate
 * Properties pane end to end. The callback passed to OpenNewProject seeds the project through
 * server command services resolved from the container. The test then navigates as the UI would: it
 * opens the direct cost schedule tab, activates an estimate tab for the seeded item, sets the
 * focused line, gets the ribbon action through the broker and executes it. Screen state changes
 * asynchronously, so each expected change is awaited with SpinWait polling for up to 30 seconds.
 */
using System;
using System.Linq;
using System.Threading;
using Autofac;
using Calretec.ExpertEstimation.Client.ViewActivators.CostEstimates;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.PropertiesPane;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.CostEstimate;
using Calretec.ExpertEstimation.WebServices.Resource;
using Xunit;
using OpenPropertiesPaneAction = Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Direct.OpenCostEstimatePropertiesPaneAction;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// The cost estimate's Properties pane in the client as it joins itself (ClientShell, against a
    /// server copy).
    /// </summary>
    [Collection(nameof(ServerFixture))]
    public class PropertiesPaneTests : IClassFixture<ServerFixture>
    {
        /// <summary>
        /// Supplied by xUnit through IClassFixture; the test builds its ClientShell on it.
        /// </summary>
        private readonly ServerFixture _fixture;

        public PropertiesPaneTests(ServerFixture fixture)
        {
            _fixture = fixture;
        }

        /// <summary>
        /// A direct estimate with two lines, one selected, opened from the direct cost schedule: its
        /// ribbon's Open Properties Pane docks the Properties pane beside the tabs (a tool window, not a
        /// tab: the estimate stays shown), targeting the estimate, whose properties show that line's
        /// description and resource; the pane follows the tab shown (the schedule, then the estimate
        /// again), and run again it keeps the one pane.
        /// </summary>
        [Fact]
        public void OpenPropertiesPaneDocksThePaneBesideTheTabsFollowingTheTabShown()
        {
            // The shell is disposed when the test ends, and IoC.Container is read only after the
            // shell has been created.
            using var client = new ClientShell(_fixture);
            var container = IoC.Container;
            // Set inside the seeding callback and read right after OpenNewProject returns, so the
            // test relies on the callback having run by then.
            var itemId = Guid.Empty;
            client.OpenNewProject(() =>
            {
                // Adds one item in quantity mode; Single throws if the server returns any other
                // number of ids, which fails the test early.
                itemId = container.Resolve<IDirectCostScheduleCommandService>().AddScheduleItems(new WebServices.DirectCostSchedule.AddDirectScheduleItemsRequest
                    { NumberToAdd = 1, CostEstimateCalculationMode = CostEstimateCalculationMode.Quantity }).NewItemIds.Single();
                // The resource is priced in the project's base currency.
                var currency = container.Resolve<IProjectQueryService>().GetProjectProperties(new GetProjectPropertiesRequest()).ProjectProperties.Currency.ProjectBaseCurrency;
                var labour = container.Resolve<IResourceCommandService>().AddResourceWithDto(new AddResourceWithDtoRequest
                {
                    NewResource = new ResourceDto { Name = "LABOUR", Unit = "hr", ResourceType = ResourceType.Labour, BaseQuantity = 1m, BaseRate = 10m,
                        AppliedFactor = 1m, TaxImpost = 0m, CurrencyCode = currency, ProjectId = container.Resolve<ICurrentProject>().Id.Value }
                }).NewResource;
                container.Resolve<ICostEstimateCommandService>().UpdateDirectCostScheduleItemCostEstimate(new UpdateDirectCostScheduleItemCostEstimateRequest
                {
                    ScheduleItemId = itemId,
                    UpdateCostEstimateDto = new UpdateCostEstimateDto { Mode = CostEstimateCalculationMode.Quantity, EstimateRepresents = EstimateRepresents.Rate, Lines =
                    {
                        new CostEstimateLineDto { Id = Guid.NewGuid(), LineNumber = 1, Name = "Excavation", Quantity = 1m },
                        new CostEstimateLineDto { Id = Guid.NewGuid(), LineNumber = 2, Name = "Labour", Quantity = 2m, ResourceId = labour.Id }
                    } }
                });
            });

            // The schedule becomes the active tab and is kept as scheduleTab so the test can
            // switch back to it later.
            client.Broker.PublishClientRequest(new ViewClientRequest(typeof(DirectCostScheduleViewModel)));
            var workspace = client.Shell.ActiveItem;
            var scheduleTab = workspace.ActiveItem;
            // As a double click on the schedule's row opens it (DirectCostScheduleViewModel.OpenCostEstimate).
            container.Resolve<DirectScheduleItemCostEstimateViewActivator>().Activate(new DirectScheduleItemCostEstimateActivationContext(itemId));
            // The activator is expected to add a new tab and make it active, so the active item is
            // now the estimate tab.
            var estimateTab = workspace.ActiveItem;
            var screen = Assert.IsType<DirectCostScheduleItemCostEstimateViewModel>(estimateTab.ChildViewModel);
            // Lines load asynchronously, so the test waits until both seeded lines are present.
            Assert.True(SpinWait.SpinUntil(() => screen.Lines.Count == 2, 30000));
            // As the grid's CurrentItem and SelectedItems bindings set them.
            var line = screen.Lines.Single(l => l.LineNumber == 2);
            screen.FocusedLine = line;
            screen.SelectedLines.Add(line);

            // Asks through the broker for the OpenPropertiesPaneAction within the estimate's lock
            // scope; whoever answers fills in request.RibbonAction.
            var request = new GetRibbonActionScopedClientRequest(screen.LockScope, typeof(OpenPropertiesPaneAction));
            client.Broker.PublishClientRequest(request, false);
            var open = request.RibbonAction.Command;
            // If CanExecute never turns true, the action's CanExecuteFailedReasons are joined into
            // the failure message.
            Assert.True(SpinWait.SpinUntil(() => open.CanExecute(null), 30000), string.Join(";", request.RibbonAction.ActionBase.CanExecuteFailedReasons));
            open.Execute(null);

            // Exactly one tool window must exist and hold the pane, and no tab may hold one, so
            // the estimate remains the shown tab.
            var pane = Assert.IsType<PropertiesPaneViewModel>(Assert.Single(workspace.ToolWindows).ChildViewModel);
            Assert.DoesNotContain(workspace.Items, t => t.ChildViewModel is PropertiesPaneViewModel);
            Assert.Same(estimateTab, workspace.ActiveItem);
            Assert.True(pane.IsActive);
            Assert.Equal("Properties", pane.DisplayName);
            // The pane targets the screen itself; its PropertiesViewModel must be the estimate's
            // properties, which fill in asynchronously.
            Assert.Same(screen, pane.Target);
            var properties = Assert.IsType<CostEstimatePropertiesViewModel>(pane.Target.PropertiesViewModel);
            Assert.True(SpinWait.SpinUntil(() => properties.Description == "Labour" && properties.ResourceName == "LABOUR", 30000),
                $"{properties.Description} {properties.ResourceName}");

            // As the tab control's selection sets the workspace's ActiveItem.
            workspace.ActiveItem = scheduleTab;
            // While the schedule is shown, the pane is expected to retarget to the schedule's view
            // model and the estimate's open action to become unavailable.
            Assert.True(SpinWait.SpinUntil(() => pane.Target == scheduleTab.ChildViewModel && !open.CanExecute(null), 30000));
            workspace.ActiveItem = estimateTab;
            Assert.True(SpinWait.SpinUntil(() => pane.Target == screen, 30000));
            Assert.True(SpinWait.SpinUntil(() => open.CanExecute(null), 30000), string.Join(";", request.RibbonAction.ActionBase.CanExecuteFailedReasons));
            // Running the action again with the pane already open must reuse it: there is still a
            // single tool window holding the same pane, and the estimate stays active.
            open.Execute(null);
            Assert.Same(pane, Assert.Single(workspace.ToolWindows).ChildViewModel);
            Assert.Same(estimateTab, workspace.ActiveItem);
        }
    }
}
