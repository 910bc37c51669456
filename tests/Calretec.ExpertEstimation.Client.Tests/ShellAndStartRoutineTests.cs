/*
 * Exercises the client's session start and shell outside WPF. It covers the project-opening start
 * routine strategies, how the workspace closes tabs through each screen's close routine, how a
 * screen passes its lock scope to its view, registering with the shared test server, the shell
 * view's base type read from metadata, and opening the project the shell launches the client with.
 * Services are mostly Castle DynamicProxy interface proxies with no target, each built with an
 * Answers interceptor over a lambda on the invocation. Run drives a Caliburn coroutine to
 * completion and blocks until it ends. Tests that reach the server build containers with
 * ClientContainer.Build, then abort their channels and clear the subscription manager's private
 * service field before disposing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Threading;
using Autofac;
using Autofac.Features.ResolveAnything;
using Caliburn.Micro;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.Client.Infrastructure.Messaging;
using Calretec.ExpertEstimation.Client.Infrastructure.Results;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create;
using Calretec.ExpertEstimation.Client.ViewModels.OpeningNote;
using Calretec.ExpertEstimation.Client.Modules;
using Calretec.ExpertEstimation.Client.ViewModels.Shell;
using Calretec.ExpertEstimation.Client.ViewModels.Shell.StartRoutineStrategies;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Modules;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.WebServiceClient;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Context;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Services;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.ConnectedClients;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.FeatureToggling;
using Calretec.ExpertEstimation.Modules.Reports;
using Calretec.ExpertEstimation.Security;
using Calretec.InterApp.UsageReporting;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Project;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using Mono.Cecil;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// Opening a project (its start routine steps), closing a screen's tab, a screen's view and the
    /// user the client registers as, the shell's window and the project the shell launches the
    /// client with.
    /// </summary>
    [Collection(nameof(ServerFixture))]
    public class ShellAndStartRoutineTests : IClassFixture<ServerFixture>
    {
        /// <summary>
        /// One generator is shared by every test. Castle caches the proxy types it generates per
        /// generator, so repeated proxies of the same interface reuse one type.
        /// </summary>
        private static readonly ProxyGenerator Generator = new ProxyGenerator();
        private readonly ServerFixture _fixture;

        public ShellAndStartRoutineTests(ServerFixture fixture)
        {
            _fixture = fixture;
        }

        /// <summary>
        /// A bare strategy context with no screen. Each instance owns a fresh
        /// CancellationTokenSource, so a test can check whether the strategy it ran asked for
        /// cancellation.
        /// </summary>
        private sealed class Context : IStartRoutineStrategyContext
        {
            public Screen Screen => null;

            public CancellationTokenSource CancellationTokenSource { get; } = new CancellationTokenSource();
        }

        /// <summary>
        /// A screen whose close routine records whether IsClosing was already set when the routine
        /// ran. When cancel is true, it ends the routine with Stop.Now().
        /// </summary>
        private sealed class ClosingScreen : ViewModel
        {
            private readonly bool _cancel;

            public ClosingScreen(IClientEventBroker broker, bool cancel) : base(broker, null)
            {
                _cancel = cancel;
            }

            public bool ClosingWhenRoutineRan { get; private set; }

            /// <summary>
            /// This is an iterator, so its body runs only when the routine is enumerated, not when
            /// the method is called. ClosingWhenRoutineRan therefore reflects IsClosing at the
            /// first MoveNext.
            /// </summary>
            public override IEnumerable<IResult> GetCloseRoutine()
            {
                ClosingWhenRoutineRan = IsClosing;
                if (_cancel)
                {
                    yield return Stop.Now();
                }
            }
        }

        private sealed class View : IHaveLockScope
        {
            public Guid LockScope { get; private set; }

            public void SetLockScope(Guid lockScope) => LockScope = lockScope;
        }

        /// <summary>
        /// Builds a target-less proxy of T. Each call appends the method name to calls and answers
        /// with the first response whose type fits the method's return type, otherwise null. A void
        /// method has return type void, which no response fits, so it gets null. Example: given a
        /// HaveProjectResourcesBeenCalculatedResponse, HaveProjectResourcesBeenCalculated answers
        /// with it and every other method gets null. If two responses fit one return type, the
        /// earlier one wins.
        /// </summary>
        private static T Service<T>(List<string> calls, params object[] responses) where T : class =>
            Generator.CreateInterfaceProxyWithoutTarget<T>(new Answers(invocation =>
            {
                calls.Add(invocation.Method.Name);
                return responses.FirstOrDefault(r => invocation.Method.ReturnType.IsInstanceOfType(r));
            }));

        /// <summary>
        /// The types of the assembly in the namespace (and below) that Mono can load.
        /// </summary>
        private static IEnumerable<Type> LoadableTypes(Assembly assembly, string ns) =>
            ClientContainer.LoadableTypes(assembly).Where(t => t.Namespace != null && t.Namespace.StartsWith(ns));

        /// <summary>
        /// Starts the routine as a Caliburn coroutine with no execution context. The completion
        /// callback stores its arguments and then sets the event, so completed is filled by the
        /// time Wait returns true. A result that never completes fails the assertion after the wait
        /// (10 seconds by default) instead of hanging the test.
        /// </summary>
        private static ResultCompletionEventArgs Run(IEnumerable<IResult> routine, TimeSpan? wait = null)
        {
            ResultCompletionEventArgs completed = null;
            var done = new ManualResetEventSlim();
            Coroutine.BeginExecute(routine.GetEnumerator(), null, (_, e) =>
            {
                completed = e;
                done.Set();
            });
            Assert.True(done.Wait(wait ?? TimeSpan.FromSeconds(10)));
            return completed;
        }

        /// <summary>
        /// SessionModule registers every start routine strategy of the client assembly; Mono can't
        /// load the assembly's WPF types, so the strategies' namespace is read here.
        /// </summary>
        [Fact]
        public void Opening_a_project_has_a_start_step_for_each_of_the_fifteen_steps()
        {
            // Each concrete strategy is created with GetUninitializedObject, so no constructor or
            // dependency is needed. Step is then read from an object whose fields are all at their
            // defaults. The steps are sorted by enum value and turned into names.
            var steps = LoadableTypes(typeof(SessionModule).Assembly, typeof(IStartRoutineStrategy).Namespace)
                .Where(t => !t.IsAbstract && typeof(IStartRoutineStrategy).IsAssignableFrom(t))
                .Select(t => ((IStartRoutineStrategy)FormatterServices.GetUninitializedObject(t)).Step)
                .OrderBy(s => s)
                .Select(s => s.ToString());

            // Enum.GetNames lists the names in value order. The sequences therefore match only
            // when exactly one strategy exists for each step: a missing step, a duplicate step or
            // an extra step fails the test.
            Assert.Equal(Enum.GetNames(typeof(StartRoutineStrategyStep)), steps);
        }

        /// <summary>
        /// Stands for the shell (Mono can't load ShellViewModel's WPF members), by the shell's view id.
        /// </summary>
        [ViewId(ViewIdReference.ShellViewModelViewId)]
        private sealed class ShellOwner
        {
        }

        /// <summary>
        /// The report actions of 013 name the shell's view id as their owner; the shell's ribbon is
        /// built from the actions its view id owns.
        /// </summary>
        [Fact]
        public void The_shells_ribbon_holds_every_action_the_shell_owns()
        {
            // A container that mirrors the ribbon's registrations. The concrete-type source is
            // limited to RibbonBuilderService's assembly, so that assembly's concrete dependencies
            // resolve without explicit registration.
            var builder = new ContainerBuilder();
            builder.RegisterSource(new InterfaceMetadataRegistrationSource());
            builder.RegisterSource(new AnyConcreteTypeNotAlreadyRegisteredSource(t => t.Assembly == typeof(RibbonBuilderService).Assembly));
            // As ReportsModule registers them (its assembly scan meets WPF types Mono can't load):
            // each action with the metadata the module reads from its attributes.
            var module = new ReportsModule();
            // Counts the actions whose owner attribute names the shell's view id. An action with
            // no attribute yields null, which compares unequal, so it adds 0.
            var owned = 0;
            // The module's private metadata method is found by name. If it is renamed, GetMethod
            // returns null and Invoke throws.
            var metadata = typeof(ReportsModule).GetMethod("GetMetaDataForRibbonAction", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (var action in LoadableTypes(typeof(ReportsModule).Assembly, "Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions")
                         .Where(t => !t.IsAbstract && !t.IsInterface && typeof(IRibbonAction).IsAssignableFrom(t)))
            {
                owned += action.GetCustomAttribute<RibbonOwnerViewIdAttribute>()?.OwnerViewId == new Guid(ViewIdReference.ShellViewModelViewId) ? 1 : 0;
                // Each action is registered with the metadata pairs that the module's method
                // returns for that action's type.
                builder.RegisterType(action).As<IRibbonAction>()
                    .WithMetadata((IEnumerable<KeyValuePair<string, object>>)metadata.Invoke(module, new object[] { action }));
            }

            builder.RegisterType<RibbonBuilderService>().As<IRibbonBuilderService>();
            // Dependencies of the builder and actions: logs, the broker and project information
            // answer null, the security provider answers true and the edition provider answers
            // PLATINUM to every call.
            builder.Register(_ => Generator.CreateInterfaceProxyWithoutTarget<IUsageLog>(new Answers(_ => null)));
            builder.Register(_ => Generator.CreateInterfaceProxyWithoutTarget<IClientEventBroker>(new Answers(_ => null)));
            builder.Register(_ => Generator.CreateInterfaceProxyWithoutTarget<ISecurityProvider>(new Answers(_ => true)));
            builder.Register(_ => Generator.CreateInterfaceProxyWithoutTarget<IProductEditionProvider>(new Answers(_ => Editions.PLATINUM)));
            builder.Register(_ => Generator.CreateInterfaceProxyWithoutTarget<ICurrentProjectInformationProvider>(new Answers(_ => null)));
            using var container = builder.Build();
            // The real shell type is loaded only by name. If it cannot be found, Type.GetType
            // returns null and the attribute read below throws.
            var shellType = Type.GetType("Calretec.ExpertEstimation.Client.ViewModels.Shell.ShellViewModel, Calretec.ExpertEstimation.Client");

            var ribbon = container.Resolve<IRibbonBuilderService>().BuildRibbon(new ShellOwner(), new RibbonActionStateContext());

            // This confirms that ShellOwner carries the same view id as the real shell, so the
            // ribbon built for it is the shell's.
            Assert.Equal(new Guid(ViewIdReference.ShellViewModelViewId), shellType.GetCustomAttribute<ViewIdAttribute>().ViewId);
            // A fixed count: adding or removing a shell-owned report action changes it.
            Assert.Equal(48, owned);
            // Each owned action must yield exactly one ribbon item.
            Assert.Equal(owned, ribbon.RibbonItems.Count);
        }

        [Fact]
        public void A_project_that_was_never_calculated_is_calculated_when_it_opens()
        {
            var projectId = Guid.NewGuid();
            var calls = new List<string>();
            var requests = new List<CalculateProjectRequest>();
            // The calculation status is left at its defaults, so ResourcesCalculated is false and
            // the strategy must request a calculation.
            var query = Service<IProjectQueryService>(calls, new HaveProjectResourcesBeenCalculatedResponse { Result = new ProjectCalculationStatusesDto() });
            // The command proxy records every request it receives and answers with an empty
            // response. The cast assumes each call's first argument is a CalculateProjectRequest.
            var command = Generator.CreateInterfaceProxyWithoutTarget<IProjectCommandService>(new Answers(invocation =>
            {
                requests.Add((CalculateProjectRequest)invocation.Arguments[0]);
                return new CalculateProjectResponse();
            }));
            var strategy = new LoadCalculationStatusStrategy(query, command, new CurrentProject { Id = projectId });

            var result = Run(strategy.Execute(new Context()));

            Assert.Null(result.Error);
            // Single also fails if the project was calculated more than once.
            Assert.Equal(projectId, Assert.Single(requests).ProjectId);
        }

        [Fact]
        public void A_calculated_project_is_not_calculated_again()
        {
            var calls = new List<string>();
            // With ResourcesCalculated true, only the query may be called. The command proxy
            // writes into the same calls list, so any command call would appear in the comparison.
            var query = Service<IProjectQueryService>(calls, new HaveProjectResourcesBeenCalculatedResponse { Result = new ProjectCalculationStatusesDto { ResourcesCalculated = true } });
            var command = Service<IProjectCommandService>(calls);
            var strategy = new LoadCalculationStatusStrategy(query, command, new CurrentProject { Id = Guid.NewGuid() });

            Run(strategy.Execute(new Context()));

            Assert.Equal(new[] { nameof(IProjectQueryService.HaveProjectResourcesBeenCalculated) }, calls);
        }

        [Fact]
        public void Without_a_current_project_the_opening_stops_at_its_first_step()
        {
            var context = new Context();

            // A CurrentProject whose Id is never set counts as no current project.
            var result = Run(new HasCurrentProjectStrategy(new CurrentProject()).Execute(context));

            Assert.True(result.WasCancelled);
            // The strategy must cancel both ways: the coroutine ends as cancelled and the
            // context's token is cancelled.
            Assert.True(context.CancellationTokenSource.IsCancellationRequested);
        }

        [Fact]
        public void Closing_a_tab_runs_its_screens_close_routine_while_the_screen_is_closing()
        {
            // A real broker and workspace, with the workspace's other dependencies passed as null.
            // The workspace is activated first because a Caliburn conductor activates an item only
            // while it is itself active.
            var broker = new ClientEventBroker(new IMessageInterceptor[] { new ScopedMessageInterceptor() });
            var workspace = new WorkspaceViewModel(null, broker, null, null, null);
            ((IActivate)workspace).Activate();
            // Each tab's ribbon manager is a proxy that answers null. RibbonContainerViewModel
            // wraps the screen as a workspace tab.
            RibbonActionManager.Factory ribbon = _ => Generator.CreateInterfaceProxyWithoutTarget<IRibbonActionManager>(new Answers(_ => null));
            var screen = new ClosingScreen(broker, false);
            var tab = new RibbonContainerViewModel(screen, ribbon);
            workspace.ActivateItem(tab);

            // Closing the tab runs the screen's close routine. ClosingWhenRoutineRan being true
            // shows that IsClosing was set before the routine ran.
            workspace.DeactivateItem(tab, true);

            Assert.True(screen.ClosingWhenRoutineRan);
            Assert.DoesNotContain(tab, workspace.Items);
        }

        [Fact]
        public void A_cancelled_close_routine_keeps_the_tab_open()
        {
            var broker = new ClientEventBroker(new IMessageInterceptor[] { new ScopedMessageInterceptor() });
            var workspace = new WorkspaceViewModel(null, broker, null, null, null);
            ((IActivate)workspace).Activate();
            RibbonActionManager.Factory ribbon = _ => Generator.CreateInterfaceProxyWithoutTarget<IRibbonActionManager>(new Answers(_ => null));
            var screen = new ClosingScreen(broker, true);
            var tab = new RibbonContainerViewModel(screen, ribbon);
            workspace.ActivateItem(tab);

            workspace.DeactivateItem(tab, true);

            // Stop.Now cancels the close: the tab stays in the workspace and the screen's closing
            // flag is reset.
            Assert.Contains(tab, workspace.Items);
            Assert.False(screen.IsClosing);
        }

        [Fact]
        public void Closing_the_client_runs_each_tabs_close_routine_and_a_cancelled_one_keeps_the_client_and_its_tab_open()
        {
            var broker = new ClientEventBroker(new IMessageInterceptor[] { new ScopedMessageInterceptor() });
            var workspace = new WorkspaceViewModel(null, broker, null, null, null);
            ((IActivate)workspace).Activate();
            RibbonActionManager.Factory ribbon = _ => Generator.CreateInterfaceProxyWithoutTarget<IRibbonActionManager>(new Answers(_ => null));
            var closing = new ClosingScreen(broker, false);
            var cancelling = new ClosingScreen(broker, true);
            var kept = new RibbonContainerViewModel(cancelling, ribbon);
            workspace.ActivateItem(new RibbonContainerViewModel(closing, ribbon));
            workspace.ActivateItem(kept);
            bool? answer = null;

            // The callback runs before CanClose returns, since answer is checked at once. If it
            // were never called, answer would stay null and Assert.False would fail on it.
            workspace.CanClose(canClose => answer = canClose);

            Assert.False(answer);
            // Both close routines run even though one cancels.
            Assert.True(closing.ClosingWhenRoutineRan && cancelling.ClosingWhenRoutineRan);
            // The tab whose routine finished is removed and is no longer active. The cancelling
            // tab is kept.
            Assert.Equal(new[] { kept }, workspace.Items);
            Assert.False(closing.IsActive);
        }

        [Fact]
        public void A_screens_view_takes_the_screens_lock_scope()
        {
            // A broker with no interceptors is enough, because this test sends no messages.
            var screen = new ClosingScreen(new ClientEventBroker(new IMessageInterceptor[0]), false);
            var view = new View();
            // The view is attached before the lock scope is set, so it is present when the scope
            // is pushed to it.
            screen.AttachView(view);
            var lockScope = Guid.NewGuid();

            screen.SetLockScope(lockScope);

            Assert.Equal(lockScope, view.LockScope);
        }

        [Fact]
        public void Registering_with_the_server_asks_for_the_users_privileges_to_be_loaded()
        {
            // The server's output is used as the failure message so that a startup failure can be
            // diagnosed.
            Assert.True(_fixture.Started, _fixture.Server.Output);
            var channels = new List<IClientChannel>();
            // Build adds the channels it opens to channels, which the finally block aborts.
            var container = ClientContainer.Build(_fixture.Server.BaseAddress, channels);
            var handler = new ProvidersTests.Handler<CurrentUserChangedClientMessage>();
            // The handler subscribes before Connect so that the message sent on registration is
            // not missed.
            container.Resolve<IClientEventBroker>().Subscribe(handler);
            var subscription = container.Resolve<IClientMessageSubscriptionManager>();
            try
            {
                subscription.Connect();

                Assert.True(handler.Received.Wait(TimeSpan.FromSeconds(10)));
                Assert.True(handler.Message.ReloadPrivileges);
            }
            finally
            {
                // The channels are aborted first, then the manager's private subscription service
                // field is set to null by name before Dispose. If the field is renamed, GetField
                // returns null and SetValue throws.
                channels.ForEach(channel => channel.Abort());
                typeof(ClientMessageSubscriptionManager).GetField("_messageSubscriptionService", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(subscription, null);
                container.Dispose();
            }
        }

        /// <summary>
        /// The user's id on a server is kept per server token, which the client learns from its
        /// registration: the registration that stands carries the user's id (the server lists the
        /// client among that user's sessions).
        /// </summary>
        [Fact]
        public void The_clients_registration_carries_its_users_id_on_that_server()
        {
            Assert.True(_fixture.Started, _fixture.Server.Output);
            var channels = new List<IClientChannel>();
            // A first client registers only to learn the server token and to request a user token
            // id.
            var other = ClientContainer.Build(_fixture.Server.BaseAddress, channels);
            IContainer container = null;
            try
            {
                other.Resolve<IClientMessageSubscriptionManager>().Connect();
                var serverTokenId = other.Resolve<IConnectedServerDetails>().ServerTokenId;
                // The SDDL carries a new Guid, so each run asks for the token of a distinct
                // Windows user.
                var userId = other.Resolve<IConnectedUsersCommandService>().RequestUserTokenId(new RequestUserTokenIdRequest
                {
                    ServerTokenId = serverTokenId, Username = "estimator", WindowsUserSddl = "S-1-5-21-" + Guid.NewGuid()
                }).TokenId;
                // The second client's settings hold the user token for this server token.
                var tokens = new List<UserTokensModel> { new UserTokensModel { ServerTokenId = serverTokenId, UserTokenId = userId } };
                // Every GetSetting call answers with the same tokens list, whatever the key. All
                // other calls answer null.
                var settings = Generator.CreateInterfaceProxyWithoutTarget<IUserSettingsProvider>(new Answers(i => i.Method.Name == nameof(IUserSettingsProvider.GetSetting) ? tokens : null));
                container = ClientContainer.Build(_fixture.Server.BaseAddress, channels, builder =>
                {
                    builder.RegisterInstance(settings);
                    builder.RegisterType<CurrentUser>().As<ICurrentUser>().SingleInstance();
                });

                // The second client registers using the stored user token.
                container.Resolve<IClientMessageSubscriptionManager>().Connect();

                var user = other.Resolve<IConnectedUsersQueryService>().GetConnectedUser(new GetConnectedUserRequest { ConnectedUserId = userId }).ConenctedUsers;
                // The user's sessions must be exactly the second client, by its client id. The
                // first client registered without this user's token, so it must not appear.
                Assert.Equal(new[] { container.Resolve<ICurrentProject>().ClientId.Value }, user.UserInstances.Select(i => i.ClientId));
            }
            finally
            {
                channels.ForEach(channel => channel.Abort());
                // Both containers are cleaned up. Container is skipped when it is still null
                // because its Build threw.
                foreach (var client in new[] { other, container }.Where(c => c != null))
                {
                    typeof(ClientMessageSubscriptionManager).GetField("_messageSubscriptionService", BindingFlags.NonPublic | BindingFlags.Instance)
                        .SetValue(client.Resolve<IClientMessageSubscriptionManager>(), null);
                    client.Dispose();
                }
            }
        }

        /// <summary>
        /// The client's window manager (ThemedWindowManager) shows a view that is a ThemedWindow as
        /// the window and wraps any other view in one, which WPF refuses for a Window.
        /// </summary>
        [Fact]
        public void The_shells_view_is_a_themed_window()
        {
            // Mono.Cecil reads the assembly file's metadata without loading its types, so
            // ShellView's WPF base type never has to load.
            using var module = ModuleDefinition.ReadModule(typeof(SessionModule).Assembly.Location);

            // GetType returns null if the view is moved or renamed, and the base type read below
            // then throws.
            var view = module.GetType("Calretec.ExpertEstimation.Client.Views.Shell.ShellView");

            Assert.Equal("DevExpress.Xpf.Core.ThemedWindow", view.BaseType.FullName);
        }

        /// <summary>
        /// Collects one launch's outcome: the project asked for, the routine's completion, the
        /// current project afterwards and each text shown in a modal dialog.
        /// </summary>
        private sealed class Launch
        {
            public Guid ProjectId { get; set; }

            public ResultCompletionEventArgs Result { get; set; }

            public Guid? CurrentProjectId { get; set; }

            public List<string> Messages { get; } = new List<string>();
        }

        /// <summary>
        /// As the client's start (AppBootstrapper.OnStartup) does once it has registered with the
        /// server: the project the shell launched it with (the one projectId gives) opens as the Open
        /// page opens one, each step built up from the container as the bootstrapper's BuildUp does.
        /// </summary>
        private Launch StartWith(Func<IContainer, Guid> projectId)
        {
            // Stands up a client container on the test server and opens the project that projectId
            // gives through OpenExistingProjectWorkspace, then returns the result.
            // ProjectsProvider gets null as its last dependency. The dialog proxy records its
            // first argument as a string, and the cast throws if that argument is not a string.
            // The security proxy answers true to bool-returning calls and null otherwise. Every
            // loadable start routine strategy is registered as IStartRoutineStrategy.
            Assert.True(_fixture.Started, _fixture.Server.Output);
            var launch = new Launch();
            var channels = new List<IClientChannel>();
            var container = ClientContainer.Build(_fixture.Server.BaseAddress, channels, builder =>
            {
                builder.Register(c => new ProjectsProvider(c.Resolve<IClientEventBroker>(), c.Resolve<IProjectManagementQueryService>(),
                    c.Resolve<IProjectDetectiveQueryService>(), null)).As<IProjectsProvider>();
                builder.RegisterType<ProjectAccessCheck>().As<IProjectAccessCheck>();
                builder.Register(_ => Generator.CreateInterfaceProxyWithoutTarget<IModalDialogProvider>(new Answers(i =>
                {
                    launch.Messages.Add((string)i.Arguments[0]);
                    return null;
                })));
                builder.Register(_ => Generator.CreateInterfaceProxyWithoutTarget<ISecurityProvider>(new Answers(i => i.Method.ReturnType == typeof(bool) ? true : null)));
                builder.RegisterType<OpeningNotePopupViewModel>();
                builder.Register(_ => Generator.CreateInterfaceProxyWithoutTarget<ICurrentProjectInformationProvider>(new Answers(_ => null)));
                foreach (var step in LoadableTypes(typeof(SessionModule).Assembly, typeof(IStartRoutineStrategy).Namespace)
                             .Where(t => !t.IsAbstract && typeof(IStartRoutineStrategy).IsAssignableFrom(t)))
                {
                    builder.RegisterType(step).As<IStartRoutineStrategy>();
                }
            });
            var subscription = container.Resolve<IClientMessageSubscriptionManager>();
            try
            {
                // projectId runs against this container before Connect, for example to create the
                // project through the command service.
                launch.ProjectId = projectId(container);
                subscription.Connect();

                // Select is lazy, so each step has its properties filled by the container only
                // when the coroutine reaches it. Opening may take up to 120 seconds.
                launch.Result = Run(Workspace.OpenExistingProjectWorkspace(launch.ProjectId, container.Resolve<IProjectsProvider>(),
                        container.Resolve<IModalDialogProvider>(), container.Resolve<IConnectedServerDetails>(), container.Resolve<IProjectAccessCheck>())
                    .Select(step => container.InjectProperties(step)), TimeSpan.FromSeconds(120));
                // The current project is read before the finally block disposes the container.
                launch.CurrentProjectId = container.Resolve<ICurrentProject>().Id;
                return launch;
            }
            finally
            {
                channels.ForEach(channel => channel.Abort());
                typeof(ClientMessageSubscriptionManager).GetField("_messageSubscriptionService", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(subscription, null);
                container.Dispose();
            }
        }

        [Fact]
        public void The_project_the_shell_launched_the_client_with_is_current_after_its_start_routine()
        {
            // The name carries a new Guid, so projects created by earlier runs never clash with
            // it.
            var launch = StartWith(container => container.Resolve<IProjectManagementCommandService>().CreateNewProject(new CreateNewProjectRequest
            {
                ProjectDto = new CreateProjectDto { ProjectName = "Launched " + Guid.NewGuid().ToString("N") }
            }).ProjectId);

            // The failure message joins the routine's error with the server's output.
            Assert.True(launch.Result.Error == null && !launch.Result.WasCancelled, launch.Result.Error + _fixture.Server.Output);
            Assert.Equal(launch.ProjectId, launch.CurrentProjectId);
            Assert.Empty(launch.Messages);
        }

        [Fact]
        public void A_launched_project_that_no_longer_exists_is_refused_and_the_client_stays_up()
        {
            // A random Guid names no project, so the open is refused.
            var launch = StartWith(_ => Guid.NewGuid());

            Assert.True(launch.Result.WasCancelled);
            Assert.Null(launch.Result.Error);
            Assert.Null(launch.CurrentProjectId);
            // Exactly one dialog is shown, with this text.
            Assert.Equal(new[] { "The selected project no longer exists." }, launch.Messages);
        }
    }
}
