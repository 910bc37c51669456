/*
 * Tests the Resource Search dialog and the metric list in three ways: by reading the views' XAML
 * as plain XML, by driving the estimate's Resource Search action through a real ClientEventBroker,
 * and by loading the metric list through a LockingManager. The services the screens need are
 * Castle interface proxies, each answered by a lambda that picks a return value from the
 * invocation's method name, arguments or return type. The action test wires its objects together
 * by hand: the Search local function builds each dialog and subscribes it, the dialog proxy plays
 * the user's steps, and a listener catches the request the action publishes. Cross-thread progress
 * is awaited with ManualResetEventSlim waits that have timeouts, so the asserts do not depend on
 * when the broker delivers a message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Caliburn.Micro;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Client.Features.Multiuser;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests;
using Calretec.ExpertEstimation.Client.Infrastructure.Locking;
using Calretec.ExpertEstimation.Client.Models.Metrics;
using Calretec.ExpertEstimation.Client.Features.Search.ResourceSearch.Strategies;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.QuotationComparison;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.Providers.ResourceCalculationSheet;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationTemplates;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects;
using Calretec.ExpertEstimation.Client.ViewModels.Metrics.Metric;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceSearch;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.ResourceSearch;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Context;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.Locks;
using Calretec.ExpertEstimation.Dtos.MessageSubscription;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using Xunit;
using ResourceSearchAction = Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Resource.ResourceSearchAction;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// The Resource Search dialog of the cost estimate screens and the metric list's Lock column.
    /// </summary>
    public class ResourceSearchTests
    {
        /// <summary>
        /// The XAML namespace that holds the x:Name attribute, which Named matches on.
        /// </summary>
        private static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";
        /// <summary>
        /// A single generator is shared by every proxy, because Castle caches the generated proxy
        /// types per generator.
        /// </summary>
        private static readonly ProxyGenerator Generator = new ProxyGenerator();

        /// <summary>
        /// The proxy has no target object, so the lambda alone decides what each call on it
        /// returns.
        /// </summary>
        private static T Proxy<T>(Func<IInvocation, object> answer) where T : class =>
            Generator.CreateInterfaceProxyWithoutTarget<T>(new Answers(answer));

        /// <summary>
        /// The search's folder tree and resource grid show the view model's collections and hand
        /// back the chosen folder and resource; each column's field is a member path of its row
        /// (the search grid's columns that nothing holds stay out: the README names them).
        /// </summary>
        [Fact]
        public void TheSearchAndMetricViewsBindTheirControlsAndColumnsToTheirModels()
        {
            // Reads the view file from the source tree, so no WPF type has to be built.
            var search = LoadView("ResourceSearch", "ResourceSearchView.xaml");
            var tree = Named(search, "TreeListControl");
            var grid = Named(search, "ResourcesGrid");
            Assert.Equal("{Binding CategoryFolders}", (string)tree.Attribute("ItemsSource"));
            Assert.Equal("{Binding SelectedCategory}", (string)tree.Attribute("CurrentItem"));
            Assert.Equal("{Binding Resources}", (string)grid.Attribute("ItemsSource"));
            Assert.Equal("{Binding SelectedResource}", (string)grid.Attribute("CurrentItem"));
            Assert.Equal("{Binding SelectedItems}", (string)grid.Attribute("SelectedItems"));
            // Collects every "{Binding X}" attribute value on the tree and the grid, then strips
            // it to the path: Substring(9) drops "{Binding " and TrimEnd drops the brace, so
            // "{Binding CategoryFolders}" becomes "CategoryFolders".
            var bound = new[] { tree, grid }.SelectMany(e => e.Attributes()).Select(a => (string)a)
                .Where(v => v.StartsWith("{Binding ", StringComparison.Ordinal))
                .Select(v => v.Substring(9).TrimEnd('}'));
            // A binding with extra settings, such as "{Binding A, Mode=TwoWay}", would leave "A,
            // Mode=TwoWay", which names no property, so this assert would fail on it.
            Assert.All(bound, path => Assert.NotNull(typeof(ResourceSearchViewModel).GetProperty(path)));

            // The tree must have exactly one column field, Name.
            Assert.Equal(new[] { "Name" }, FieldNames(tree));
            Assert.Empty(Unresolved(tree, typeof(ResourceSearchFolderViewModel)));
            // The grid's column count is pinned, so adding or removing a grid column also means
            // changing this number.
            Assert.Equal(28, FieldNames(grid).Length);
            Assert.Empty(Unresolved(grid, typeof(ResourceSearchItemViewModel)));

            // The metric list view sits two folders deep, under Metrics and then Metric.
            var metrics = LoadView(Path.Combine("Metrics", "Metric"), "MetricListView.xaml");
            Assert.Contains("IsLocked", FieldNames(metrics));
            Assert.Empty(Unresolved(metrics, typeof(MetricItemViewModel)));
        }

        /// <summary>
        /// The Resource Search action of an estimate: the dialog's search (with the fields of the
        /// user's settings) lists the resources; choosing a folder in its tree reports the folder
        /// in the dialog's scope (the dialog filters its grid by it); a double-click on a resource
        /// closes the dialog with it, and the action gives the focused estimate line that resource.
        /// </summary>
        [Fact]
        public void TheSearchListsTheResourcesReportsTheChosenFolderAndGivesTheLineTheDoubleClickedResource()
        {
            // Labour and Plant are top-level folders (their parent is Guid.Empty) and Trades sits
            // under Labour, so choosing Labour covers CARPENTER and FOREMAN but not CRANE.
            var projectId = Guid.NewGuid();
            var labour = new FolderModel(Guid.NewGuid(), Guid.Empty, "Labour", projectId, projectId, true);
            var trades = new FolderModel(Guid.NewGuid(), labour.Id, "Trades", projectId, projectId);
            var plant = new FolderModel(Guid.NewGuid(), Guid.Empty, "Plant", projectId, projectId, true);
            // The order matters: resources[1] is FOREMAN, the row the dialog double-clicks and the
            // one the final assert expects.
            var resources = new[]
            {
                new ResourceModel { Name = "CARPENTER", FolderId = trades.Id, ProjectId = projectId },
                new ResourceModel { Name = "FOREMAN", FolderId = labour.Id, ProjectId = projectId },
                new ResourceModel { Name = "CRANE", FolderId = plant.Id, ProjectId = projectId }
            };
            // Both the local calls and the local-and-linked calls get the same folders and
            // resources, so either call the search makes sees the same data; any other call
            // returns null.
            var resourceProvider = Proxy<IResourceProvider>(i => i.Method.Name switch
            {
                nameof(IResourceProvider.GetLocalAndLinkedCategoryFolders) or nameof(IResourceProvider.GetLocalCategoryFolders) => new[] { labour, trades, plant },
                nameof(IResourceProvider.GetLocalAndLinkedResources) or nameof(IResourceProvider.GetLocalResources) => resources,
                _ => null
            });
            // These are the factory delegates the container would otherwise supply, here written
            // as plain constructor calls.
            ResourceSearchItemViewModel.Factory items = (resource, folder) => new ResourceSearchItemViewModel(resource, folder);
            ResourceSearchFolderViewModel.Factory folders = (name, parentId, id, isProjectLevel, isTopLevelProjectFolder, folder) =>
                new ResourceSearchFolderViewModel(name, parentId, id, isProjectLevel, isTopLevelProjectFolder, folder);
            // One local search strategy, with no calculation templates and no quotation
            // comparisons, so it finds only the three resources.
            var strategies = new[]
            {
                new LocalResourceSearchStrategy(items, folders, resourceProvider,
                    Proxy<IResourceCalculationTemplatesProvider>(_ => new BindableCollectionEx<ResourceCalculationTemplateViewModel>()),
                    Proxy<IQuotationComparisonProvider>(_ => Array.Empty<QuotationComparisonDataModel>()))
            };
            var projects = Proxy<IProjectsProvider>(i => i.Method.Name == nameof(IProjectsProvider.GetProjects)
                ? new[] { new ProjectInfoDataModel(new ProjectMetadataDto { Id = projectId, Name = "Tower" }) }
                : null);
            // Every settings member that returns a class other than string gets a fresh default
            // instance, so the dialog reads default settings; other members return null.
            var settings = Proxy<IUserSettingsProvider>(i => i.Method.ReturnType.IsClass && i.Method.ReturnType != typeof(string)
                ? Activator.CreateInstance(i.Method.ReturnType)
                : null);
            // Only the Id getter answers, and it returns the project the resources belong to.
            var currentProject = Proxy<ICurrentProject>(i => i.Method.Name == "get_Id" ? (Guid?)projectId : null);
            // This broker carries a ScopedMessageInterceptor, and the listeners below are given
            // the dialog's or the estimate's lock scope.
            var broker = new ClientEventBroker(new IMessageInterceptor[] { new ScopedMessageInterceptor() });
            var view = new View();
            var folderPublished = new ManualResetEventSlim();
            // Holds every subscriber, and the GC.KeepAlive at the end keeps them all reachable
            // until the asserts have run, whatever kind of reference the broker holds.
            var handlers = new List<IHandle>();
            void Subscribe(IHandle handler)
            {
                handlers.Add(handler);
                broker.Subscribe(handler);
            }

            Subscribe(view);
            // This is the dialog factory the action calls with its search term; each call builds a
            // new screen, attaches the one shared view, and subscribes the screen along with a
            // folder listener.
            ResourceSearchViewModel Search(string term)
            {
                // As the container makes the dialog and its view (both subscribed); the view's grid
                // shows the dialog's resources.
                var screen = new ResourceSearchViewModel(settings, resourceProvider, field => new ResourceSearchFieldSelectionViewModel(field),
                    new CriteriaFactory<ResourceSearchFolderViewModel>(), items, folders, strategies, broker, null, projects, currentProject, term);
                ((IViewAware)screen).AttachView(view);
                // The view shares the screen's own Resources collection, so the first item it
                // hands back is the screen's first row.
                view.Rows = screen.Resources;
                Subscribe(screen);
                // The event is set only when Labour is both the focused folder and the only
                // selected one.
                Subscribe(new Listener<SelectionChangedClientMessage<ResourceSearchFolderViewModel>>(screen.LockScope, m =>
                {
                    if (m.FocusedItem?.Id == labour.Id && m.SelectedItems.Single() == m.FocusedItem)
                    {
                        folderPublished.Set();
                    }
                }));
                return screen;
            }

            // The dialog as the user works it once the line's search has run: the tree's current
            // folder, then the grid's current and selected row, then a double-click on it (the
            // view's handler).
            var dialogs = Proxy<IModalDialogProvider>(i =>
            {
                // The dialog provider receives the screen as its first argument. The screen's
                // CompletedSuccessfully value becomes the dialog's result.
                var screen = (ResourceSearchViewModel)i.Arguments[0];
                // The view's Searched event is set once the screen has asked it for its first
                // item, so by then the search has filled Resources.
                Assert.True(view.Searched.Wait(TimeSpan.FromSeconds(10)));
                Assert.Equal(3, screen.Resources.Count);
                // Opening the dialog loads its data again (ViewModel.OnInitialize): the search
                // fields stay one checked set.
                var fields = (screen.Fields.Count, screen.Fields.Count(f => f.IsChecked));
                screen.PopulateData();
                Assert.Equal(fields, (screen.Fields.Count, screen.Fields.Count(f => f.IsChecked)));
                // Setting the current folder publishes the selection that the folder listener
                // waits for.
                screen.SelectedCategory = screen.CategoryFolders.Single(f => f.Id == labour.Id);
                Assert.True(folderPublished.Wait(TimeSpan.FromSeconds(10)));
                var row = screen.Resources.Single(r => r.Name == "FOREMAN");
                screen.SelectedResource = row;
                screen.SelectedItems = new[] { row };
                // The double-click runs as a coroutine, as the view's handler would start it.
                Coroutine.BeginExecute(screen.GridEnterPressedOrDoubleClick(null).GetEnumerator());
                return screen.CompletedSuccessfully;
            });

            // Every lock manager call answers null.
            var lockManager = Proxy<ILockManager>(_ => null);
            // Search is handed in as the dialog factory, and dialogs is the provider that plays
            // the user's steps.
            var action = new ResourceSearchAction(broker, dialogs, lockManager, Search, null, null);
            var estimateScope = Guid.NewGuid();
            // The action, the focused line's message and the listener for the line request all use
            // this one scope.
            action.SetLockScope(estimateScope);
            // The estimate's tab is active and being edited.
            var state = new RibbonActionStateContext();
            state.UpdateMyOwnerIsReady(true);
            state.UpdateMyScopeIsActive(true);
            state.UpdateMyScopeIsBeingEdited(true);
            action.SetRibbonActionStateContext(state);
            SetCostEstimateLineResourceClientRequest given = null;
            // Captures the request and marks it handled, in place of the estimate screen.
            Subscribe(new Listener<SetCostEstimateLineResourceClientRequest>(estimateScope, r =>
            {
                given = r;
                r.IsHandled = true;
            }));
            // The line's Id is the one the request must name.
            var line = new CostEstimateLineViewModel(estimateScope, new CostEstimateLineDataModel(new CostEstimateLineDto { Id = Guid.NewGuid(), LineNumber = 1 }),
                CostEstimateCalculationMode.Quantity, false, false, null);
            // The estimate screen's grid reports its focused line.
            action.Handle(new SelectionChangedClientMessage<CostEstimateLineViewModel>(estimateScope, new[] { line }, line));

            // Runs the whole sequence: the dialog factory, the dialog, then the request to set the
            // line's resource.
            action.OnExecute();

            Assert.NotNull(given);
            Assert.Equal(line.Id, given.LineId);
            Assert.Equal(resources[1].Id, given.ResourceId);
            GC.KeepAlive(handlers);
        }

        /// <summary>
        /// A metric that another screen holds locked shows as locked on its row, as the lock
        /// behaviour's locking manager marks the schedules' rows.
        /// </summary>
        [Fact]
        public void TheMetricListShowsTheMetricsLockedElsewhere()
        {
            // Only the wall metric is answered with a lock below, so only its row may show as
            // locked.
            var floor = new MetricDataModel { Id = Guid.NewGuid(), Name = "Floor area" };
            var wall = new MetricDataModel { Id = Guid.NewGuid(), Name = "Wall area" };
            var broker = new ClientEventBroker(new IMessageInterceptor[0]);
            // The lock names client 7, which the client manager below answers with machine PC7 and
            // user Ann.
            var locks = Proxy<ILockManager>(i => i.Arguments[0] is Guid id && id == wall.Id ? new LockDto(wall.Id, Guid.NewGuid(), 7, Guid.NewGuid()) : null);
            var clients = Proxy<IConnectedClientManager>(i => i.Method.Name == nameof(IConnectedClientManager.GetClient)
                ? new ConnectedClientDto { Id = 7, Machine = "PC7", UserName = "Ann" }
                : null);
            // The last argument is the factory through which the screen makes its locking manager.
            var screen = new MetricListViewModel(broker, null, Proxy<IMetricProvider>(_ => new[] { floor, wall }), null, null,
                parent => new LockingManager<MetricListViewModel, MetricItemViewModel>(parent, locks, clients, broker));

            screen.PopulateData();

            Assert.False(screen.Items.Single(m => m.Id == floor.Id).IsLocked);
            var locked = screen.Items.Single(m => m.Id == wall.Id);
            Assert.True(locked.IsLocked);
            // The locked-by text puts the machine in brackets before the user name.
            Assert.Equal("[PC7] Ann", locked.LockedBy);
        }

        /// <summary>
        /// Resolves a path such as Views/ResourceSearch/ResourceSearchView.xaml under the client
        /// project's src folder.
        /// </summary>
        private static XElement LoadView(string folder, string file) =>
            XDocument.Load(Path.Combine(RepositoryRoot(), "Calretec.ExpertEstimation.Client", "src", "Views", folder, file)).Root;

        /// <summary>
        /// Single throws if no element, or more than one, carries that x:Name.
        /// </summary>
        private static XElement Named(XElement view, string name) =>
            view.Descendants().Single(e => (string)e.Attribute(Xaml + "Name") == name);

        /// <summary>
        /// Searches all descendants, so every FieldName on nested column elements counts; elements
        /// without the attribute are dropped.
        /// </summary>
        private static string[] FieldNames(XElement control) =>
            control.Descendants().Select(e => (string)e.Attribute("FieldName")).Where(f => f != null).ToArray();

        /// <summary>The field names that are no public property path of the row type.</summary>
        private static string[] Unresolved(XElement control, Type rowType) =>
            FieldNames(control).Where(field => field.Split('.').Aggregate(rowType, (type, name) => type?.GetProperty(name)?.PropertyType) == null).ToArray();

        /// <summary>
        /// Walks up from the test's output folder until a parent holds the client project folder,
        /// and throws once the walk passes the file system root without finding it.
        /// </summary>
        private static string RepositoryRoot()
        {
            var folder = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(folder.FullName, "Calretec.ExpertEstimation.Client")))
            {
                folder = folder.Parent ?? throw new DirectoryNotFoundException("Calretec.ExpertEstimation.Client");
            }

            return folder.FullName;
        }

        /// <summary>
        /// The dialog's view as the screen sees it: its tree, and its grid's rows, of which it
        /// gives the first when the screen asks, as ResourceSearchView does. (The grid control
        /// itself needs WPF types that Mono lacks, so the screen's folder filter on the grid is
        /// not run here.)
        /// </summary>
        private sealed class View : IHaveATreeList, IHandle<ResourceSearchGetFirstItemClientRequest>
        {
            /// <summary>
            /// Set by Search to the current screen's Resources collection.
            /// </summary>
            public IList<ResourceSearchItemViewModel> Rows { get; set; }

            public ManualResetEventSlim Searched { get; } = new ManualResetEventSlim();

            /// <summary>
            /// Answers the request with the first row (null if there are none), marks it handled,
            /// then signals that the search has run.
            /// </summary>
            public void Handle(ResourceSearchGetFirstItemClientRequest request)
            {
                request.IsHandled = true;
                request.Item = Rows.FirstOrDefault();
                Searched.Set();
            }

            /// <summary>
            /// The tree's expand, collapse and focus calls have no effect here.
            /// </summary>
            public void CollapseRootNode(bool collapseAll)
            {
            }

            public void ExpandRootNode(bool expandAll)
            {
            }

            public void ExpandNodeFor(object expandModel)
            {
            }

            public void FocusNode(object model)
            {
            }
        }

        /// <summary>
        /// A subscriber that runs a callback for one message type and reports the lock scope it was
        /// given.
        /// </summary>
        private sealed class Listener<T> : IHandle<T>, IHaveLockScope
        {
            private readonly Action<T> _handle;

            public Listener(Guid lockScope, Action<T> handle)
            {
                LockScope = lockScope;
                _handle = handle;
            }

            public Guid LockScope { get; private set; }

            public void SetLockScope(Guid lockScope) => LockScope = lockScope;

            /// <summary>
            /// Each message of type T that reaches this listener is passed straight to the
            /// callback.
            /// </summary>
            public void Handle(T message) => _handle(message);
        }
    }
}
