using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml.Linq;
using Autofac;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead;
using Calretec.ExpertEstimation.Client.Views.CostSchedules.Overhead;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// A cost schedule cell edited on the grid, handed on as the view's CellValueChanged hands it
    /// (the grid has written the value to the row; UpdateField with the column's field name, the
    /// new and the old value), in the client as it joins itself (ClientShell), the screen opened
    /// as the Home ribbon opens it (a view request to the shell's workspace).
    /// </summary>
    [Collection(nameof(ServerFixture))]
    public class ScheduleCellEditTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _fixture;

        public ScheduleCellEditTests(ServerFixture fixture)
        {
            _fixture = fixture;
        }

        /// <summary>
        /// (a) An overhead item's formula edited is on the server; Undo of the screen's undo history
        /// (its operation handler) puts the item's formula back.
        /// </summary>
        [Fact]
        public void AnOverheadFormulaEditedIsOnTheServerAndUndoPutsItBack()
        {
            using var client = new ClientShell(_fixture);
            var (screen, row) = OpenOverhead(client);
            var old = row.Model.Formula;
            row.Model.Formula = "2*3";
            Assert.True(screen.UpdateField(new[] { row }, "Model.Formula", "2*3", old));
            Assert.Equal("2*3", OverheadOnServer().Formula);

            Assert.True(screen.OperationHandler.Undo());
            // The item had no formula: the server's blank formula is none.
            Assert.True(string.IsNullOrEmpty(old) && string.IsNullOrEmpty(OverheadOnServer().Formula));
        }

        /// <summary>(b) A direct item excluded from the project is on the server.</summary>
        [Fact]
        public void ADirectItemExcludedFromTheProjectIsOnTheServer()
        {
            using var client = new ClientShell(_fixture);
            client.OpenNewProject(() => IoC.Container.Resolve<IDirectCostScheduleCommandService>().AddScheduleItems(new AddDirectScheduleItemsRequest
            {
                NumberToAdd = 1, CostEstimateCalculationMode = CostEstimateCalculationMode.Quantity
            }));
            client.Broker.PublishClientRequest(new ViewClientRequest(typeof(DirectCostScheduleViewModel)));
            var screen = Assert.IsType<DirectCostScheduleViewModel>(client.Shell.ActiveItem.ActiveItem.ChildViewModel);
            Assert.True(SpinWait.SpinUntil(() => screen.IsReady && screen.Items.Count == 1, 30000));
            var row = screen.Items[0];

            Assert.True(screen.CanEditField(row, "Model.ExcludedFromProject"));
            row.Model.ExcludedFromProject = true;
            Assert.True(screen.UpdateField(new[] { row }, "Model.ExcludedFromProject", true, false));

            Assert.True(IoC.Container.Resolve<IDirectCostScheduleQueryService>().GetDirectCostSchedule(new GetDirectCostScheduleRequest())
                .DirectCostScheduleAggregate.Items.Single().ExcludedFromProject);
        }

        /// <summary>
        /// (d) A direct item's Estimated Quantity of 4, typed as 7 and undone from the schedule's
        /// ribbon: the row shows the server's 4 again.
        /// </summary>
        [Fact]
        public void ADirectEstimatedQuantityUndoneShowsTheServersValueAgain()
        {
            using var client = new ClientShell(_fixture);
            TakeOffAndLayoutTests.LicensedForPremium();
            client.OpenNewProject(() =>
            {
                var commands = IoC.Container.Resolve<IDirectCostScheduleCommandService>();
                var id = commands.AddScheduleItems(new AddDirectScheduleItemsRequest { NumberToAdd = 1, CostEstimateCalculationMode = CostEstimateCalculationMode.Quantity }).NewItemIds.Single();
                commands.UpdateQuantity(new UpdateDirectCostScheduleQuantityRequest { UpdateQuantityRequests = { new WebServices.Shared.UpdateQuantityRequestDto(id, null, 10m, false) } });
                commands.UpdateEstimatedQuantities(new UpdateDirectCostScheduleEstimatedQuantityRequest { UpdateEstimatedQuantityRequests = { new UpdateDirectCostScheduleItemEstimatedQuantityRequestDto { Id = id, EstimatedQuantity = 4m } } });
                // The project's messages, as opening a project subscribes to them.
                IoC.Container.Resolve<Infrastructure.Messaging.IClientMessageSubscriptionManager>().Subscribe();
            });
            client.Broker.PublishClientRequest(new ViewClientRequest(typeof(DirectCostScheduleViewModel)));
            var screen = Assert.IsType<DirectCostScheduleViewModel>(client.Shell.ActiveItem.ActiveItem.ChildViewModel);
            Assert.True(SpinWait.SpinUntil(() => screen.IsReady && screen.Items.Count == 1 && screen.Items[0].Model.EstimatedQuantity == 4m, 30000));
            var row = screen.Items[0];

            row.Model.EstimatedQuantity = 7m;
            Assert.True(screen.UpdateField(new[] { row }, "Model.EstimatedQuantity", 7m, 4m));
            TakeOffAndLayoutTests.Run(client, screen.LockScope, typeof(ViewModels.CostSchedules.Direct.Actions.UndoAction));

            Assert.True(SpinWait.SpinUntil(() => row.Model.EstimatedQuantity == 4m, 30000), $"{row.Model.EstimatedQuantity}");
        }

        /// <summary>
        /// (c) An overhead cell whose field has no operation (Unit) takes no value: the grid opens
        /// its editor only when the view's ShowingEditor (the handler its XAML names, if any) lets
        /// it, and then writes the typed value to the row and hands it on; the row keeps the
        /// server's unit.
        /// </summary>
        [Fact]
        public void AnOverheadUnitCellKeepsTheServersValue()
        {
            using var client = new ClientShell(_fixture);
            var (screen, row) = OpenOverhead(client);
            var old = row.Model.Unit;

            if (ShowsEditor(screen, row, "Model.Unit"))
            {
                row.Model.Unit = "m2";
                screen.UpdateField(new[] { row }, "Model.Unit", "m2", old);
            }

            Assert.Equal(OverheadOnServer().Unit, row.Model.Unit);
        }

        private static (OverheadCostScheduleViewModel, OverheadCostScheduleItemViewModel) OpenOverhead(ClientShell client)
        {
            client.OpenNewProject(() => IoC.Container.Resolve<IOverheadCostScheduleCommandService>().AddScheduleItems(new AddOverheadScheduleItemsRequest
            {
                NumberToAdd = 1, CostEstimateCalculationMode = CostEstimateCalculationMode.Quantity
            }));
            client.Broker.PublishClientRequest(new ViewClientRequest(typeof(OverheadCostScheduleViewModel)));
            var screen = Assert.IsType<OverheadCostScheduleViewModel>(client.Shell.ActiveItem.ActiveItem.ChildViewModel);
            Assert.True(SpinWait.SpinUntil(() => screen.IsReady && screen.Items.Count == 1, 30000));
            return (screen, screen.Items[0]);
        }

        private static Dtos.CostSchedules.Entities.OverheadCostScheduleItemEntityDto OverheadOnServer() =>
            IoC.Container.Resolve<IOverheadCostScheduleQueryService>().GetOverheadCostSchedule(new GetOverheadCostScheduleRequest()).OverheadCostSchedule.Items.Single();

        /// <summary>
        /// Whether the overhead grid opens the cell's editor: without a ShowingEditor handler it
        /// opens every cell; with one, as the handler leaves it. Mono can't load the view's XAML,
        /// so the code-behind runs on a view not built from it, bound to the screen.
        /// </summary>
        private static bool ShowsEditor(OverheadCostScheduleViewModel screen, OverheadCostScheduleItemViewModel row, string fieldName)
        {
            var table = XDocument.Load(OverheadScheduleEditingTests.InRepository("Calretec.ExpertEstimation.Client", "src", "Views", "CostSchedules", "Overhead", "OverheadCostScheduleView.xaml"))
                .Root.Descendants().Single(e => (string)e.Attribute(XName.Get("Name", "http://schemas.microsoft.com/winfx/2006/xaml")) == "TableView");
            var handler = (string)table.Attribute("ShowingEditor");
            if (handler == null)
            {
                return true;
            }

            var view = (OverheadCostScheduleView)FormatterServices.GetUninitializedObject(typeof(OverheadCostScheduleView));
            view.DataContext = screen;
            var grid = new GridControl { ItemsSource = new[] { row }, View = new TableView() };
            var e = new ShowingEditorEventArgs((TableView)grid.View, 0, new GridColumn { FieldName = fieldName });
            typeof(OverheadCostScheduleView).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { null, e });
            return !e.Cancel;
        }
    }
}
