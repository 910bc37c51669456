using System;
using System.Linq;
using System.Threading;
using Autofac;
using Autofac.Builder;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Client.Infrastructure.Messaging;
using Calretec.ExpertEstimation.Client.ViewActivators.CostEstimates;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Direct;
using Calretec.ExpertEstimation.Client.ViewModels.CreateTakeOffSet;
using Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines;
using Calretec.ExpertEstimation.Client.ViewModels.TakeOffs;
using Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets;
using Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets.Actions;
using Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets.Operations;
using Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets.UpdateStrategies;
using Calretec.ExpertEstimation.Client.Views.ManagedDefines;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.FeatureToggling;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;
using Calretec.ExpertEstimation.WebServices.TakeOffSets;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Dtos.TakeOffSets.Query;
using DevExpress.Xpf.Grid;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// Add Take-Off Set, Take Off and Restore Layout, each run from its screen's own ribbon in the
    /// client as it joins itself (ClientShell).
    /// </summary>
    [Collection(nameof(ServerFixture))]
    public class TakeOffAndLayoutTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _fixture;

        public TakeOffAndLayoutTests(ServerFixture fixture)
        {
            _fixture = fixture;
        }

        /// <summary>
        /// Take-Off Sets › Add Take-Off Set, the user naming it "Slab" in its dialog: the new set's
        /// take-off screen opens in the workspace.
        /// </summary>
        [Fact]
        public void AddTakeOffSetOpensTheNewSetsTakeOff()
        {
            using var client = new ClientShell(_fixture);
            OpenProject(client);
            var screen = AddTakeOffSet(client);

            Assert.True(SpinWait.SpinUntil(() => client.Shell.ActiveItem.ActiveItem?.ChildViewModel is TakeOffViewModel { DisplayName: "Slab" } takeOff
                                                 && screen.Items.Any(set => set.Id == takeOff.Id), 30000),
                $"{client.Shell.ActiveItem.ActiveItem?.ChildViewModel} among {string.Join(",", screen.Items.Select(set => set.Name))}");
        }

        /// <summary>
        /// Two sets added with their dialog's Reference left empty (the second from Take-Off Sets
        /// opened again once the first set's take-off opened), then the reference of one typed on
        /// its row (as the view hands the edit on): the server has that reference.
        /// </summary>
        [Fact]
        public void AReferenceTypedOnASetAddedWithoutOneReachesTheServer()
        {
            using var client = new ClientShell(_fixture);
            OpenProject(client);
            AddTakeOffSet(client);
            Assert.True(SpinWait.SpinUntil(() => client.Shell.ActiveItem.ActiveItem?.ChildViewModel is TakeOffViewModel, 30000));
            var screen = AddTakeOffSet(client);
            Assert.True(SpinWait.SpinUntil(() => screen.Items.Count == 2, 30000));
            var set = screen.Items[0];
            var view = new TableView();
            var grid = new GridControl { ItemsSource = screen.Items, View = view };
            var column = new GridColumn { FieldName = "ReferenceName" };
            screen.BeginningEdit(new ShowingEditorEventArgs(view, 0, column));
            set.ReferenceName = "S1";

            Assert.Empty(screen.CellEditEnded(new EditorEventArgs(view, 0, column, null)));

            Assert.Equal("S1", IoC.Container.Resolve<ITakeOffSetQueryService>().GetTakeOffSets(new GetTakeOffSetsRequest()).TakeOffSets.Single(s => s.Id == set.Id).ReferenceName);
        }

        /// <summary>
        /// Set Slab's reference changed from S1 to S2 by its update strategy, given no old values,
        /// then undone on the Take-Off Sets screen: the server has S1 again.
        /// </summary>
        [Fact]
        public void UndoingAReferenceChangedWithoutOldValuesRestoresTheReference()
        {
            using var client = new ClientShell(_fixture);
            LicensedForPremium();
            client.OpenNewProject(() => IoC.Container.Resolve<ITakeOffSetCommandService>().AddTakeOffSetWithDetails(new CreateTakeOffSetRequest { Name = "Slab", Reference = "S1" }));
            client.Broker.PublishClientRequest(new ViewClientRequest(typeof(TakeOffSetsViewModel)));
            var screen = (TakeOffSetsViewModel)client.Shell.ActiveItem.ActiveItem.ChildViewModel;
            Assert.True(SpinWait.SpinUntil(() => screen.IsReady && screen.Items.Count == 1, 30000));
            var set = screen.Items[0];

            IoC.Container.Resolve<System.Collections.Generic.IEnumerable<IUpdateStrategy>>().OfType<UpdateReferenceNameField>().Single()
                .Update(screen.LockScope, new[] { set }, TakeOffSetFields.ReferenceName, new object[] { "S2" }, null);
            Assert.True(screen.OperationHandler.Undo());

            Assert.Equal("S1", IoC.Container.Resolve<ITakeOffSetQueryService>().GetTakeOffSets(new GetTakeOffSetsRequest()).TakeOffSets.Single().ReferenceName);
        }

        /// <summary>
        /// A set's name given as a number, as a pasted cell may give it: the update sends it as the
        /// name's text, and the name it already has, given as a number, is no change.
        /// </summary>
        [Fact]
        public void ANameGivenAsANumberIsSentAsTextAndTheSameNameIsNoChange()
        {
            System.Collections.Generic.List<UpdateTakeOffSetRequest> updates = null;
            var builder = new UpdateTakeOffSetsOperationBuilder((_, requests, _) => { updates = requests; return null; });
            var set = new TakeOffSetItemViewModel(new TakeOffSetDto(Guid.NewGuid(), "12", null, null, Guid.Empty));

            builder.AddChangeFromUnchanged(set, TakeOffSetFields.Name, 12);
            Assert.False(builder.HasChanges);
            builder.AddChangeFromUnchanged(set, TakeOffSetFields.Name, 13);
            builder.GetOperation(Guid.Empty);

            Assert.Equal("13", updates.Single().Name);
        }

        /// <summary>
        /// A new project whose messages the client follows, the user (licensed) naming each new
        /// take-off set "Slab" in its dialog and leaving its Reference empty.
        /// </summary>
        private static void OpenProject(ClientShell client)
        {
            LicensedForPremium();
            IoC.Container.ComponentRegistry.Register(RegistrationBuilder.CreateRegistration(RegistrationBuilder.ForDelegate((_, _) =>
                new ProxyGenerator().CreateInterfaceProxyWithoutTarget<IModalDialogProvider>(new Answers(call =>
                {
                    ((CreateTakeOffSetViewModel)call.Arguments[0]).NewTakeOffSetName = "Slab";
                    return true;
                }))).As<IModalDialogProvider>()));
            client.OpenNewProject(() => { });
            // The project's messages from the server, as opening a project subscribes to them
            // (SubscribeToClientMessageSubscriptionManagerStrategy).
            IoC.Container.Resolve<IClientMessageSubscriptionManager>().Subscribe();
        }

        /// <summary>
        /// Take-Off Sets (Home) › Add Take-Off Set.
        /// </summary>
        private static TakeOffSetsViewModel AddTakeOffSet(ClientShell client)
        {
            client.Broker.PublishClientRequest(new ViewClientRequest(typeof(TakeOffSetsViewModel)));
            var tab = client.Shell.ActiveItem.ActiveItem;
            var screen = (TakeOffSetsViewModel)tab.ChildViewModel;
            var add = tab.Categories.SelectMany(c => c.Pages).SelectMany(p => p.Groups).SelectMany(g => g.Items)
                .Single(i => i.Action is AddTakeOffSetAction).Command;
            Assert.True(SpinWait.SpinUntil(() => screen.IsReady && add.CanExecute(null), 30000));

            add.Execute(null);
            return screen;
        }

        /// <summary>
        /// With set Slab's take-off open, Take-Off Sets › Take Off on set Walls: Walls's take-off
        /// opens in its own tab beside Slab's and is shown.
        /// </summary>
        [Fact]
        public void TakeOffOnAnotherSetOpensThatSetsTakeOff()
        {
            using var client = new ClientShell(_fixture);
            LicensedForPremium();
            Guid[] sets = null;
            client.OpenNewProject(() => sets = new[] { "Slab", "Walls" }.Select(name => IoC.Container.Resolve<ITakeOffSetCommandService>()
                .AddTakeOffSetWithDetails(new CreateTakeOffSetRequest { Name = name, Reference = name }).NewTakeOffSet.Id).ToArray());
            client.Broker.PublishClientRequest(new ViewClientRequest(typeof(TakeOffViewModel), new ViewRequestParameter("takeOffSetId", sets[0]),
                new ViewRequestParameter("takeOffSetName", "Slab"), new ViewRequestParameter("takeOffSetReference", "Slab")));
            client.Broker.PublishClientRequest(new ViewClientRequest(typeof(TakeOffSetsViewModel)));
            var tab = client.Shell.ActiveItem.ActiveItem;
            var screen = (TakeOffSetsViewModel)tab.ChildViewModel;
            var takeOff = tab.Categories.SelectMany(c => c.Pages).SelectMany(p => p.Groups).SelectMany(g => g.Items)
                .Single(i => i.Action is ViewTakeOffCalculationsAction).Command;
            Assert.True(SpinWait.SpinUntil(() => screen.IsReady && screen.Items.Count == 2, 30000));

            // The user clicks Walls (the grid's CurrentItem binding).
            screen.FocusedItem = screen.Items.Single(set => set.Name == "Walls");
            Assert.True(SpinWait.SpinUntil(() => takeOff.CanExecute(null), 30000));
            takeOff.Execute(null);

            Assert.Equal(sets[1], Assert.IsType<TakeOffViewModel>(client.Shell.ActiveItem.ActiveItem.ChildViewModel).Id);
            Assert.Equal(2, client.Shell.ActiveItem.Items.Count(t => t.ChildViewModel is TakeOffViewModel));
        }

        /// <summary>
        /// A direct line's Managed Defines, opened from its estimate's ribbon, with a column hidden:
        /// the screen's Restore Layout shows it again.
        /// </summary>
        [Fact]
        public void RestoreLayoutOnManagedDefinesShowsTheHiddenColumnAgain()
        {
            using var client = new ClientShell(_fixture);
            LicensedForPremium();
            var lineId = Guid.Empty;
            client.OpenNewProject(() => lineId = IoC.Container.Resolve<IDirectCostScheduleCommandService>()
                .AddScheduleItems(new AddDirectScheduleItemsRequest { NumberToAdd = 1, CostEstimateCalculationMode = CostEstimateCalculationMode.Quantity }).NewItemIds.Single());
            // As a double click on the schedule's row opens its estimate.
            IoC.Container.Resolve<DirectScheduleItemCostEstimateViewActivator>().Activate(new DirectScheduleItemCostEstimateActivationContext(lineId));
            Run(client, client.Shell.ActiveItem.ActiveItem.ChildViewModel.LockScope, typeof(ViewDirectScheduleManagedDefinesAction));
            var screen = Assert.IsType<DirectScheduleItemManagedDefinesViewModel>(client.Shell.ActiveItem.ActiveItem.ChildViewModel);
            var grid = ViewCopyTests.Show<DirectScheduleItemManagedDefinesView>(screen, "Items", "ManagedDefines", "DirectScheduleItemManagedDefinesView.xaml").Grid;
            grid.Columns.Single(c => c.FieldName == "Description").Visible = false;

            Run(client, screen.LockScope, typeof(ViewModels.ManagedDefines.Actions.DirectCosts.RestoreLayoutAction));

            Assert.True(grid.Columns.Single(c => c.FieldName == "Description").Visible);
        }

        /// <summary>
        /// The user's licence is for the Premium edition, or the given one (the client reads it
        /// from the licence server, which is not there).
        /// </summary>
        internal static void LicensedForPremium() => LicensedFor(Editions.Premium);

        internal static void LicensedFor(Editions edition) => IoC.Container.ComponentRegistry.Register(RegistrationBuilder.CreateRegistration(RegistrationBuilder.ForDelegate((_, _) =>
            new ProxyGenerator().CreateInterfaceProxyWithoutTarget<IProductEditionProvider>(new Answers(_ => edition))).As<IProductEditionProvider>()));

        /// <summary>
        /// Runs the action the ribbon built for the screen of the scope, once it can run.
        /// </summary>
        internal static void Run(ClientShell client, Guid lockScope, Type action) => Enabled(client, lockScope, action).Execute(null);

        /// <summary>
        /// The command of the action the ribbon built for the scope (the shell's is Guid.Empty), once it can run.
        /// </summary>
        internal static System.Windows.Input.ICommand Enabled(ClientShell client, Guid lockScope, Type action)
        {
            var request = new GetRibbonActionScopedClientRequest(lockScope, action);
            client.Broker.PublishClientRequest(request, false);
            var command = request.RibbonAction.Command;
            Assert.True(SpinWait.SpinUntil(() => command.CanExecute(null), 30000), string.Join(";", request.RibbonAction.ActionBase.CanExecuteFailedReasons));
            return command;
        }
    }
}
