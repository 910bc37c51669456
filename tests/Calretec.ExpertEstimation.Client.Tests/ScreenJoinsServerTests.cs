using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using Autofac;
using Autofac.Builder;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Client.Features.Locking.Behaviours;
using Calretec.ExpertEstimation.Client.Features.Multiuser;
using Calretec.ExpertEstimation.Client.Infrastructure.ActivationContextExecuter;
using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.DirectCostScheduleItemAllocation;
using Calretec.ExpertEstimation.Client.ViewModels.CodeLookup;
using Calretec.ExpertEstimation.Client.ViewModels.CodeSets;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct.Actions;
using Calretec.ExpertEstimation.Client.ViewModels.File.Options;
using Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines;
using Calretec.ExpertEstimation.Client.ViewModels.Matrices;
using Calretec.ExpertEstimation.Client.ViewModels.Note;
using Calretec.ExpertEstimation.Client.ViewModels.Reports;
using Calretec.ExpertEstimation.Client.ViewModels.Resources;
using Calretec.ExpertEstimation.Client.ViewModels.Resources.Actions;
using Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations;
using Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadGroupNomination;
using Calretec.ExpertEstimation.Client.ViewModels.TakeOffs;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Commands;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.ManagedDefines;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Context;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Resources.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.FeatureToggling;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Code;
using Calretec.ExpertEstimation.WebServices.CodeSet;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;
using Calretec.ExpertEstimation.WebServices.SpreadGroup;
using Calretec.ExpertEstimation.WebServices.TakeOff;
using Calretec.ExpertEstimation.WebServices.TakeOffSets;
using Calretec.InterApp.UsageReporting;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// Screens and ribbon actions of the client against a server copy: what they send reaches the
    /// server under the names it reads, and what the server sends back reaches the screens.
    /// </summary>
    [Collection(nameof(ServerFixture))]
    public class ScreenJoinsServerTests : ScheduleServerTestsBase
    {
        public ScreenJoinsServerTests(ServerFixture fixture) : base(fixture)
        {
        }

        private static T Proxy<T>(Func<Castle.DynamicProxy.IInvocation, object> answer) where T : class =>
            Generator.CreateInterfaceProxyWithoutTarget<T>(new Answers(answer));

        private Guid NewLine() => _container.Resolve<IDirectCostScheduleCommandService>()
            .InsertBlankScheduleItems(new InsertBlankDirectScheduleItemsRequest { NumberToAdd = 1, InsertAtLineNumber = 1, CostEstimateCalculationMode = CostEstimateCalculationMode.Quantity })
            .NewItemIds.Single();

        /// <summary>
        /// Add Resource clicked on the resource screen's ribbon: the dialog (All Resources focused)
        /// offers the base folder of the type chosen, and the built operation runs through the
        /// screen's operation handler: the resource reaches the server in the project's base
        /// currency, and the screen can undo it.
        /// </summary>
        [Fact]
        public void AddResourceClickedOnTheRibbonStoresTheResourceInTheBaseCurrencyAndCanBeUndone()
        {
            var projectId = CreateProject();
            _container.Resolve<ICurrentProject>().Id = projectId;
            string offeredFolder = null;
            using (var scope = _container.BeginLifetimeScope(b =>
                   {
                       b.RegisterType<ResourceProvider>().As<IResourceProvider>().SingleInstance();
                       b.RegisterType<CurrencyProvider>().As<ICurrencyProvider>().SingleInstance();
                       b.RegisterType<AddResourceViewModel>();
                       b.RegisterType<AddResourceOperation>();
                       b.RegisterType<RemoveResourcesOperation>();
                       b.RegisterType<ReInsertResourcesOperation>();
                       b.RegisterType<AddResourceAction>();
                       b.Register(_ => Allowing<ISecurityProvider>());
                       b.Register(_ => Proxy<IProductEditionProvider>(_ => Editions.PLATINUM));
                       b.Register(_ => Proxy<IUserSettingsProvider>(_ => null));
                       b.Register(_ => Proxy<ICurrentProjectInformationProvider>(i => i.Method.Name == "get_ProjectId" ? (object)projectId : null));
                       b.Register(_ => Proxy<IModalDialogProvider>(i =>
                       {
                           var dialog = (AddResourceViewModel)i.Arguments[0];
                           dialog.Name = "STEEL FIXER";
                           dialog.Unit = "hr";
                           dialog.ResourceType = ResourceType.Labour;
                           offeredFolder = dialog.SelectedCategory?.Name;
                           return true;
                       }));
                   }))
            {
                var broker = scope.Resolve<IClientEventBroker>();
                var resources = scope.Resolve<IResourceProvider>();
                resources.Load(CancellationToken.None);
                scope.Resolve<ICurrencyProvider>().Load(CancellationToken.None);
                var screen = new ResourceExplorerViewModel(broker, null, resources);
                var action = scope.Resolve<AddResourceAction>();
                action.SetLockScope(screen.LockScope);
                var state = new RibbonActionStateContext();
                state.UpdateMyOwnerIsReady(true);
                state.UpdateMyScopeIsActive(true);
                action.SetRibbonActionStateContext(state);
                action.ReevaluateRibbonActionCanExecute(true);

                Assert.True(action.CanExecute, string.Join(";", action.CanExecuteFailedReasons));
                new ActionDelegateCommand(screen, action, Proxy<IUsageLog>(_ => null)).Execute(null);

                // The action builds its operation in the background.
                Assert.True(SpinWait.SpinUntil(() => screen.OperationHandler.CanUndo, 30000));
                Assert.Equal("Labour", offeredFolder);
                var stored = _container.Resolve<IResourceQueryService>().GetResourceSchedule(new GetResourceScheduleRequest())
                    .ResourceSchedule.Resources.Single(r => r.Name == "STEEL FIXER");
                Assert.False(string.IsNullOrEmpty(stored.CurrencyCode));
                Assert.Equal(scope.Resolve<ICurrencyProvider>().GetProjectBaseCurrency(), stored.CurrencyCode);
            }
        }

        /// <summary>
        /// A define added on a schedule item's managed defines screen is saved on the item's cost
        /// estimate and read back from it.
        /// </summary>
        [Fact]
        public void ScheduleItemManagedDefinesAreSavedOnTheItemsEstimate()
        {
            Open(_container, CreateProject());
            var itemId = NewLine();
            DirectScheduleItemManagedDefinesViewModel OpenDefines()
            {
                var opened = new DirectScheduleItemManagedDefinesViewModel(new ClientEventBroker(new ClientInfrastructure.EventsBroker.Interceptors.IMessageInterceptor[0]),
                    null, null, (scope, dto) => new ManagedDefineViewModel(scope, dto),
                    _container.Resolve<ICostEstimateQueryService>(), _container.Resolve<ICostEstimateCommandService>(), itemId);
                ((IActivate)opened).Activate();
                // The defines are read once the screen has opened.
                Assert.True(SpinWait.SpinUntil(() => opened.IsReady, 30000));
                return opened;
            }

            var screen = OpenDefines();
            screen.Items.Add(new ManagedDefineViewModel(screen.LockScope, new ManagedDefineDto { Name = "Crew", Value = 3m, OrderNumber = 1 }));
            var save = new SaveManagedDefinesClientRequest(screen.LockScope);
            screen.Handle(save);

            Assert.True(save.IsHandled);
            Assert.Equal(new[] { ("Crew", 3m) }, OpenDefines().Items.Select(d => (d.Name, d.Value)));
        }

        /// <summary>
        /// Project Notes' Edit locks the note on the server and puts the screen into editing.
        /// </summary>
        [Fact]
        public void ProjectNotesEditLocksTheNoteAndEdits()
        {
            var projectId = CreateProject();
            Open(_container, projectId);
            var broker = _container.Resolve<IClientEventBroker>();
            var lockManager = _container.Resolve<ILockManager>();
            broker.Subscribe((IHandle)lockManager);
            var screen = new ProjectNoteViewModel(broker,
                new ViewModelLockBehaviour(lockManager, _container.Resolve<IConnectedClientManager>(), broker),
                _container.Resolve<IProjectInformationCommandService>(), Proxy<ICurrentProjectInformationProvider>(_ => null),
                _container.Resolve<IProjectInformationQueryService>(), Allowing<ISecurityProvider>(), Proxy<IActivationContextExecuter>(_ => null));
            broker.Subscribe(screen);
            Coroutine.BeginExecute(screen.Initialize().GetEnumerator());
            Assert.True(SpinWait.SpinUntil(() => screen.IsReady, 30000));
            var edit = new ViewModels.Note.Actions.EditAction(broker, Allowing<ISecurityProvider>(), Proxy<IUserSettingsProvider>(_ => null), Allowing<IProductEditionProvider>());
            edit.SetLockScope(screen.LockScope);

            edit.OnExecute();

            Assert.True(screen.IsEditing);
            Assert.Equal(screen.LockScope, lockManager.CheckLocalLocks(screen.LockRecordId, Guid.Empty)?.LockScope);
            GC.KeepAlive(screen);
        }

        /// <summary>
        /// The spread group allocation screen shows the group a line is nominated to.
        /// </summary>
        [Fact]
        public void SpreadGroupAllocationShowsEachLinesNomination()
        {
            var projectId = CreateProject();
            Open(_container, projectId);
            var itemId = NewLine();
            var groups = _container.Resolve<ISpreadGroupCommandService>();
            var earthworks = groups.AddSpreadGroup(new AddSpreadGroupRequest()).AddedItems.Single().Id;
            groups.UpdateSpreadGroupAllocation(new UpdateSpreadGroupAllocationRequest { Requests = { new UpdateSpreadGroupRequestDto(itemId, earthworks) } });
            using (var scope = ScheduleScope())
            {
                var provider = scope.Resolve<IDirectCostScheduleProvider>();
                provider.Load(CancellationToken.None);
                var screen = new SpreadGroupAllocationViewModel(scope.Resolve<IClientEventBroker>(), null, provider, _container.Resolve<IDirectCostScheduleQueryService>());

                screen.PopulateData();

                Assert.Equal(earthworks, screen.Items.Single(i => i.Id == itemId).SpreadGroupId);
            }
        }

        /// <summary>
        /// An ordinary code of a new code set counts as its one code and can be allocated to
        /// direct schedule items.
        /// </summary>
        [Fact]
        public void OrdinaryCodeIsCountedAndCanBeAllocated()
        {
            _container.Resolve<ICurrentProject>().Id = CreateProject();
            var codeSetId = _container.Resolve<ICodeSetCommandService>().AddCodeSet(new AddCodeSetRequest()).CodeSetId;
            var concrete = _container.Resolve<ICodeCommandService>().AddCode(new AddCodeRequest { CodeSetId = codeSetId }).NewCode.Id;
            var broker = _container.Resolve<IClientEventBroker>();
            var codes = new CodeProvider(broker, _container.Resolve<ICodeSetQueryService>());
            codes.Load(CancellationToken.None);
            Assert.True(codes.TryGetCodeSet(codeSetId, out var codeSet));
            var pane = new DirectCostScheduleItemCodeAllocationPropertiesViewModel(null, null, null, null,
                () => new ViewModels.UserOptionsViewModel(Proxy<IUserSettingsProvider>(_ => null)), Guid.NewGuid(),
                (id, includeRoot) => new CodeLookupViewModel(codes, id, includeRoot), broker, codeSet, codeSetId);

            pane.SelectedCodeForAllocation = pane.CodeLookupViewModel.Items.Single(c => c.Id == concrete);

            Assert.Equal(1, new CodeSetItemViewModel(codeSet, null).CodeCount);
            Assert.True(pane.CanAdd);
        }

        /// <summary>
        /// A line's description changed on the server shows on its row: the row raises its change.
        /// </summary>
        [Fact]
        public void ScheduleRowRaisesTheChangeOfItsLineOnTheServer()
        {
            var projectId = CreateProject();
            Open(_container, projectId);
            using (var scope = ScheduleScope())
            {
                var broker = scope.Resolve<IClientEventBroker>();
                var provider = scope.Resolve<IDirectCostScheduleProvider>();
                var screen = new DirectCostScheduleViewModel(broker, Allowing<ISecurityProvider>(), provider, null, null, null, null);
                broker.Subscribe((IHandle)provider);
                broker.Subscribe(screen);
                provider.Load(CancellationToken.None);
                new AddLineAction(provider, Allowing<ISecurityProvider>(), Allowing<IProductEditionProvider>()).OnExecute();
                Assert.True(SpinWait.SpinUntil(() => screen.Items.Count == 1, 30000));
                var row = screen.Items[0];
                var raised = new List<string>();
                ((INotifyPropertyChanged)row).PropertyChanged += (_, e) => { lock (raised) raised.Add(e.PropertyName); };

                _container.Resolve<IDirectCostScheduleCommandService>().UpdateDescriptions(new UpdateDirectCostScheduleDescriptionRequest
                {
                    UpdateDescriptionRequests = { new UpdateDirectCostScheduleItemDescriptionRequestDto { Id = row.Id, Description = "Pier deck" } }
                });

                Assert.True(SpinWait.SpinUntil(() => { lock (raised) return raised.Any(p => string.IsNullOrEmpty(p) || p == "Description"); }, 30000));
                Assert.Equal("Pier deck", row.Model.Description);
                GC.KeepAlive(screen);
            }
        }

        /// <summary>
        /// The take-off screen of a set whose two lines are on the server, opened in the client's
        /// own container as the client opens it (a view request to the shell's workspace: the
        /// screen, its ribbon and its view in one screen scope): with both lines selected on the
        /// grid, the Copy the ribbon built for the screen puts both on the clipboard, as take-off
        /// lines and as the grid's cells.
        /// </summary>
        [Fact]
        public void CopyPutsBothSelectedTakeOffLinesOnTheClipboard()
        {
            using var client = new ClientShell(_fixture);
            // Mono can't load the screen's view (WPF): the stand-in is its view.
            ViewLocator.LocateTypeForModelType = (_, _, _) => typeof(TakeOffGrid);
            // The WPF clipboard the client's clipboard manager uses is not there under Mono.
            var clipboard = new ClipboardContextTests.MemoryClipboard();
            IoC.Container.ComponentRegistry.Register(RegistrationBuilder.CreateRegistration(RegistrationBuilder.ForDelegate((_, _) => clipboard).As<IClipboardManager>()));
            Dtos.TakeOffSets.TakeOffSetDto set = null;
            client.OpenNewProject(() =>
            {
                set = IoC.Container.Resolve<ITakeOffSetCommandService>().AddTakeOffSetWithDetails(new CreateTakeOffSetRequest { Name = "Slab", Reference = "S1" }).NewTakeOffSet;
                IoC.Container.Resolve<ITakeOffCommandService>().UpdateTakeOff(new UpdateTakeOffRequest
                {
                    TakeOffSetId = set.Id,
                    UpdatedTakeOff = new UpdateTakeOffDto { Lines = new[] { 1, 2 }.Select(n => new TakeOffLineDto { Id = Guid.NewGuid(), LineNumber = n, Formula = (n * 10).ToString(), Formatting = new ItemFormattingDto() }).ToArray() }
                });
            });

            client.Broker.PublishClientRequest(new ViewClientRequest(typeof(TakeOffViewModel),
                new ViewRequestParameter("takeOffSetId", set.Id), new ViewRequestParameter("takeOffSetName", set.Name), new ViewRequestParameter("takeOffSetReference", set.ReferenceName)));
            var tab = client.Shell.ActiveItem.ActiveItem;
            var screen = (TakeOffViewModel)tab.ChildViewModel;
            // As Caliburn shows the screen: its view is resolved in the scope the workspace left
            // for it (AppBootstrapper.GetAllInstances), where the container subscribes it, and
            // bound to the screen, which gives it its lock scope once loaded (WPF's Loaded).
            ((ConcurrentDictionary<Type, ILifetimeScope>)typeof(AppBootstrapper).GetField("_lifetimeScopes", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null))
                .TryRemove(typeof(TakeOffGrid), out var screenScope);
            var view = new TakeOffGrid { SelectedRows = screen.SelectedItems };
            screenScope.Resolve<IClientEventBrokerSubscriptionTracker>().SubscribeAndTrack(screenScope, view);
            ((IViewAware)screen).AttachView(view);
            typeof(ViewAware).GetMethod("OnViewLoaded", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(screen, new object[] { view });
            var copy = tab.Categories.SelectMany(c => c.Pages).SelectMany(p => p.Groups).SelectMany(g => g.Items)
                .Single(i => i.Action is ViewModels.TakeOffs.Actions.CopyAction).Command;
            Assert.True(SpinWait.SpinUntil(() => screen.IsReady, 30000));

            // As the grid's SelectedItems binding fills them.
            screen.SelectedItems.AddRange(screen.Items);
            // The broker hands the selection to the action in the background.
            Assert.True(SpinWait.SpinUntil(() => copy.CanExecute(null), 30000));
            copy.Execute(null);

            var copied = clipboard.GetDataOfTypeEx<TakeOffClipboardModel>(ClipboardDataFormats.TakeOffLine.ToString());
            Assert.Equal(new[] { (1, "10"), (2, "20") }, copied?.Lines.Select(line => (line.LineNumber, line.Formula)));
            Assert.Equal("1\t10" + Environment.NewLine + "2\t20", clipboard.GetDataOfTypeString("UnicodeText"));
        }

        /// <summary>
        /// The Home tab's Matrices button opens the screen whose [RibbonActivateView] names the
        /// Matrices group (as ActivateViewRibbonItemGenerationStrategy reads it): the matrices
        /// list, which lists the project's matrices. Read from the client's types, hence here
        /// (the type-scanning collection runs last).
        /// </summary>
        [Fact]
        public void HomeMatricesOpensTheMatricesList()
        {
            var opened = ClientContainer.LoadableTypes(typeof(MatricesViewModel).Assembly)
                .Single(t => t.GetCustomAttribute<RibbonActivateViewAttribute>(false)?.RibbonLocation is RibbonLocations.HomeTab.MatricesGroup);
            var walls = new MatrixDataModel(new MatrixWithItemsDto { Id = Guid.NewGuid(), Name = "Walls" });
            var screen = (MatricesViewModel)Activator.CreateInstance(opened, new ClientEventBroker(new ClientInfrastructure.EventsBroker.Interceptors.IMessageInterceptor[0]),
                null, Proxy<IMatrixProvider>(_ => new[] { walls }), null, null);

            screen.PopulateData();

            Assert.Equal(new[] { walls.Id }, screen.Items.Select(m => m.Id));
        }

        /// <summary>
        /// The File menu lists the screens whose [RibbonActivateView] names no location (as
        /// FileMenuRibbonMenuItemGenerationStrategy reads them), Options among Open and New.
        /// </summary>
        [Fact]
        public void FileMenuOffersOpenNewAndOptions()
        {
            var entries = ClientContainer.LoadableTypes(typeof(MatricesViewModel).Assembly)
                .Select(t => (Type: t, Attribute: t.GetCustomAttribute<RibbonActivateViewAttribute>(false)))
                .Where(e => e.Attribute != null && e.Attribute.RibbonLocation == null && e.Attribute.ShowInMenu)
                .OrderBy(e => e.Attribute.SortOrder)
                .ToArray();

            Assert.Equal(new[] { "Open", "New", "Options" }, entries.Select(e => e.Attribute.Name));
            Assert.Equal(typeof(OptionsViewModel), entries.Last().Type);
            Assert.False(entries.Last().Attribute.RequiresProject);
        }

        /// <summary>
        /// Reports › All in the client (ClientShell): each row of the Reports page is shown by the
        /// view that the client's locator (AppBootstrapper) finds for it, whose text binds the
        /// row's report name.
        /// </summary>
        [Fact]
        public void TheReportsPagesRowsShowTheirReportsNames()
        {
            using var client = new ClientShell(_fixture);
            client.OpenNewProject(() => { });
            client.Broker.PublishClientRequest(new ViewClientRequest(typeof(ReportsListViewModel)));
            var rows = Assert.IsType<ReportsListViewModel>(client.Shell.ActiveItem.ActiveItem.ChildViewModel).ReportTypesList;
            typeof(AppBootstrapper).GetMethod("ConfigureViewLocationStrategy", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            var views = new[] { "Calretec.ExpertEstimation.Client", "Calretec.ExpertEstimation.ClientInfrastructure" }
                .SelectMany(part => Directory.GetFiles(OverheadScheduleEditingTests.InRepository(part, "src"), "*.xaml", SearchOption.AllDirectories))
                .Select(file => XDocument.Load(file).Root)
                .ToLookup(view => (string)view.Attribute(XName.Get("Class", "http://schemas.microsoft.com/winfx/2006/xaml")));

            Assert.NotEmpty(rows);
            foreach (var row in rows)
            {
                var view = ViewLocator.LocateTypeForModelType(row.GetType(), null, null);
                var text = (string)views[view.FullName].Single().Descendants().Single(e => e.Name.LocalName == "TextBlock").Attribute("Text");
                // A binding on the row itself (no ElementName or other source).
                var path = Regex.Match(text, @"^\{Binding (?:Path=)?(\w+)\}$").Groups[1].Value;
                Assert.True(path != string.Empty, $"{view.Name}: {text}");
                Assert.Equal(row.Name, row.GetType().GetProperty(path)?.GetValue(row));
            }
        }

        /// <summary>
        /// Reports › All in the client (ClientShell), with a project open: the same row chosen
        /// twice, the report's tab closed between, opens the report twice.
        /// </summary>
        [Fact]
        public void TheSameReportsRowChosenTwiceItsTabClosedBetweenOpensTheReportTwice()
        {
            using var client = new ClientShell(_fixture);
            TakeOffAndLayoutTests.LicensedForPremium();
            client.OpenNewProject(() => { });
            BackstageTests.AsAUserTheServerKnows();
            client.Broker.PublishClientRequest(new ViewClientRequest(typeof(ReportsListViewModel)));
            var list = Assert.IsType<ReportsListViewModel>(client.Shell.ActiveItem.ActiveItem.ChildViewModel);
            var row = list.ReportTypesList.Single(r => r.Name == "Project Summary");

            for (var choice = 1; choice <= 2; choice++)
            {
                // As a user waits for the shell ribbon's button of the report to be enabled.
                TakeOffAndLayoutTests.Enabled(client, Guid.Empty, row.ActionType);
                list.SelectedReportTypesList = row;
                ClientInfrastructure.ViewModels.ViewModel report = null;
                Assert.True(SpinWait.SpinUntil(() => (report = client.Shell.ActiveItem.ActiveItem?.ChildViewModel)?.GetType() == row.ReportType, 30000), $"choice {choice}");
                CostEstimateSessionTests.CloseTab(client, report);
            }
        }

        /// <summary>
        /// Stands in for the take-off screen's view (TakeOffView, WPF): it takes the screen's lock
        /// scope, its grid selects in the screen's SelectedItems (the grid's binding), and it
        /// answers the copy request with the selected rows' cells (line number and formula), one
        /// tab-separated line per row, as the grid's text formats.
        /// </summary>
        private sealed class TakeOffGrid : IHaveLockScope, IHandle<CopySelectedCellsToClipboardClientRequest>
        {
            public Guid LockScope { get; private set; }

            public IList<TakeOffLineViewModel> SelectedRows { get; set; }

            public void SetLockScope(Guid lockScope) => LockScope = lockScope;

            public void Handle(CopySelectedCellsToClipboardClientRequest message)
            {
                message.IsHandled = true;
                message.ClipboardFormats["UnicodeText"] = string.Join(Environment.NewLine, SelectedRows.Select(row => row.LineNumber + "\t" + row.Formula));
            }
        }
    }
}
