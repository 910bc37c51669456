/*
 * Drives the client's direct cost schedule screen and its helpers against the per-class server
 * copy held by ServerFixture. The base class builds one client container per test over the
 * server's base address. Open makes a project current and subscribes the client's session to it.
 * ScheduleScope adds the update strategies, the schedule provider and their helpers in a child
 * scope. Dispose aborts the recorded subscription channels and detaches them before the container
 * goes. Tests that talk to the server poll with SpinWait.SpinUntil for up to 30 seconds, since
 * results arrive asynchronously; the quantity test builds its path from proxies and needs no
 * server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using Autofac;
using Autofac.Features.Metadata;
using Autofac.Features.ResolveAnything;
using Caliburn.Micro;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Client.Features.Prorata;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Client.Modules;
using Calretec.ExpertEstimation.Client.Features.Multiuser;
using Calretec.ExpertEstimation.Client.Infrastructure.Locking;
using Calretec.ExpertEstimation.Client.Infrastructure.Messaging;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.Providers.CostSchedule;
using Calretec.ExpertEstimation.Client.ViewActivators.CostEstimates;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct.Actions;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct.Operations;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct.UpdateStrategies;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Modules;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostEstimates.Query;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Entities;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Query;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.CostEstimate;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;
using Calretec.ExpertEstimation.WebServices.Project;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using Calretec.ExpertEstimation.WebServices.Resource;
using Calretec.ExpertEstimation.WebServices.Shared;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// The direct cost schedule screen against a server copy (each test class has its own: a
    /// client the server still sends to after an earlier test's aborted session can hold up its
    /// messages on Mono).
    /// </summary>
    public abstract class ScheduleServerTestsBase : IClassFixture<ServerFixture>, IDisposable
    {
        /// <summary>
        /// One generator is shared by every test and subclass, so the proxy types it builds can be
        /// reused across proxies.
        /// </summary>
        protected static readonly ProxyGenerator Generator = new ProxyGenerator();
        protected readonly ServerFixture _fixture;
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own container, and
        /// Dispose releases it.
        /// </summary>
        protected readonly IContainer _container;
        /// <summary>
        /// Handed to ClientContainer.Build; Dispose aborts whatever channels the list holds by
        /// then.
        /// </summary>
        private readonly List<IClientChannel> _subscriptionChannels = new List<IClientChannel>();

        protected ScheduleServerTestsBase(ServerFixture fixture)
        {
            _fixture = fixture;
            // If the server copy did not start, every test of the class fails here, with the
            // server's captured output as the message.
            Assert.True(fixture.Started, fixture.Server.Output);
            _container = ClientContainer.Build(fixture.Server.BaseAddress, _subscriptionChannels);
        }

        public void Dispose()
        {
            // With no recorded channel there is nothing to abort, and the subscription manager is
            // left untouched.
            if (_subscriptionChannels.Count > 0)
            {
                // Abort ends each channel at once, without the graceful close that Close would
                // attempt on a faulted or busy channel.
                _subscriptionChannels.ForEach(channel => channel.Abort());
                // Clears the manager's private field by reflection so it no longer refers to the
                // service on the aborted channels. GetField returns null if the field is renamed,
                // and Dispose would then throw here.
                typeof(ClientMessageSubscriptionManager).GetField("_messageSubscriptionService", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(_container.Resolve<IClientMessageSubscriptionManager>(), null);
            }

            _container.Dispose();
        }

        /// <summary>
        /// Says yes to every privilege; other members answer their type's default.
        /// </summary>
        protected static T Allowing<T>() where T : class => Generator.CreateInterfaceProxyWithoutTarget<T>(new Answers(invocation =>
        {
            var type = invocation.Method.ReturnType;
            // bool answers true; any other value type, such as int or Guid, answers its zero value
            // from Activator. void is excluded because Activator cannot create it, and reference
            // types answer null.
            return type == typeof(bool) ? true : type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
        }));

        /// <summary>
        /// The client opens the project (its session subscribes to the project's messages).
        /// </summary>
        protected static void Open(IContainer container, Guid projectId)
        {
            // The project id is set first, so that Connect and Subscribe run with this project
            // current.
            container.Resolve<ICurrentProject>().Id = projectId;
            var subscription = container.Resolve<IClientMessageSubscriptionManager>();
            subscription.Connect();
            subscription.Subscribe();
        }

        /// <summary>
        /// Each call starts a fresh child scope. Its registrations apply only inside that scope,
        /// and disposing the scope disposes what it built, including the single-instance provider.
        /// </summary>
        protected ILifetimeScope ScheduleScope() => _container.BeginLifetimeScope(builder =>
        {
            // The update strategies as StrategiesModule registers them (over the client types Mono
            // can load, see ClientContainer), their operations and helpers as the client's own
            // classes on request (ClientInfrastructureModule).
            builder.RegisterTypes(ClientContainer.LoadableTypes(typeof(StrategiesModule).Assembly))
                .Where(t => !t.IsAbstract && t.GetCustomAttribute<UpdateStrategyAttribute>() != null && typeof(IUpdateStrategy).IsAssignableFrom(t))
                .As<IUpdateStrategy>()
                .WithMetadata(t => new Dictionary<string, object>
                {
                    { nameof(IUpdateMetadata.FieldType), t.GetCustomAttribute<UpdateStrategyAttribute>().FieldType },
                    { nameof(IUpdateMetadata.Field), t.GetCustomAttribute<UpdateStrategyAttribute>().Field },
                });
            // Lets IUpdateMetadata be read from the dictionary keyed by its property names, as the
            // screen's Meta<Lazy<IUpdateStrategy>, IUpdateMetadata> argument needs.
            builder.RegisterSource(new InterfaceMetadataRegistrationSource());
            // Resolves any concrete type that is not registered, but only from the
            // StrategiesModule assembly; types from other assemblies must be registered.
            builder.RegisterSource(new AnyConcreteTypeNotAlreadyRegisteredSource(type => type.Assembly == typeof(StrategiesModule).Assembly));
            builder.RegisterType<ProrataProcessor>().AsImplementedInterfaces();
            builder.Register(_ => Generator.CreateInterfaceProxyWithoutTarget<IModalDialogProvider>(new Answers(_ => null)));
            // One provider per scope: whatever in the scope takes IDirectCostScheduleProvider
            // shares the rows that the test loads into it.
            builder.RegisterType<DirectCostScheduleProvider>().As<IDirectCostScheduleProvider>().SingleInstance();
            builder.RegisterType<DirectCostScheduleItemDataModel>();
            // The resources are not loaded: the schedule's lines have none.
            builder.Register(_ => Generator.CreateInterfaceProxyWithoutTarget<IResourceProvider>(new Answers(_ => false)));
            builder.RegisterType<DirectScheduleItemCostEstimateViewActivator>();
        });

        /// <summary>
        /// A new Guid in "N" form makes each project's name differ from earlier ones on the same
        /// server data.
        /// </summary>
        protected Guid CreateProject() => _container.Resolve<IProjectManagementCommandService>()
            .CreateNewProject(new CreateNewProjectRequest { ProjectDto = new CreateProjectDto { ProjectName = "Pier " + Guid.NewGuid().ToString("N") } }).ProjectId;
    }

    /// <summary>
    /// The add line action's new line reaches the direct schedule's rows, and the item's cost
    /// estimate opens from its row.
    /// </summary>
    [Collection(nameof(ServerFixture))]
    public class ScheduleEditingTests : ScheduleServerTestsBase
    {
        public ScheduleEditingTests(ServerFixture fixture) : base(fixture)
        {
        }

        /// <summary>
        /// Keeps only the most recent ViewClientRequest and sets IsHandled on it.
        /// </summary>
        private sealed class ViewRequests : IHandle<ViewClientRequest>
        {
            public ViewClientRequest Request { get; private set; }

            public void Handle(ViewClientRequest message)
            {
                Request = message;
                message.IsHandled = true;
            }
        }

        [Fact]
        public void ScheduleTakesANewLineAndOpensTheItemsCostEstimate()
        {
            var projectId = CreateProject();
            Open(_container, projectId);
            // A new line is unfinished: the project totals its unfinished lines.
            var properties = _container.Resolve<IProjectQueryService>().GetProjectProperties(new GetProjectPropertiesRequest()).ProjectProperties;
            var calculations = properties.Calculations;
            // Every other calculation setting is copied unchanged; only the fourth constructor
            // argument is switched to true.
            properties.Calculations = new ProjectPropertiesCalculationsDto(calculations.IncludeProvisionalSumsInContractValueMargin,
                calculations.CalculateContractValueMarginsAsOne, calculations.CalculateResourceUnitsPerUnit, true, calculations.Margins);
            _container.Resolve<IProjectCommandService>().UpdateProjectDetails(new UpdateProjectDetailsRequest { ProjectProperties = properties });

            using (var scope = ScheduleScope())
            {
                var broker = scope.Resolve<IClientEventBroker>();
                var security = Allowing<ISecurityProvider>();
                var provider = scope.Resolve<IDirectCostScheduleProvider>();
                // The strategies passed in are the scope's metadata-tagged registrations;
                // CanEditField and UpdateField depend on them for the Quantity field.
                var screen = new DirectCostScheduleViewModel(broker, security, provider,
                    scope.Resolve<IEnumerable<Meta<Lazy<IUpdateStrategy>, IUpdateMetadata>>>(),
                    null, null, scope.Resolve<DirectScheduleItemCostEstimateViewActivator>());
                var views = new ViewRequests();
                // All three handlers are subscribed before Load and the add line action run.
                broker.Subscribe((IHandle)provider);
                broker.Subscribe(screen);
                broker.Subscribe(views);
                provider.Load(CancellationToken.None);

                // The line is added through the provider, and the row reaches the screen's Items
                // only later, hence the wait below.
                new AddLineAction(provider, security, Allowing<IProductEditionProvider>()).OnExecute();

                // SpinUntil returns false after 30000 ms without a row, and the assertion then
                // fails.
                Assert.True(SpinWait.SpinUntil(() => screen.Items.Count == 1, 30000));
                var row = screen.Items[0];
                Assert.Equal(1, row.Model.LineNumber);
                Assert.True(screen.CanEditField(row, "Quantity"));

                row.Quantity = 12m;
                // The row is set as a binding would set it, and UpdateField then sends the value
                // on. The model's Quantity is checked only once EstimatedTotal is filled, which
                // the test takes as the server's answer having arrived.
                Assert.True(screen.UpdateField(new[] { row }, "Quantity", 12m, null));
                Assert.True(SpinWait.SpinUntil(() => row.Model.EstimatedTotal != null, 30000));
                Assert.Equal(12m, row.Model.Quantity);

                // The line's rate comes from its cost estimate, sent as the estimate screen's Save
                // sends it: 2 of a resource at 10.
                var labour = _container.Resolve<IResourceCommandService>().AddResourceWithDto(new AddResourceWithDtoRequest
                {
                    NewResource = new ResourceDto { Name = "LABOUR", Unit = "hr", ResourceType = ResourceType.Labour, BaseQuantity = 1m, BaseRate = 10m,
                        AppliedFactor = 1m, TaxImpost = 0m, CurrencyCode = properties.Currency.ProjectBaseCurrency, ProjectId = projectId }
                }).NewResource;
                _container.Resolve<ICostEstimateCommandService>().UpdateDirectCostScheduleItemCostEstimate(new UpdateDirectCostScheduleItemCostEstimateRequest
                {
                    ScheduleItemId = row.Id,
                    UpdateCostEstimateDto = new UpdateCostEstimateDto
                    {
                        Mode = CostEstimateCalculationMode.Quantity,
                        EstimateRepresents = EstimateRepresents.Rate,
                        Lines = { new CostEstimateLineDto { Id = Guid.NewGuid(), LineNumber = 1, Name = "Labour", Formula = "2", ResourceId = labour.Id } }
                    }
                });

                // Trace: the estimate's rate is 2 of LABOUR at a base rate of 10, giving 20 per
                // unit. A quantity of 12 gives 12 × 20 = 240; the message shows the last total
                // seen.
                Assert.True(SpinWait.SpinUntil(() => row.Model.EstimatedTotal == 12m * 20m, 30000), $"{row.Model.EstimatedTotal}");

                screen.OpenCostEstimate(row);

                Assert.Equal(typeof(DirectCostScheduleItemCostEstimateViewModel), views.Request.ViewModelType);
                // The parameter must be the row's own model instance, not an equal copy.
                Assert.Same(row.Model, views.Request.Parameters.Single(p => p.Name == "costScheduleItem").Value);
                // Keeps the screen reachable until here; after its last use it could otherwise be
                // collected while messages are still being delivered.
                GC.KeepAlive(screen);
            }
        }

        /// <summary>
        /// A quantity typed on two lines, the first of which is read-only: the other line is sent
        /// its own quantity.
        /// </summary>
        [Fact]
        public void AQuantityEditPastAReadOnlyLineSendsTheOtherLineItsOwnQuantity()
        {
            // A broker with no interceptors, and no server behind it.
            var broker = new ClientEventBroker(new IMessageInterceptor[0]);
            var handlers = new OverheadScheduleEditingTests.OperationHandlers();
            broker.Subscribe(handlers);
            // Row 0's quantity is read-only and row 1's is not.
            var rows = new[] { true, false }.Select(readOnly => new DirectCostScheduleItemViewModel(new DirectCostScheduleItemDataModel(
                new DirectCostScheduleItemEntityDto { Id = Guid.NewGuid(), IsQuantityReadOnly = readOnly }))).ToArray();
            // Every lock manager call answers an empty Guid array.
            var locks = Generator.CreateInterfaceProxyWithoutTarget<ILockManager>(new Answers(_ => new Guid[0]));
            var dialogs = Generator.CreateInterfaceProxyWithoutTarget<IModalDialogProvider>(new Answers(_ => null));
            // The operation factory captures the requests in this variable as the operation is
            // built.
            UpdateQuantityRequestDto[] sent = null;

            // New values are 5 and 6, old values 1 and 2. Row 0 is read-only, so only row 1 should
            // be sent, and with 6, the value in its own position, not the first value 5. The
            // provider proxy answers an empty item array.
            new UpdateQuantityField(broker, (scope, requests) => new ProrataOperation(broker, locks, null, null, scope, sent = requests.ToArray()), new ProrataProcessor(dialogs),
                Generator.CreateInterfaceProxyWithoutTarget<IDirectCostScheduleProvider>(new Answers(_ => new DirectCostScheduleItemDataModel[0])), dialogs)
                .Update(Guid.NewGuid(), rows, DirectCostScheduleItemFields.Quantity, new object[] { 5m, 6m }, new object[] { 1m, 2m });

            // Single also requires exactly one request for row 1. If the factory was never called,
            // sent is still null and this line throws.
            Assert.Equal(6m, sent.Single(r => r.Id == rows[1].Id).NewValue);
            GC.KeepAlive(handlers);
        }

        /// <summary>
        /// Each line's estimate saved as the estimate screen's Save sends it is still there after
        /// the server restarts on the same data, and a forced calculation prices both lines.
        /// </summary>
        [Fact]
        public void SavedEstimatesAreKeptAcrossARestart()
        {
            var projectId = CreateProject();
            Open(_container, projectId);
            var currency = _container.Resolve<IProjectQueryService>().GetProjectProperties(new GetProjectPropertiesRequest()).ProjectProperties.Currency.ProjectBaseCurrency;
            var fitter = _container.Resolve<IResourceCommandService>().AddResourceWithDto(new AddResourceWithDtoRequest
            {
                NewResource = new ResourceDto { Name = "FITTER", Unit = "hr", ResourceType = ResourceType.Labour, BaseQuantity = 1m, BaseRate = 55m,
                    AppliedFactor = 1m, TaxImpost = 0m, CurrencyCode = currency, ProjectId = projectId }
            }).NewResource;
            var schedule = _container.Resolve<IDirectCostScheduleCommandService>();
            // Two lines are added in Quantity mode; their ids come back in order.
            var lines = schedule.AddScheduleItems(new AddDirectScheduleItemsRequest { NumberToAdd = 2, CostEstimateCalculationMode = CostEstimateCalculationMode.Quantity }).NewItemIds;
            // Quantities are 2 on the first line and 3 on the second.
            schedule.UpdateQuantity(new UpdateDirectCostScheduleQuantityRequest { UpdateQuantityRequests = { new UpdateQuantityRequestDto(lines[0], null, 2m, false), new UpdateQuantityRequestDto(lines[1], null, 3m, false) } });
            // Both lines are marked Finished, so the project's totals include them without
            // changing the calculation settings.
            schedule.UpdateItemStates(new UpdateDirectCostScheduleItemStatesRequest { UpdateItemStatesRequests = lines
                .Select(id => new UpdateDirectCostScheduleItemItemStatesRequestDto { Id = id, ItemState = CostScheduleItemState.Finished }).ToList() });
            // Each line's estimate is one FITTER line with formula 1 at a base rate of 55 for one
            // unit.
            foreach (var line in lines)
                _container.Resolve<ICostEstimateCommandService>().UpdateDirectCostScheduleItemCostEstimate(new UpdateDirectCostScheduleItemCostEstimateRequest
                {
                    ScheduleItemId = line,
                    UpdateCostEstimateDto = new UpdateCostEstimateDto
                    {
                        Mode = CostEstimateCalculationMode.Quantity,
                        EstimateRepresents = EstimateRepresents.Rate,
                        Lines = { new CostEstimateLineDto { Id = Guid.NewGuid(), LineNumber = 1, Name = "Fitter", Formula = "1", ResourceId = fitter.Id } }
                    }
                });

            // The class's own server copy restarts on the same data folder.
            Assert.Equal(0, _fixture.Server.Stop());
            // An exit code of 0 from Stop is required before the server starts again.
            _fixture.Server.Start("--script");
            // The server counts as ready only once it prints its exit prompt; otherwise the
            // assertion fails and shows the output.
            Assert.True(_fixture.Server.WaitForOutput("Press Q to exit"), _fixture.Server.Output);

            // Assert.Single requires exactly one estimate line per item after the restart, neither
            // lost nor duplicated.
            foreach (var line in lines)
                Assert.Single(_container.Resolve<ICostEstimateQueryService>().GetDirectCostScheduleItemCostEstimate(
                    new GetDirectCostScheduleItemCostEstimateRequest { ScheduleItemId = line }).ScheduleItemCostEstimate.Lines);
            _container.Resolve<IProjectCommandService>().CalculateProject(new CalculateProjectRequest { ProjectId = projectId, Force = true });
            decimal?[] totals = null;
            // The result of SpinUntil is not asserted. The assertion after it compares the last
            // totals read, so a failure shows the actual values.
            SpinWait.SpinUntil(() =>
            {
                var results = _container.Resolve<IDirectCostScheduleQueryService>().GetDirectCostScheduleResults(new GetDirectCostScheduleResultsRequest())
                    .DirectCostScheduleResultsAggregate.ResultsById;
                // An id missing from the results maps to null rather than throwing.
                totals = lines.Select(id => results.TryGetValue(id, out var result) ? result.EstimatedTotal : null).ToArray();
                // Trace: 2 × 55 = 110 and 3 × 55 = 165.
                return totals.SequenceEqual(new decimal?[] { 110m, 165m });
            }, 30000);
            Assert.Equal(new decimal?[] { 110m, 165m }, totals);
        }
    }

    /// <summary>
    /// Another user's lock on a schedule line shows on the row.
    /// </summary>
    [Collection(nameof(ServerFixture))]
    public class ScheduleLockTests : ScheduleServerTestsBase
    {
        public ScheduleLockTests(ServerFixture fixture) : base(fixture)
        {
        }

        /// <summary>
        /// Another user opens the project and locks a line, as opening its cost estimate does: the
        /// schedule's row shows the lock and who holds it.
        /// </summary>
        [Fact]
        public void AnotherUsersLockShowsOnTheScheduleRow()
        {
            var projectId = CreateProject();
            // The second client gets its own channel list, cleaned up in the finally block below.
            var otherChannels = new List<IClientChannel>();
            using (var other = ClientContainer.Build(_fixture.Server.BaseAddress, otherChannels))
            using (var scope = ScheduleScope())
            {
                try
                {
                var broker = scope.Resolve<IClientEventBroker>();
                broker.Subscribe((IHandle)scope.Resolve<IConnectedClientManager>());
                // Both clients open the same project, so the second client's lock reaches this
                // client's session.
                Open(_container, projectId);
                Open(other, projectId);
                var lockManager = scope.Resolve<ILockManager>();
                var provider = scope.Resolve<IDirectCostScheduleProvider>();
                LockingManager<DirectCostScheduleViewModel, DirectCostScheduleItemViewModel> lockingManager = null;
                // The factory receives the screen as its parent. lockingManager stays null until
                // the screen calls the factory, and it is subscribed to the broker further down.
                var screen = new DirectCostScheduleViewModel(broker, Allowing<ISecurityProvider>(), provider, null, null, null, null,
                    parent => lockingManager = new LockingManager<DirectCostScheduleViewModel, DirectCostScheduleItemViewModel>(parent, lockManager,
                        scope.Resolve<IConnectedClientManager>(), broker));
                broker.Subscribe((IHandle)lockManager);
                broker.Subscribe((IHandle)provider);
                broker.Subscribe(screen);
                broker.Subscribe(lockingManager);
                provider.Load(CancellationToken.None);
                new AddLineAction(provider, Allowing<ISecurityProvider>(), Allowing<IProductEditionProvider>()).OnExecute();
                Assert.True(SpinWait.SpinUntil(() => screen.Items.Count == 1, 30000));
                var row = screen.Items[0];
                Assert.False(row.IsLocked);

                // The lock is taken through the second client's own lock manager, so it belongs to
                // the other session.
                Assert.NotNull(other.Resolve<ILockManager>().Acquire(row.Id, Guid.NewGuid()));

                // The lock manager sets IsLocked and then LockedBy on its own thread: wait for both.
                Assert.True(SpinWait.SpinUntil(() => row.IsLocked && row.LockedBy != null, 30000));
                // Both clients run in this process, so the lock holder's name contains the current
                // user name.
                Assert.Contains(Environment.UserName, row.LockedBy);
                // A locked row refuses edits even though Quantity has an update strategy.
                Assert.False(screen.CanEditField(row, "Quantity"));
                GC.KeepAlive(screen);
                }
                finally
                {
                    // As the class's own client (see Dispose).
                    otherChannels.ForEach(channel => channel.Abort());
                    // The finally block runs before the using statements dispose the second
                    // container, so the cleanup happens while its manager is still resolvable.
                    typeof(ClientMessageSubscriptionManager).GetField("_messageSubscriptionService", BindingFlags.NonPublic | BindingFlags.Instance)
                        .SetValue(other.Resolve<IClientMessageSubscriptionManager>(), null);
                }
            }
        }
    }
}
