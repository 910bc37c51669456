using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using Autofac;
using Castle.DynamicProxy;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead.Operations;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead.UpdateStrategies;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Entities;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Query;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// The overhead schedule's grid hands an edited cell to the screen (UpdateField), which finds
    /// the update strategy of the column's field, the model's paths included.
    /// </summary>
    [Collection(nameof(ServerFixture))]
    public class OverheadScheduleEditingTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _fixture;

        public OverheadScheduleEditingTests(ServerFixture fixture)
        {
            _fixture = fixture;
        }

        /// <summary>
        /// In the client as it joins itself (its own container and broker against a server copy,
        /// the screen opened on the shell's workspace), a description typed in a row and handed on
        /// as the view's CellValueChanged hands it (UpdateField with the column's field name) goes
        /// through the description's update strategy, as the container registers it, and the
        /// screen's operation handler: the server's copy of the item holds the new text.
        /// </summary>
        [Fact]
        public void AnEditedDescriptionReachesTheServer()
        {
            using var client = new ClientShell(_fixture);
            client.OpenNewProject(() => IoC.Container.Resolve<IOverheadCostScheduleCommandService>().AddScheduleItems(new AddOverheadScheduleItemsRequest
            {
                NumberToAdd = 1, CostEstimateCalculationMode = CostEstimateCalculationMode.Quantity
            }));
            client.Broker.PublishClientRequest(new ViewClientRequest(typeof(OverheadCostScheduleViewModel)));
            var screen = Assert.IsType<OverheadCostScheduleViewModel>(client.Shell.ActiveItem.ActiveItem.ChildViewModel);
            Assert.True(SpinWait.SpinUntil(() => screen.IsReady && screen.Items.Count == 1, 30000));
            var row = screen.Items[0];

            Assert.True(screen.UpdateField(new[] { row }, "Model.Description", "Site office", row.Model.Description));
            // An unchanged value, and a column that is no field, change nothing.
            Assert.False(screen.UpdateField(new[] { row }, "Model.Description", "Site", "Site"));
            Assert.False(screen.UpdateField(new[] { row }, "Model.LineNumber", 2, 1));

            Assert.Equal("Site office", IoC.Container.Resolve<IOverheadCostScheduleQueryService>()
                .GetOverheadCostSchedule(new GetOverheadCostScheduleRequest()).OverheadCostSchedule.Items.Single().Description);
        }

        /// <summary>
        /// An item with a quantity of 10 and an Estimated Quantity of 4, shown on the screen; its
        /// quantity is then cleared on the server before the screen hears of it (the client
        /// subscribes to the project's messages only afterwards), so the row still takes a typed
        /// Estimated Quantity. The server refuses 7 (an item without a quantity takes none): the
        /// row shows the value the item still holds.
        /// </summary>
        [Fact]
        public void AnEstimatedQuantityTheServerRefusesShowsTheValueTheItemHolds()
        {
            using var client = new ClientShell(_fixture);
            var commands = IoC.Container.Resolve<IOverheadCostScheduleCommandService>();
            var itemId = Guid.Empty;
            client.OpenNewProject(() =>
            {
                itemId = commands.AddScheduleItems(new AddOverheadScheduleItemsRequest { NumberToAdd = 1, CostEstimateCalculationMode = CostEstimateCalculationMode.Quantity }).NewItemIds.Single();
                commands.UpdateQuantity(new UpdateOverheadCostScheduleQuantityRequest { UpdateQuantityRequests = { new WebServices.Shared.UpdateQuantityRequestDto(itemId, null, 10m, false) } });
                commands.UpdateEstimatedQuantities(new UpdateOverheadCostScheduleEstimatedQuantityRequest { UpdateEstimatedQuantityRequests = { new UpdateOverheadCostScheduleItemEstimatedQuantityRequestDto { Id = itemId, EstimatedQuantity = 4m } } });
            });
            client.Broker.PublishClientRequest(new ViewClientRequest(typeof(OverheadCostScheduleViewModel)));
            var screen = Assert.IsType<OverheadCostScheduleViewModel>(client.Shell.ActiveItem.ActiveItem.ChildViewModel);
            Assert.True(SpinWait.SpinUntil(() => screen.IsReady && screen.Items.Count == 1, 30000));
            var row = screen.Items[0];
            Assert.Equal(4m, row.Model.EstimatedQuantity);
            commands.UpdateQuantity(new UpdateOverheadCostScheduleQuantityRequest { UpdateQuantityRequests = { new WebServices.Shared.UpdateQuantityRequestDto(itemId, 10m, null, false) } });
            IoC.Container.Resolve<Infrastructure.Messaging.IClientMessageSubscriptionManager>().Subscribe();

            // The grid's binding puts the typed value on the row's model, then the view hands the cell on.
            row.Model.EstimatedQuantity = 7m;
            Assert.True(screen.UpdateField(new[] { row }, "Model.EstimatedQuantity", 7m, 4m));

            var held = IoC.Container.Resolve<IOverheadCostScheduleQueryService>().GetOverheadCostSchedule(new GetOverheadCostScheduleRequest()).OverheadCostSchedule.Items.Single().EstimatedQuantity;
            Assert.NotEqual(7m, held);
            Assert.True(SpinWait.SpinUntil(() => row.Model.EstimatedQuantity == held, 30000), $"{row.Model.EstimatedQuantity} while the item holds {held}");
        }

        /// <summary>
        /// Rates typed on two rows, the first of which is read-only (its estimate fields are): the
        /// second row is sent its own value and is undone to its own old value.
        /// </summary>
        [Fact]
        public void ARateEditPastAReadOnlyRowSendsTheOtherRowItsOwnValues()
        {
            var broker = new ClientEventBroker(new IMessageInterceptor[0]);
            var handlers = new OperationHandlers();
            broker.Subscribe(handlers);
            var rows = new[] { true, false }.Select(readOnly => new OverheadCostScheduleItemViewModel(new OverheadCostScheduleItemDataModel(
                new OverheadCostScheduleItemEntityDto { Id = Guid.NewGuid(), AreEstimateFieldsReadOnly = readOnly }))).ToArray();
            var locks = new ProxyGenerator().CreateInterfaceProxyWithoutTarget<ILockManager>(new Answers(_ => new Guid[0]));
            UpdateCostScheduleItemAnticipatedValueOperation operation = null;

            new UpdateAnticipatedRateField(broker, (scope, requests, undo) => operation = new UpdateCostScheduleItemAnticipatedValueOperation(broker, locks, null, null, scope, requests, undo))
                .Update(Guid.NewGuid(), rows, OverheadCostScheduleItemFields.AnticipatedRate, new object[] { 1m, 2m }, new object[] { 10m, 20m });

            Assert.Equal(2m, operation.Requests.Single(r => r.Id == rows[1].Id).AnticipatedValue);
            Assert.Equal(20m, operation.UndoRequests.Single(r => r.Id == rows[1].Id).AnticipatedValue);
            GC.KeepAlive(handlers);
        }

        internal sealed class OperationHandlers : Caliburn.Micro.IHandle<OperationHandlerClientRequest>
        {
            public void Handle(OperationHandlerClientRequest message)
            {
                message.OperationHandler = new ClientInfrastructure.Operations.OperationHandler(null, message.ScopeId);
                message.IsHandled = true;
            }
        }

        /// <summary>
        /// The view (read as XML; WPF does not run here) and its code-behind: each column's field
        /// name is a path on the row, but the columns the README names and those bound to the row
        /// (next test); the getting started button shows the screen's empty state; each
        /// resource the code-behind finds by key is the view's; each column it finds by field name
        /// is one of the grid's; the grid's current row is the screen's focused row.
        /// </summary>
        [Fact]
        public void TheViewsColumnsButtonAndLookupsMeetTheScreenAndItsRows()
        {
            var view = XDocument.Load(ViewFile).Root;
            var codeBehind = File.ReadAllText(ViewFile + ".cs");
            var readme = File.ReadAllText(InRepository("README.md"));
            XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
            var fieldNames = view.Descendants().Select(e => (string)e.Attribute("FieldName")).Where(f => f != null).ToList();
            string Binding(XElement element, string property) => Regex.Match((string)element.Attribute(property) ?? "", @"^\{Binding (\w+)").Groups[1].Value;

            Assert.Equal(36, fieldNames.Count);
            Assert.Empty(view.Descendants().Where(e => e.Attribute("Binding") == null).Select(e => (string)e.Attribute("FieldName"))
                .Where(f => f != null && !readme.Contains($"`{f}`") && !Resolves(typeof(OverheadCostScheduleItemViewModel), f)));
            var button = view.Descendants().Single(e => (string)e.Attribute("IsVisibleChanged") == "GettingStartedAddButton_OnIsVisibleChanged");
            Assert.Equal(typeof(bool), typeof(OverheadCostScheduleViewModel).GetProperty(Binding(button, "Visibility"))?.PropertyType);
            var keys = view.Descendants().Select(e => (string)e.Attribute(x + "Key")).ToList();
            Assert.Empty(Regex.Matches(codeBehind, @"FindResource\(""(\w+)""\)").Cast<Match>().Select(m => m.Groups[1].Value).Except(keys));
            Assert.Empty(Regex.Matches(codeBehind, @"Columns\[""([\w.]+)""\]").Cast<Match>().Select(m => m.Groups[1].Value).Except(fieldNames));
            var grid = view.Descendants().Single(e => (string)e.Attribute(x + "Name") == "CostScheduleItems");
            Assert.Equal(typeof(OverheadCostScheduleItemViewModel), typeof(OverheadCostScheduleViewModel).GetProperty(Binding(grid, "CurrentItem"))?.PropertyType);
        }

        private static bool Resolves(Type type, string path) =>
            path.Split('.').Aggregate(type, (step, name) => step?.GetProperty(name)?.PropertyType) != null;

        /// <summary>
        /// The per-type total columns and a generated user column read the row's values through
        /// their bindings, as the grid's cells do (RowData.Row is the row): the model's
        /// ResourceTypeTotals by type and the row's UserColumnValues by column id; no field name
        /// indexes a collection, which the grid cannot read.
        /// </summary>
        [Fact]
        public void TheTotalAndUserColumnsReadTheRowsTotalsAndUserColumnValues()
        {
            var userColumn = new UserColumnModel(new ProjectUserColumnDto { Id = Guid.NewGuid(), Name = "Zone" }, UserColumnType.Schedule);
            var model = new OverheadCostScheduleItemDataModel(new OverheadCostScheduleItemEntityDto { Id = Guid.NewGuid(), UserColumnValues = { [userColumn.Id] = "North" } });
            var totals = CommonConstants.NonGroupResourceTypes.ToDictionary(type => type, type => (decimal?)(100 + (int)type));
            model.UpdateItemResult(new OverheadCostScheduleItemResultDto { ResourceTypeTotals = totals }, new Dictionary<Guid, ResourceType>());
            var row = new OverheadCostScheduleItemViewModel(model);
            var columns = XDocument.Load(ViewFile).Root.Descendants().Where(e => e.Attribute("FieldName") != null).ToList();
            var userColumns = new Dictionary<Guid, GridColumn>();
            new GridControl().GenerateUserColumns(new[] { userColumn }, userColumns, null);
            var binding = typeof(GridColumn).GetProperty("Binding").GetValue(userColumns[userColumn.Id]);

            Assert.DoesNotContain(columns, c => ((string)c.Attribute("FieldName")).Contains("["));
            Assert.Equal(totals.Values, totals.Keys.Select(type => (decimal?)Read(row, Regex.Match((string)columns.Single(c => (string)c.Attribute("FieldName") == type + "Total").Attribute("Binding"), @"^\{Binding ([^,}]+)").Groups[1].Value)));
            Assert.Equal("North", Read(row, (string)binding.GetType().GetProperty("Path").GetValue(binding)));
        }

        /// <summary>
        /// What a cell's binding reads from the row (RowData.Row): each [key] is converted to the
        /// indexer's key type, as WPF converts it.
        /// </summary>
        internal static object Read(object row, string path) =>
            Regex.Matches(path.Substring("RowData.Row.".Length), @"(\w+)(?:\[([^\]]+)\])?").Cast<Match>().Aggregate(row, (source, step) =>
            {
                var value = source.GetType().GetProperty(step.Groups[1].Value).GetValue(source);
                var indexer = value?.GetType().GetProperty("Item");
                return step.Groups[2].Success
                    ? indexer.GetValue(value, new[] { TypeDescriptor.GetConverter(indexer.GetIndexParameters()[0].ParameterType).ConvertFromInvariantString(step.Groups[2].Value) })
                    : value;
            });

        private static readonly string ViewFile = InRepository("Calretec.ExpertEstimation.Client", "src", "Views", "CostSchedules", "Overhead", "OverheadCostScheduleView.xaml");

        /// <summary>The path under the repository's root (the folder that holds README.md).</summary>
        internal static string InRepository(params string[] path)
        {
            var root = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(root.FullName, "README.md")))
            {
                root = root.Parent ?? throw new DirectoryNotFoundException("README.md");
            }

            return Path.Combine(new[] { root.FullName }.Concat(path).ToArray());
        }

        /// <summary>
        /// The notes panel, the properties pane and the copy and paste actions wait for the
        /// schedule's selection: the screen reports its focused row under its lock scope, the first
        /// row once loaded and the row the grid moves to.
        /// </summary>
        [Fact]
        public void TheScreenReportsItsFocusedRowAsItsSelection()
        {
            var broker = new ClientEventBroker(new IMessageInterceptor[0]);
            var items = new[] { 2, 1 }
                .Select(n => new OverheadCostScheduleItemDataModel(new OverheadCostScheduleItemEntityDto { Id = Guid.NewGuid(), LineNumber = n }))
                .ToArray();
            var provider = new ProxyGenerator().CreateInterfaceProxyWithoutTarget<IOverheadCostScheduleProvider>(new Answers(i => i.Method.Name == "get_Items" ? items : null));
            var screen = new OverheadCostScheduleViewModel(broker, null, provider);
            var selection = new ProvidersTests.Handler<SelectionChangedClientMessage<OverheadCostScheduleItemViewModel>>();
            broker.Subscribe(selection);
            var wait = TimeSpan.FromSeconds(10);

            Assert.True(screen.NoItemsExist);
            screen.PopulateData();
            Assert.False(screen.NoItemsExist);
            Assert.True(selection.Received.Wait(wait));
            Assert.Equal(screen.LockScope, selection.Message.ScopeId);
            Assert.Same(items[1], Assert.Single(selection.Message.SelectedItems).Model);

            selection.Received.Reset();
            screen.FocusedItem = screen.Items[1];
            Assert.True(selection.Received.Wait(wait));
            Assert.Same(items[0], selection.Message.FocusedItem.Model);
            Assert.Equal(new[] { screen.Items[1] }, selection.Message.SelectedItems);
            Assert.Equal(1, selection.Message.FocusedItemIndex);
        }
    }
}
