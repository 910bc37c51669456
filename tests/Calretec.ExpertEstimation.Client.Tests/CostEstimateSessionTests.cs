using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using Autofac;
using Autofac.Core;
using Autofac.Builder;
using Caliburn.Micro;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Client.Infrastructure.Messaging;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct;
using Calretec.ExpertEstimation.Client.ViewModels.GoToLine;
using Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines;
using Calretec.ExpertEstimation.Client.ViewModels.Resources;
using Calretec.ExpertEstimation.Client.ViewModels.SavvyHelp;
using Calretec.ExpertEstimation.Client.Views.CostEstimates;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostEstimates.Query;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.FeatureToggling;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.CostEstimate;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;
using Xunit;
using Direct = Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Direct;
using DirectDefines = Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.DirectCosts;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// A direct line's cost estimate in the client's own container (ClientShell, against a server
    /// copy), opened from the schedule's row as a double click opens it, each action taken from the
    /// estimate's own ribbon.
    /// </summary>
    [Collection(nameof(ServerFixture))]
    public class CostEstimateSessionTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _fixture;

        public CostEstimateSessionTests(ServerFixture fixture)
        {
            _fixture = fixture;
        }

        /// <summary>
        /// Opened, the estimate is edited: a line inserted above the first, its description and
        /// quantity typed (as the grid hands values on) and saved reach the server, and the
        /// estimate goes on being edited.
        /// </summary>
        [Fact]
        public void AnOpenedEstimateTakesAnInsertedLineAndSavesIt()
        {
            using var client = new ClientShell(_fixture);
            var (screen, itemId) = Open(client, 1);
            Assert.True(screen.IsEditing, $"{screen.IsReadOnly} {screen.LockedBy}");
            screen.SelectedLines.Add(screen.Lines.Single());
            Run(client, screen, typeof(Direct.InsertLinesAction));
            var line = screen.Lines.Single(l => l.LineNumber == 1);
            screen.UpdateLines(new[] { line }, CostEstimateLineFields.Description, new object[] { "Labour" }, new object[] { null });
            screen.UpdateLines(new[] { line }, CostEstimateLineFields.Quantity, new object[] { 3m }, new object[] { null });
            Run(client, screen, typeof(Direct.SaveAction));

            var saved = IoC.Container.Resolve<ICostEstimateQueryService>().GetDirectCostScheduleItemCostEstimate(
                new GetDirectCostScheduleItemCostEstimateRequest { ScheduleItemId = itemId }).ScheduleItemCostEstimate;
            Assert.Equal(3m, saved.Lines.Single(l => l.Id == line.Id).Quantity);
            Assert.True(screen.IsEditing && !screen.IsDirty);
        }

        /// <summary>
        /// Finish commits the grid's open edit (the view answers), saves the estimate and
        /// finishes the schedule item on the server.
        /// </summary>
        [Fact]
        public void FinishFinishesTheScheduleItemOnTheServer()
        {
            using var client = new ClientShell(_fixture);
            var (screen, itemId) = OpenWithView(client, CostScheduleItemState.Unfinished);

            var alerts = new Alerts();
            client.Broker.Subscribe(alerts);

            Run(client, screen, typeof(Direct.FinishParentScheduleItemAction));

            CostScheduleItemState State() => IoC.Container.Resolve<IDirectCostScheduleQueryService>().GetDirectCostSchedule(new GetDirectCostScheduleRequest())
                .DirectCostScheduleAggregate.Items.Single(i => i.Id == itemId).ItemState;
            Assert.True(SpinWait.SpinUntil(() => State() == CostScheduleItemState.Finished || alerts.Seen.Any(), 10000) && State() == CostScheduleItemState.Finished,
                string.Join(";", alerts.Seen));
        }

        /// <summary>
        /// On the estimate of a Finished item, Unfinish (which knows the item's state once the
        /// estimate is shown) makes the item Unfinished on the server.
        /// </summary>
        [Fact]
        public void UnfinishOnAFinishedItemsEstimateUnfinishesTheItem()
        {
            using var client = new ClientShell(_fixture);
            var (screen, itemId) = OpenWithView(client, CostScheduleItemState.Finished);

            Run(client, screen, typeof(Direct.UnfinishParentScheduleItemAction));

            Assert.True(SpinWait.SpinUntil(() => IoC.Container.Resolve<IDirectCostScheduleQueryService>().GetDirectCostSchedule(new GetDirectCostScheduleRequest())
                .DirectCostScheduleAggregate.Items.Single(i => i.Id == itemId).ItemState == CostScheduleItemState.Unfinished, 10000));
        }

        /// <summary>
        /// Managed Defines opened from the open estimate's ribbon gets ready and edits under the
        /// estimate's lock of the item (the user's default option starts editing a ready screen,
        /// as Edit does): a define added, given a value and saved is on the server.
        /// </summary>
        [Fact]
        public void ManagedDefinesOpenedFromTheEstimateSaveAnEditedDefine()
        {
            using var client = new ClientShell(_fixture);
            var (screen, itemId) = Open(client, 1);
            Run(client, screen, typeof(Direct.ViewDirectScheduleManagedDefinesAction));
            var defines = Assert.IsType<DirectScheduleItemManagedDefinesViewModel>(client.Shell.ActiveItem.ActiveItem.ChildViewModel);
            Assert.True(SpinWait.SpinUntil(() => defines.IsEditing, 30000));

            Run(client, defines, typeof(DirectDefines.AddDefineAction));
            var define = defines.Items.Single();
            define.Name = "Height";
            define.Value = 2.5m;
            Run(client, defines, typeof(DirectDefines.SaveAction));

            var saved = IoC.Container.Resolve<ICostEstimateQueryService>().GetDirectCostScheduleItemCostEstimate(
                new GetDirectCostScheduleItemCostEstimateRequest { ScheduleItemId = itemId }).ScheduleItemCostEstimate.ManagedDefines.ManagedDefines;
            Assert.Equal(2.5m, saved.Single(d => d.Name == "Height").Value);
        }

        /// <summary>
        /// Savvy Help on the estimate's ribbon opens the Savvy Help screen.
        /// </summary>
        [Fact]
        public void SavvyHelpOpensTheSavvyHelpScreen()
        {
            using var client = new ClientShell(_fixture);
            var (screen, _) = Open(client, 1);

            Run(client, screen, typeof(Direct.ViewSavvyHelpAction));

            Assert.IsType<SavvyHelpViewModel>(client.Shell.ActiveItem.ActiveItem.ChildViewModel);
        }

        /// <summary>
        /// Go To Line, answered with line 2 of three, focuses line 2.
        /// </summary>
        [Fact]
        public void GoToLineFocusesTheChosenLine()
        {
            using var client = new ClientShell(_fixture);
            Dialogs(i => i.Arguments[0] is GoToLineViewModel goTo ? (goTo.LineNumberToGoTo = 2) == 2 : (object)null);
            var (screen, _) = Open(client, 3);

            Run(client, screen, typeof(Direct.GoToLineAction));

            // The broker hands the message on in the background.
            Assert.True(SpinWait.SpinUntil(() => screen.FocusedLine?.LineNumber == 2, 30000), $"{screen.FocusedLine?.LineNumber}");
        }

        /// <summary>
        /// Choosing Production in the Estimate Mode drop-down (confirmed) converts the estimate;
        /// Undo puts it back in Quantity mode, and Redo, which follows the undo history, converts
        /// it again.
        /// </summary>
        [Fact]
        public void EstimateModeConvertsTheEstimateAndUndoPutsItBack()
        {
            using var client = new ClientShell(_fixture);
            Dialogs(i => i.Method.Name == nameof(IModalDialogProvider.ShowMessageBox) ? MessageBoxResult.Yes : (object)null);
            var (screen, _) = Open(client, 1);
            Assert.Equal(CostEstimateCalculationMode.Quantity, screen.Mode);

            var mode = Enabled(client, screen, typeof(Direct.ConvertEstimateModeAction));
            // As the drop-down's binding sets it, once the drop-down is enabled.
            ((IComboboxButtonAction)mode.Action).EditValue = CostEstimateCalculationMode.Production.ToString();
            Assert.Equal(CostEstimateCalculationMode.Production, screen.Mode);
            Assert.True(screen.OperationHandler.CanUndo);

            Run(client, screen, typeof(Direct.UndoAction));
            Assert.Equal(CostEstimateCalculationMode.Quantity, screen.Mode);
            Run(client, screen, typeof(Direct.RedoAction));
            Assert.Equal(CostEstimateCalculationMode.Production, screen.Mode);
        }

        /// <summary>
        /// A changed estimate whose tab the user closes, answering Yes, is saved on the server, and
        /// its item is no longer locked.
        /// </summary>
        [Fact]
        public void AChangedEstimateClosedWithYesIsSavedAndItsItemUnlocked()
        {
            using var client = new ClientShell(_fixture);
            var (screen, itemId) = Open(client, 1);
            var line = screen.Lines.Single();
            screen.UpdateLines(new[] { line }, CostEstimateLineFields.Quantity, new object[] { 7m }, new object[] { 1m });

            // WorkspaceViewModel.DeactivateItem runs the estimate's close routine; its message box,
            // shown to no one under Mono, answers its default button: Yes.
            CloseTab(client, screen);

            var saved = IoC.Container.Resolve<ICostEstimateQueryService>().GetDirectCostScheduleItemCostEstimate(
                new GetDirectCostScheduleItemCostEstimateRequest { ScheduleItemId = itemId }).ScheduleItemCostEstimate;
            Assert.Equal(7m, saved.Lines.Single().Quantity);
            Assert.NotNull(IoC.Container.Resolve<ILockManager>().Acquire(itemId, Guid.NewGuid()));
        }

        /// <summary>
        /// With the item's Managed Defines opened from its estimate and edited, closing the
        /// estimate leaves the item locked for a second client; closing the defines gives it back.
        /// </summary>
        [Fact]
        public void ClosingTheEstimateKeepsTheItemLockedWhileItsManagedDefinesAreEdited()
        {
            using var client = new ClientShell(_fixture);
            var (screen, itemId) = Open(client, 1);
            Run(client, screen, typeof(Direct.ViewDirectScheduleManagedDefinesAction));
            var defines = Assert.IsType<DirectScheduleItemManagedDefinesViewModel>(client.Shell.ActiveItem.ActiveItem.ChildViewModel);
            Assert.True(SpinWait.SpinUntil(() => defines.IsEditing, 30000));
            Run(client, defines, typeof(DirectDefines.AddDefineAction));

            CloseTab(client, screen);
            Assert.False(SecondClientLocks(itemId));
            CloseTab(client, defines);
            Assert.True(SecondClientLocks(itemId));
        }

        /// <summary>
        /// With the item's Managed Defines opened from its estimate and edited, Next then Previous
        /// brings the estimate back to the item: closing the defines leaves the item locked for a
        /// second client while the estimate shows it; closing the estimate then gives it back.
        /// </summary>
        [Fact]
        public void AfterNextAndPreviousClosingTheDefinesThenTheEstimateGivesTheItemBack()
        {
            using var client = new ClientShell(_fixture);
            var (screen, itemId) = Open(client, 1);
            Run(client, screen, typeof(Direct.ViewDirectScheduleManagedDefinesAction));
            var defines = Assert.IsType<DirectScheduleItemManagedDefinesViewModel>(client.Shell.ActiveItem.ActiveItem.ChildViewModel);
            Assert.True(SpinWait.SpinUntil(() => defines.IsEditing, 30000));
            Run(client, defines, typeof(DirectDefines.AddDefineAction));

            // The user goes back to the estimate's tab.
            client.Shell.ActiveItem.ActivateItem(client.Shell.ActiveItem.Items.Single(t => t.ChildViewModel == screen));
            Run(client, screen, typeof(Direct.NextCostEstimateAction));
            Assert.True(SpinWait.SpinUntil(() => screen.ScheduleItemId != itemId && screen.IsEditing, 30000));
            Run(client, screen, typeof(Direct.PreviousCostEstimateAction));
            Assert.True(SpinWait.SpinUntil(() => screen.ScheduleItemId == itemId && screen.IsEditing, 30000));

            CloseTab(client, defines);
            Assert.False(SecondClientLocks(itemId));
            CloseTab(client, screen);
            Assert.True(SecondClientLocks(itemId));
        }

        /// <summary>
        /// Next Cost Estimate on the edited estimate shows the next item's estimate, edited.
        /// </summary>
        [Fact]
        public void NextCostEstimateShowsTheNextItemsEstimateEdited()
        {
            using var client = new ClientShell(_fixture);
            var (screen, itemId) = Open(client, 1);

            Run(client, screen, typeof(Direct.NextCostEstimateAction));

            Assert.True(SpinWait.SpinUntil(() => screen.ScheduleItemId != itemId && screen.IsEditing && screen.Lines.Count == 1, 30000));
            Assert.NotNull(IoC.Container.Resolve<ILockManager>().Acquire(itemId, Guid.NewGuid()));
        }

        /// <summary>
        /// Estimate Represents shows the estimate's Rate; choosing Total sets Total.
        /// </summary>
        [Fact]
        public void EstimateRepresentsShowsTheEstimatesValueAndChoosingTotalSetsIt()
        {
            using var client = new ClientShell(_fixture);
            var (screen, _) = Open(client, 1);

            var represents = (IComboboxButtonAction)Enabled(client, screen, typeof(Direct.EstimateRepresentsAction)).Action;
            Assert.Equal(nameof(EstimateRepresents.Rate), represents.EditValue);
            // As the drop-down's binding sets it, once the drop-down is enabled.
            represents.EditValue = nameof(EstimateRepresents.Total);
            Assert.Equal(EstimateRepresents.Total, screen.EstimateRepresents);
        }

        /// <summary>
        /// A name typed on an estimate line's resource cell that matches no resource (the view's
        /// ProcessNewValue) opens Add Resource; the group resource the user makes there is the
        /// line's, with the user's Cost Estimate option's estimate mode on the server.
        /// </summary>
        [Fact]
        public void AGroupResourceAddedFromAnEstimateLineHasTheOptionsEstimateModeOnTheServer()
        {
            using var client = new ClientShell(_fixture);
            Dialogs(call =>
            {
                // The user names a group resource GANG and clicks OK.
                var dialog = (AddResourceViewModel)call.Arguments[0];
                (dialog.Name, dialog.ResourceType) = ("GANG", ResourceType.Group);
                return true;
            });
            // The client's user settings, made behind the test's licence (the shell made its own before).
            TakeOffAndLayoutTests.LicensedForPremium();
            IoC.Container.ComponentRegistry.Register(RegistrationBuilder.CreateRegistration(RegistrationBuilder.ForType<UserSettingsProvider>().As<IUserSettingsProvider>().SingleInstance()));
            var (screen, _) = Open(client, 1, subscribed: true);
            var settings = IoC.Container.Resolve<IUserSettingsProvider>();
            var stored = settings.GetSetting(s => s.Options);
            var options = stored ?? new OptionsModel();
            var mode = options.CostEstimateOptions.GroupResourceEstimateMode;
            options.CostEstimateOptions.GroupResourceEstimateMode = CostEstimateCalculationMode.Production;
            settings.StoreSetting(s => s.Options, options);
            try
            {
                Assert.True(SpinWait.SpinUntil(() => screen.IsEditing, 30000));
                var line = screen.Lines.Single();
                screen.FocusedLine = line;
                var view = (CostEstimateView)FormatterServices.GetUninitializedObject(typeof(CostEstimateView));
                view.DataContext = screen;

                typeof(CostEstimateView).GetMethod("ResourceName_OnProcessNewValue", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(view, new object[] { null, new DevExpress.Xpf.Editors.ProcessNewValueEventArgs("GANG") });

                Assert.Equal("GANG", line.ResourceName);
                Assert.Equal(CostEstimateCalculationMode.Production, IoC.Container.Resolve<ICostEstimateQueryService>().GetGroupResourceCostEstimate(
                    new GetGroupResourceCostEstimateRequest { GroupResourceId = line.ResourceId.Value }).GroupResourceCostEstimate.Mode);
            }
            finally
            {
                options.CostEstimateOptions.GroupResourceEstimateMode = mode;
                settings.StoreSetting(s => s.Options, stored);
            }
        }

        /// <summary>
        /// The estimate line's resource cell: a new name typed (the view's ProcessNewValue) adds
        /// its resource through Add Resource, and the cell then lists it; that name typed on another
        /// line in another case (which the lookup's case-sensitive match leaves to ProcessNewValue)
        /// is that line's resource with no Add Resource, as is the resource picked in the cell's list
        /// (the grid's CellValueChanged), each undoable.
        /// </summary>
        [Fact]
        public void AnExistingResourcesNameTypedOnAnEstimateLineIsItsResourceAndOnlyANewNameAddsOne()
        {
            using var client = new ClientShell(_fixture);
            var adds = 0;
            Dialogs(call =>
            {
                if (call.Arguments[0] is not AddResourceViewModel dialog) return null;
                Interlocked.Increment(ref adds);
                dialog.Name = "BRICK";
                return true;
            });
            var (screen, _) = Open(client, 2, subscribed: true);
            Assert.True(SpinWait.SpinUntil(() => screen.IsEditing, 30000));
            var (first, second) = (screen.Lines[0], screen.Lines[1]);
            var view = (CostEstimateView)FormatterServices.GetUninitializedObject(typeof(CostEstimateView));
            view.DataContext = screen;
            void Handler(string name, params object[] args) =>
                typeof(CostEstimateView).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, args);
            void Type(CostEstimateLineViewModel line, string name)
            {
                screen.FocusedLine = line;
                Handler("ResourceName_OnProcessNewValue", null, new DevExpress.Xpf.Editors.ProcessNewValueEventArgs(name));
            }

            Type(first, "BRICK");
            Assert.Equal(("BRICK", 1), (first.ResourceName, adds));
            var brick = first.ResourceId.Value;

            Type(second, " brick");
            Assert.Equal((brick, "BRICK", 1), (second.ResourceId, second.ResourceName, adds));
            Run(client, screen, typeof(Direct.UndoAction));
            Assert.Null(second.ResourceId);

            // Picked in the cell's list: the grid posts it to the row before it raises CellValueChanged.
            Assert.Contains(screen.ResourceLookup.Items, i => i.Id == brick);
            second.ResourceId = brick;
            var grid = new DevExpress.Xpf.Grid.GridControl { ItemsSource = new[] { second }, View = new DevExpress.Xpf.Grid.TableView() };
            Handler("TableView_OnCellValueChanged", null, new DevExpress.Xpf.Grid.CellValueChangedEventArgs(null, (DevExpress.Xpf.Grid.TableView)grid.View, 0,
                new DevExpress.Xpf.Grid.GridColumn { FieldName = "ResourceId" }, brick, null));
            Assert.Equal((brick, "BRICK", 1), (second.ResourceId, second.ResourceName, adds));
            Run(client, screen, typeof(Direct.UndoAction));
            Assert.Null(second.ResourceId);
        }

        /// <summary>
        /// Clone Resource on an estimate line points the line at the clone, which the resource
        /// cell's list then holds by name (the list follows the resource provider's changes).
        /// </summary>
        [Fact]
        public void AResourceClonedOnAnEstimateLineIsInTheResourceCellsList()
        {
            using var client = new ClientShell(_fixture);
            Dialogs(call => call.Arguments[0] switch
            {
                AddResourceViewModel add => (add.Name = "BRICK") != null,
                CloneResourceViewModel clone => clone.Name == "BRICK (Copy)",
                _ => null
            });
            var (screen, _) = Open(client, 1, subscribed: true);
            Assert.True(SpinWait.SpinUntil(() => screen.IsEditing, 30000));
            var line = screen.Lines.Single();
            screen.FocusedLine = line;
            screen.InitiateAddResource(new DevExpress.Xpf.Editors.ProcessNewValueEventArgs("BRICK"));
            var brick = line.ResourceId.Value;
            screen.SelectedLines.Add(line);

            Run(client, screen, typeof(Direct.CloneResourceAction));
            Assert.True(SpinWait.SpinUntil(() => line.ResourceId != brick, 30000));
            Assert.True(SpinWait.SpinUntil(() => screen.ResourceLookup.Items.Any(i => i.Id == line.ResourceId && i.Name == "BRICK (Copy)"), 30000));
        }

        private sealed class Alerts : IHandle<ClientInfrastructure.Events.Messages.DisplayAlertClientMessage>
        {
            public ConcurrentQueue<string> Seen { get; } = new ConcurrentQueue<string>();

            public void Handle(ClientInfrastructure.Events.Messages.DisplayAlertClientMessage message) => Seen.Enqueue(message.Alert.Title + ": " + message.Alert.Message);
        }

        private sealed class ViewHandler : IHandle<CommitGridEditClientRequest>, IHaveLockScope
        {
            private readonly object _view;

            public ViewHandler(object view, Guid lockScope)
            {
                _view = view;
                LockScope = lockScope;
            }

            public Guid LockScope { get; private set; }

            public void SetLockScope(Guid lockScope) => LockScope = lockScope;

            public void Handle(CommitGridEditClientRequest message) => (_view as IHandle<CommitGridEditClientRequest>)?.Handle(message);
        }

        /// <summary>
        /// The client's dialogs answered by the user (each call's answer, null for none).
        /// </summary>
        private static void Dialogs(Func<IInvocation, object> answer) =>
            IoC.Container.ComponentRegistry.Register(RegistrationBuilder.CreateRegistration(RegistrationBuilder.ForDelegate((_, _) =>
                new ProxyGenerator().CreateInterfaceProxyWithoutTarget<IModalDialogProvider>(new Answers(answer))).As<IModalDialogProvider>()));

        /// <summary>
        /// A project with two direct lines (in the given state) whose estimates have the given
        /// number of lines, and the first one's estimate opened by a double click on the schedule's
        /// row, loaded, for a user with a licence that edits (no licence key passes here).
        /// </summary>
        private static (DirectCostScheduleItemCostEstimateViewModel, Guid) Open(ClientShell client, int lines, CostScheduleItemState state = CostScheduleItemState.Unfinished,
            bool subscribed = false)
        {
            var container = IoC.Container;
            TakeOffAndLayoutTests.LicensedForPremium();
            client.OpenNewProject(() =>
            {
                if (subscribed)
                {
                    // The project's messages and own folders, as opening it subscribes to them.
                    container.Resolve<Infrastructure.Messaging.IClientMessageSubscriptionManager>().Subscribe();
                }

                var schedule = container.Resolve<IDirectCostScheduleCommandService>();
                foreach (var id in schedule.AddScheduleItems(new AddDirectScheduleItemsRequest { NumberToAdd = 2, CostEstimateCalculationMode = CostEstimateCalculationMode.Quantity }).NewItemIds)
                {
                    // With a quantity the line is no heading (text only), whose state does not change.
                    schedule.UpdateQuantity(new UpdateDirectCostScheduleQuantityRequest { UpdateQuantityRequests = { new WebServices.Shared.UpdateQuantityRequestDto(id, null, 2m, false) } });
                    schedule.UpdateItemStates(new UpdateDirectCostScheduleItemStatesRequest { UpdateItemStatesRequests = { new UpdateDirectCostScheduleItemItemStatesRequestDto { Id = id, ItemState = state } } });
                    var estimate = new UpdateCostEstimateDto { Mode = CostEstimateCalculationMode.Quantity, EstimateRepresents = EstimateRepresents.Rate };
                    estimate.Lines.AddRange(Enumerable.Range(1, lines).Select(n => new CostEstimateLineDto { Id = Guid.NewGuid(), LineNumber = n, Name = "Line " + n, Quantity = n }));
                    container.Resolve<ICostEstimateCommandService>().UpdateDirectCostScheduleItemCostEstimate(new UpdateDirectCostScheduleItemCostEstimateRequest
                        { ScheduleItemId = id, UpdateCostEstimateDto = estimate });
                }
            });
            client.Broker.PublishClientRequest(new ViewClientRequest(typeof(DirectCostScheduleViewModel)));
            var rows = Assert.IsType<DirectCostScheduleViewModel>(client.Shell.ActiveItem.ActiveItem.ChildViewModel);
            Assert.True(SpinWait.SpinUntil(() => rows.IsReady && rows.Items.Count == 2, 30000));
            var itemId = rows.Items[0].Id;
            rows.OpenCostEstimate(rows.Items[0]);
            var screen = Assert.IsType<DirectCostScheduleItemCostEstimateViewModel>(client.Shell.ActiveItem.ActiveItem.ChildViewModel);
            Assert.True(SpinWait.SpinUntil(() => screen.IsReady && screen.Lines.Count == lines, 30000));
            return (screen, itemId);
        }

        /// <summary>
        /// The estimate of a one-line item in the given state, opened with its view answering the
        /// grid's commits, as the state actions ask it to.
        /// </summary>
        private static (DirectCostScheduleItemCostEstimateViewModel, Guid) OpenWithView(ClientShell client, CostScheduleItemState state)
        {
            // Mono can't load the WPF view: the view, uninitialised, with a grid in its place.
            ViewLocator.LocateTypeForModelType = (_, _, _) => typeof(CostEstimateView);
            var (screen, itemId) = Open(client, 1, state);
            ((ConcurrentDictionary<Type, ILifetimeScope>)typeof(AppBootstrapper).GetField("_lifetimeScopes", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null))
                .TryRemove(typeof(CostEstimateView), out var screenScope);
            var view = FormatterServices.GetUninitializedObject(typeof(CostEstimateView));
            typeof(CostEstimateView).GetField("CostEstimateLines", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(view, new ClientInfrastructure.Controls.ZoomableGridControl { View = new DevExpress.Xpf.Grid.TableView() });
            // Mono's DependencyObject has no hash code, which the broker keys its subscribers by:
            // the view's handler is subscribed through one that hands the request on.
            screenScope.Resolve<IClientEventBrokerSubscriptionTracker>().SubscribeAndTrack(screenScope, new ViewHandler(view, screen.LockScope));
            return (screen, itemId);
        }

        /// <summary>
        /// The close on the screen's tab header (WorkspaceViewModel.CloseTab), which runs the
        /// screen's close routine (WorkspaceViewModel.DeactivateItem) and closes the tab.
        /// </summary>
        internal static void CloseTab(ClientShell client, ClientInfrastructure.ViewModels.ViewModel screen)
        {
            var workspace = client.Shell.ActiveItem;
            workspace.CloseTab(workspace.Items.Single(t => t.ChildViewModel == screen));
            Assert.DoesNotContain(workspace.Items, t => t.ChildViewModel == screen);
        }

        /// <summary>
        /// Whether a second client, connected to the client's project, can lock the record.
        /// </summary>
        private bool SecondClientLocks(Guid recordId) => AsASecondClient(_fixture, IoC.Container.Resolve<ICurrentProject>().Id,
            other => other.Resolve<ILockManager>().Acquire(recordId, Guid.NewGuid()) != null);

        /// <summary>
        /// Runs the step as a second client, connected to the project.
        /// </summary>
        internal static T AsASecondClient<T>(ServerFixture fixture, Guid? projectId, Func<IContainer, T> step)
        {
            var channels = new List<IClientChannel>();
            using var other = ClientContainer.Build(fixture.Server.BaseAddress, channels);
            var subscription = other.Resolve<IClientMessageSubscriptionManager>();
            try
            {
                other.Resolve<ICurrentProject>().Id = projectId;
                subscription.Connect();
                return step(other);
            }
            finally
            {
                // As BackstageTests.Dispose: Mono's WCF can't close the subscription channel.
                channels.ForEach(channel => channel.Abort());
                typeof(ClientMessageSubscriptionManager).GetField("_messageSubscriptionService", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(subscription, null);
            }
        }

        private static ClientInfrastructure.Ribbon.RibbonModels.RibbonItem Command(ClientShell client, ClientInfrastructure.ViewModels.ViewModel screen, Type action)
        {
            var request = new GetRibbonActionScopedClientRequest(screen.LockScope, action);
            client.Broker.PublishClientRequest(request, false);
            Assert.NotNull(request.RibbonAction);
            return request.RibbonAction;
        }

        /// <summary>
        /// Clicks the screen ribbon's action once it can run.
        /// </summary>
        private static void Run(ClientShell client, ClientInfrastructure.ViewModels.ViewModel screen, Type action) =>
            Enabled(client, screen, action).Command.Execute(null);

        /// <summary>
        /// The screen ribbon's item for the action, once it is enabled (its action can run).
        /// </summary>
        private static ClientInfrastructure.Ribbon.RibbonModels.RibbonItem Enabled(ClientShell client, ClientInfrastructure.ViewModels.ViewModel screen, Type action)
        {
            var item = Command(client, screen, action);
            Assert.True(SpinWait.SpinUntil(() => item.Command.CanExecute(null), 30000), string.Join(";", item.ActionBase.CanExecuteFailedReasons));
            return item;
        }
    }
}
