using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Autofac;
using Autofac.Core;
using Autofac.Features.Metadata;
using Autofac.Features.ResolveAnything;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Client.Features.Locking.Behaviours;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions.GoToDefinition;
using Calretec.ExpertEstimation.Client.Modules;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewActivators.CostEstimates;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct.Actions;
using Calretec.ExpertEstimation.Client.ViewModels.GlobalDefines;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture.Shell;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Context;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostEstimates.Query;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.CostEstimate;
using Calretec.ExpertEstimation.WebServices.GlobalDefine;
using Calretec.ExpertEstimation.WebServices.Project;
using Calretec.ExpertEstimation.WebServices.Resource;
using Xunit;
using GoToDefinitionAction = Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Direct.GoToDefinitionAction;
using DirectEstimateRestoreLayoutAction = Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Direct.RestoreLayoutAction;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// A direct schedule line's cost estimate screen, opened from its row as the client opens it,
    /// takes a typed value through UpdateLines (as its grid hands it on) and saves it.
    /// </summary>
    [Collection(nameof(ServerFixture))]
    public class CostEstimateEditingTests : ScheduleServerTestsBase
    {
        public CostEstimateEditingTests(ServerFixture fixture) : base(fixture)
        {
        }

        private sealed class ViewRequests : IHandle<ViewClientRequest>
        {
            public ViewClientRequest Request { get; private set; }

            public void Handle(ViewClientRequest message)
            {
                Request = message;
                message.IsHandled = true;
            }
        }

        /// <summary>
        /// A quantity typed on an estimate line reaches the server with the estimate's Save, the
        /// line's resource quantity is calculated again on the screen, and the schedule's row
        /// gets the total the server works out from it.
        /// </summary>
        [Fact]
        public void ATypedQuantityIsSavedAndTheLinesValuesComeBack()
        {
            var projectId = CreateProject();
            Open(_container, projectId);
            var properties = _container.Resolve<IProjectQueryService>().GetProjectProperties(new GetProjectPropertiesRequest()).ProjectProperties;
            var calculations = properties.Calculations;
            properties.Calculations = new ProjectPropertiesCalculationsDto(calculations.IncludeProvisionalSumsInContractValueMargin,
                calculations.CalculateContractValueMarginsAsOne, calculations.CalculateResourceUnitsPerUnit, true, calculations.Margins);
            _container.Resolve<IProjectCommandService>().UpdateProjectDetails(new UpdateProjectDetailsRequest { ProjectProperties = properties });

            DirectCostScheduleItemViewModel row = null;
            var lineId = Guid.NewGuid();
            WithEstimateScreen(projectId, (schedule, scheduleRow) =>
            {
                row = scheduleRow;
                row.Quantity = 4m;
                Assert.True(schedule.UpdateField(new[] { row }, "Quantity", 4m, null));

                // The line's estimate: 2 of a resource at 10.
                var labour = _container.Resolve<IResourceCommandService>().AddResourceWithDto(new AddResourceWithDtoRequest
                {
                    NewResource = new ResourceDto { Name = "LABOUR", Unit = "hr", ResourceType = ResourceType.Labour, BaseQuantity = 1m, BaseRate = 10m,
                        AppliedFactor = 1m, TaxImpost = 0m, CurrencyCode = properties.Currency.ProjectBaseCurrency, ProjectId = projectId }
                }).NewResource;
                SaveEstimate(row, new CostEstimateLineDto { Id = lineId, LineNumber = 1, Name = "Labour", Quantity = 2m, ResourceId = labour.Id });
                Assert.True(SpinWait.SpinUntil(() => row.Model.EstimatedTotal == 4m * 20m, 30000), $"{row.Model.EstimatedTotal}");
            }, (broker, screen, _) =>
            {
                var line = screen.Lines.Single();
                Assert.True(SpinWait.SpinUntil(() => line.ResourceQuantity == 2m, 30000), $"{line.ResourceQuantity}");

                // The estimate is edited once loaded.
                Assert.True(screen.IsEditing);

                // As the grid's CellValueChanged hands it on; the line takes the value from the
                // update's operation, which can be undone.
                screen.UpdateLines(new[] { line }, CostEstimateLineFields.Quantity, new object[] { 3m }, new object[] { 2m });
                Assert.Equal(3m, line.Quantity);
                Assert.True(screen.OperationHandler.CanUndo);

                Assert.True(SpinWait.SpinUntil(() => line.ResourceQuantity == 3m && screen.Total == 30m, 30000), $"{line.ResourceQuantity} {screen.Total}");
                var save = new CostEstimateSaveClientRequest(screen.LockScope);
                broker.PublishClientRequest(save, false);
                Assert.True(save.IsHandled && !save.Cancel);

                var saved = _container.Resolve<ICostEstimateQueryService>().GetDirectCostScheduleItemCostEstimate(
                    new GetDirectCostScheduleItemCostEstimateRequest { ScheduleItemId = row.Id }).ScheduleItemCostEstimate;
                Assert.Equal(3m, saved.Lines.Single(l => l.Id == lineId).Quantity);
                Assert.True(SpinWait.SpinUntil(() => row.Model.EstimatedTotal == 4m * 30m, 30000), $"{row.Model.EstimatedTotal}");
            });
        }

        /// <summary>
        /// Selecting an estimate line that uses a global define on the screen's grid enables Go
        /// To Definition (made as the screen's ribbon makes it), which opens the global defines
        /// screen on that define.
        /// </summary>
        [Fact]
        public void SelectingALineThatUsesAGlobalDefineLetsGoToDefinitionOpenIt()
        {
            var projectId = CreateProject();
            Open(_container, projectId);
            var defines = new GlobalDefinesProvider(_container.Resolve<IClientEventBroker>(), _container.Resolve<IGlobalDefineQueryService>());
            defines.Load(CancellationToken.None);
            Assert.NotNull(_container.Resolve<ILockManager>().Acquire(defines.GlobalDefinesListId, Guid.NewGuid()));
            _container.Resolve<IGlobalDefineCommandService>().SaveGlobalDefines(new SaveGlobalDefinesRequest
            {
                GlobalDefineList = new GlobalDefineListDto
                {
                    GlobalDefineListId = defines.GlobalDefinesListId, Version = defines.Version,
                    GlobalDefines = { new GlobalDefineDto { Id = Guid.NewGuid(), Name = "Bays", Value = 3m, SortOrder = 1 }, new GlobalDefineDto { Id = Guid.NewGuid(), Name = "Span", Value = 12m, SortOrder = 2 } }
                }
            });
            defines.Load(CancellationToken.None);
            WithEstimateScreen(projectId, (_, row) => SaveEstimate(row, new CostEstimateLineDto { Id = Guid.NewGuid(), LineNumber = 1, Name = "Beams", Formula = "#Span * 2" }),
                (broker, screen, views) =>
                {
                    var line = screen.Lines.Single();
                    // The screen's calculation names the defines a line uses (upper case).
                    Assert.True(SpinWait.SpinUntil(() => line.ReferencedDefines.ContainsKey("SPAN"), 30000));
                    var action = new GoToDefinitionAction(Allowing<ISecurityProvider>(), null,
                        new IDefineNavigationStrategy<CostEstimateLineViewModel>[] { new GlobalDefineNavigationStrategy(broker) }, Allowing<IProductEditionProvider>(), null);
                    action.SetLockScope(screen.LockScope);
                    var state = new RibbonActionStateContext();
                    state.UpdateMyOwnerIsReady(true);
                    state.UpdateMyScopeIsActive(true);
                    action.SetRibbonActionStateContext(state);
                    broker.Subscribe(action);
                    action.ReevaluateRibbonActionCanExecute(true);
                    Assert.False(action.CanExecute);

                    // As the grid's CurrentItem binding sets it.
                    screen.FocusedLine = line;
                    // The broker hands the message to the action in the background.
                    Assert.True(SpinWait.SpinUntil(() => action.CanExecute, 30000), string.Join(";", action.CanExecuteFailedReasons));
                    action.OnExecute();

                    // The workspace creates the screen with the request's context, which the
                    // screen is handed once loaded.
                    var request = views.Request;
                    var globalDefines = new GlobalDefinesViewModel(broker, Allowing<ISecurityProvider>(), defines, request.ActivationContext);
                    globalDefines.PopulateData();
                    globalDefines.Handle(new InitializeWithClientMessage(globalDefines.LockScope, globalDefines.ActivationContext));
                    Assert.Equal(typeof(GlobalDefinesViewModel), request.ViewModelType);
                    Assert.Equal("Span", globalDefines.FocusedItem.Name);
                    GC.KeepAlive(action);
                });
        }

        /// <summary>
        /// The direct schedule with one new line (estimate saves the line's estimate on the
        /// server), and that line's estimate screen, created from the row's request in its own scope as the
        /// workspace does (WorkspaceViewModel.CreateTab) and loaded.
        /// </summary>
        private void WithEstimateScreen(Guid projectId, Action<DirectCostScheduleViewModel, DirectCostScheduleItemViewModel> estimate,
            Action<IClientEventBroker, CostEstimateViewModel, ViewRequests> test)
        {
            using (var scope = ScheduleScope())
            {
                var broker = scope.Resolve<IClientEventBroker>();
                var lockManager = scope.Resolve<ILockManager>();
                broker.Subscribe((IHandle)lockManager);
                var provider = scope.Resolve<IDirectCostScheduleProvider>();
                var schedule = new DirectCostScheduleViewModel(broker, Allowing<ISecurityProvider>(), provider,
                    scope.Resolve<IEnumerable<Meta<Lazy<IUpdateStrategy>, IUpdateMetadata>>>(),
                    null, null, scope.Resolve<DirectScheduleItemCostEstimateViewActivator>());
                var views = new ViewRequests();
                broker.Subscribe((IHandle)provider);
                broker.Subscribe(schedule);
                broker.Subscribe(views);
                provider.Load(CancellationToken.None);
                new AddLineAction(provider, Allowing<ISecurityProvider>(), Allowing<IProductEditionProvider>()).OnExecute();
                Assert.True(SpinWait.SpinUntil(() => schedule.Items.Count == 1, 30000));
                var row = schedule.Items[0];
                estimate(schedule, row);

                schedule.OpenCostEstimate(row);
                // The test's broker has no lock scope interceptors (ClientContainer), so the
                // schedule would answer the estimate screen's requests.
                broker.UnSubscribe(schedule);
                using (var screenScope = EstimateScope(scope, projectId))
                {
                    screenScope.Resolve<IResourceProvider>().Load(CancellationToken.None);
                    screenScope.Resolve<IGlobalDefinesProvider>().Load(CancellationToken.None);
                    var screen = (CostEstimateViewModel)screenScope.Resolve(views.Request.ViewModelType,
                        views.Request.Parameters.Select(p => (Parameter)new NamedParameter(p.Name, p.Value)));
                    broker.Subscribe(screen);
                    Coroutine.BeginExecute(screen.Initialize().GetEnumerator());
                    Assert.True(SpinWait.SpinUntil(() => screen.IsReady, 30000));
                    test(broker, screen, views);
                    GC.KeepAlive(screen);
                }

                GC.KeepAlive(schedule);
            }
        }

        private void SaveEstimate(DirectCostScheduleItemViewModel row, CostEstimateLineDto line) =>
            _container.Resolve<ICostEstimateCommandService>().UpdateDirectCostScheduleItemCostEstimate(new UpdateDirectCostScheduleItemCostEstimateRequest
            {
                ScheduleItemId = row.Id,
                UpdateCostEstimateDto = new UpdateCostEstimateDto { Mode = CostEstimateCalculationMode.Quantity, EstimateRepresents = EstimateRepresents.Rate, Lines = { line } }
            });

        /// <summary>
        /// The estimate screen's own services as the client's modules register them (the
        /// calculators, the estimate and resource providers, the shared lock behaviour); what the
        /// typed value does not reach answers with its type's default.
        /// </summary>
        private static ILifetimeScope EstimateScope(ILifetimeScope scope, Guid projectId) => scope.BeginLifetimeScope(builder =>
        {
            builder.RegisterModule<CalculationsModule>();
            builder.RegisterSource(new AnyConcreteTypeNotAlreadyRegisteredSource(type => type.Assembly == typeof(CostEstimateProvider).Assembly));
            builder.RegisterType<CostEstimateProvider>().As<ICostEstimateProvider>().SingleInstance();
            builder.RegisterType<GlobalDefinesProvider>().As<IGlobalDefinesProvider>().SingleInstance();
            builder.RegisterType<ResourceProvider>().As<IResourceProvider>().SingleInstance();
            builder.RegisterType<SharedViewModelLockBehaviour>().As<ISharedViewModelLockBehaviour>();
            builder.RegisterInstance(Allowing<ISecurityProvider>());
            builder.RegisterInstance(Allowing<IProductEditionProvider>());
            builder.Register(_ => Generator.CreateInterfaceProxyWithoutTarget<ICurrentProjectInformationProvider>(
                new Answers(i => i.Method.ReturnType == typeof(Guid) ? (object)projectId : null)));
            // The user's settings as a new user has them.
            builder.Register(_ => Generator.CreateInterfaceProxyWithoutTarget<ClientInfrastructure.Storage.IUserPreferenceStore>(
                new Answers(i => i.Method.Name == "GetOrCreate" ? Activator.CreateInstance(i.Method.ReturnType) : null)));
            foreach (var type in new[]
                     {
                         typeof(Features.CopyPaste.IClipboardContext<CostEstimateLineViewModel, ClipboardModel.CostEstimateDetailsClipboardModel>),
                         typeof(ITagsProvider), typeof(IMatrixProvider), typeof(IOverheadCostScheduleProvider), typeof(IFormattingProvider), typeof(IUserSettingsProvider), typeof(HelperServices.AddResource.IInteractiveAddResourceHelper),
                         typeof(ISubcontractorComparisonProvider),
                         typeof(Views.IContextualViewActivator<ViewActivators.QuestionDefines.ScheduleEstimateQuestionDefineActivationContext>),
                         typeof(Views.IContextualViewActivator<DirectCostScheduleEstimateManagedDefineActivationContext>),
                         typeof(Infrastructure.ActivationContextExecuter.IActivationContextExecuter), typeof(HelperServices.CostEstimates.ICostEstimateClientHelperService),
                         typeof(ClientInfrastructure.LifetimeTracking.ILifetimeReference), typeof(ClientInfrastructure.LifetimeTracking.ILifetimeTracker),
                         typeof(ClientInfrastructure.Repositories.ICostEstimateAutosaveRepository)
                     })
            {
                builder.Register(_ => Generator.CreateInterfaceProxyWithoutTarget(type, new Answers(i => Empty(i.Method.ReturnType)))).As(type);
            }
        });

        /// <summary>
        /// An empty array for a sequence type, else null (the type's default).
        /// </summary>
        private static object Empty(Type type)
        {
            var sequence = type.IsArray ? type : new[] { type }.Concat(type.GetInterfaces())
                .FirstOrDefault(t => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            var element = sequence == null ? null : type.IsArray ? type.GetElementType() : sequence.GetGenericArguments()[0];
            var empty = element == null ? null : Array.CreateInstance(element, 0);
            return empty != null && type.IsInstanceOfType(empty) ? empty : null;
        }
    }

    /// <summary>
    /// A direct line's cost estimate screen in the client's own container (as AppBootstrapper
    /// builds it, against a server copy), opened as the schedule opens it, with a view whose grid
    /// has the estimate view's columns (Mono can't load the WPF view).
    /// </summary>
    [Collection(nameof(ServerFixture))]
    public class CostEstimateLayoutTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _fixture;

        public CostEstimateLayoutTests(ServerFixture fixture)
        {
            _fixture = fixture;
        }

        private sealed class EstimateView : IHaveAGrid
        {
            public ClientInfrastructure.Controls.ZoomableGridControl Grid { get; } = new ClientInfrastructure.Controls.ZoomableGridControl();
        }

        /// <summary>
        /// With a column hidden and another moved, the estimate ribbon's Restore Layout gives the
        /// grid the columns and order its view came with.
        /// </summary>
        [Fact]
        public void RestoreLayoutFromTheRibbonGivesTheEstimateGridItsDefaultColumnsAndOrderBack()
        {
            using var client = new ClientShell(_fixture);
            var container = IoC.Container;
            // A project with one direct line, open in the client.
            var lineId = Guid.Empty;
            client.OpenNewProject(() => lineId = container.Resolve<IDirectCostScheduleCommandService>()
                .AddScheduleItems(new WebServices.DirectCostSchedule.AddDirectScheduleItemsRequest { NumberToAdd = 1, CostEstimateCalculationMode = CostEstimateCalculationMode.Quantity }).NewItemIds.Single());

            // As a double click on the schedule's row opens it (DirectCostScheduleViewModel.OpenCostEstimate).
            container.Resolve<DirectScheduleItemCostEstimateViewActivator>().Activate(new DirectScheduleItemCostEstimateActivationContext(lineId));
            var screen = Assert.IsType<DirectCostScheduleItemCostEstimateViewModel>(client.Shell.ActiveItem.ActiveItem.ChildViewModel);
            var view = new EstimateView();
            var fields = new[] { "LineNumber", "Description", "ResourceName", "Formula", "Quantity" };
            foreach (var field in fields)
            {
                view.Grid.Columns.Add(new DevExpress.Xpf.Grid.GridColumn { FieldName = field, VisibleIndex = view.Grid.Columns.Count });
            }

            ((IViewAware)screen).AttachView(view);
            view.Grid.Columns.Single(c => c.FieldName == "Description").Visible = false;
            view.Grid.Columns.Single(c => c.FieldName == "Quantity").VisibleIndex = 0;

            var request = new GetRibbonActionScopedClientRequest(screen.LockScope, typeof(DirectEstimateRestoreLayoutAction));
            client.Broker.PublishClientRequest(request, false);
            var restoreLayout = request.RibbonAction.Command;
            Assert.True(SpinWait.SpinUntil(() => restoreLayout.CanExecute(null), 30000), string.Join(";", request.RibbonAction.ActionBase.CanExecuteFailedReasons));
            restoreLayout.Execute(null);

            Assert.Equal(fields, view.Grid.Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).Select(c => c.FieldName));
        }
    }
}
