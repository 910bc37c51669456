/*
 * Each test builds its own ClientEventBroker with a ScopedMessageInterceptor and subscribes a
 * Recorder to it. The test then drives a workspace, a screen, the leave-project result or the
 * projects provider, and compares the texts the recorder noted. Dependencies behind interfaces are
 * Castle proxies without a target, and EmptyAnswers makes each of their calls return an empty
 * object. The recorder's texts are sorted before comparing, so the order in which the broker
 * delivers messages on its threads does not matter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.Client.Infrastructure.Results;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.Shell;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Projects;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// The workspace and project lifecycle tell the client what happened: tab switches, a screen
    /// turning read-only, a project workspace closing, the project list reloaded.
    /// </summary>
    public class WorkspaceMessagesTests
    {
        /// <summary>
        /// One generator is shared by every test, so Castle builds each proxy type only once.
        /// </summary>
        private static readonly ProxyGenerator Generator = new ProxyGenerator();

        /// <summary>
        /// A bare ViewModel on the test's broker. Its DisplayName is what the recorder writes into
        /// tab messages.
        /// </summary>
        private sealed class TestScreen : ViewModel
        {
            public TestScreen(IClientEventBroker broker, string name) : base(broker, null)
            {
                DisplayName = name;
            }
        }

        /// <summary>
        /// Interface members return a new instance of their result (empty arrays in it), or nothing.
        /// </summary>
        private sealed class EmptyAnswers : IInterceptor
        {
            public void Intercept(IInvocation invocation)
            {
                // Void calls need no value. Interfaces and string have no parameterless
                // constructor, so those calls leave ReturnValue unset.
                var type = invocation.Method.ReturnType;
                if (type == typeof(void) || type.IsInterface || type == typeof(string))
                {
                    return;
                }

                // Only writable array properties are filled, with zero-length arrays, so a caller
                // can loop over a result without meeting null.
                var result = Activator.CreateInstance(type);
                foreach (var property in type.GetProperties().Where(p => p.PropertyType.IsArray && p.CanWrite))
                {
                    property.SetValue(result, Array.CreateInstance(property.PropertyType.GetElementType(), 0));
                }

                invocation.ReturnValue = result;
            }
        }

        /// <summary>
        /// Notes each message it receives (the broker hands them over on background threads); scoped
        /// messages reach it only for its lock scope.
        /// </summary>
        private sealed class Recorder : IHaveLockScope, IHandle<TabActivatedClientMessage>, IHandle<TabDeactivatedClientMessage>,
            IHandle<ViewModelReadOnlyChangedClientMessage>, IHandle<ProjectWorkspaceClosingClientMessage>,
            IHandle<AvailableProjectsUpdatedClientMessage>
        {
            private readonly List<string> _seen = new List<string>();

            public Guid LockScope { get; private set; }

            public void SetLockScope(Guid lockScope) => LockScope = lockScope;

            public void Handle(TabActivatedClientMessage message) => Add("activated " + message.ViewModel.DisplayName);

            public void Handle(TabDeactivatedClientMessage message) => Add("deactivated " + message.ViewModel.DisplayName + (message.Close ? " closed" : ""));

            public void Handle(ViewModelReadOnlyChangedClientMessage message) => Add("read-only " + message.IsReadOnly);

            public void Handle(ProjectWorkspaceClosingClientMessage message) => Add("workspace closing");

            public void Handle(AvailableProjectsUpdatedClientMessage message) => Add("available projects");

            private void Add(string text)
            {
                // Handlers run on the broker's background threads, so every read and write of the
                // list takes the same lock.
                lock (_seen) _seen.Add(text);
            }

            public string[] Seen(int count)
            {
                // The wait gives up after ten seconds without failing; the assertion then shows
                // what did arrive. The short sleep afterwards lets a late extra message land, so a
                // test that expects one message also catches a duplicate.
                SpinWait.SpinUntil(() => { lock (_seen) return _seen.Count >= count; }, TimeSpan.FromSeconds(10));
                Thread.Sleep(100);
                lock (_seen) return _seen.OrderBy(s => s).ToArray();
            }
        }

        private static (ClientEventBroker, Recorder) Broker()
        {
            // The interceptor lets a scoped message reach the recorder only when the message's
            // scope matches the recorder's LockScope.
            var broker = new ClientEventBroker(new IMessageInterceptor[] { new ScopedMessageInterceptor() });
            var recorder = new Recorder();
            broker.Subscribe(recorder);
            return (broker, recorder);
        }

        [Fact]
        public void Switching_and_closing_tabs_tells_which_screen_was_left_and_which_is_shown()
        {
            var (broker, recorder) = Broker();
            // The workspace is activated first so that ActivateItem and DeactivateItem pass
            // activation on to its tabs.
            var workspace = new WorkspaceViewModel(null, broker, null, null, null);
            ((IActivate)workspace).Activate();
            // The factory ignores its argument. Each ribbon manager it makes answers every call
            // with an empty result.
            RibbonActionManager.Factory ribbon = _ => Generator.CreateInterfaceProxyWithoutTarget<IRibbonActionManager>(new EmptyAnswers());
            var first = new RibbonContainerViewModel(new TestScreen(broker, "first"), ribbon);
            var second = new RibbonContainerViewModel(new TestScreen(broker, "second"), ribbon);

            workspace.ActivateItem(first);
            workspace.ActivateItem(second);
            workspace.DeactivateItem(second, true);

            // Activating second deactivates first without closing it. DeactivateItem with true
            // then reports second as closed, which gives the " closed" suffix.
            Assert.Equal(new[] { "activated first", "activated first", "activated second", "deactivated first", "deactivated second closed" }, recorder.Seen(5));
        }

        [Fact]
        public void A_tab_is_headed_by_its_screens_name_and_the_close_on_its_header_closes_it()
        {
            var (broker, _) = Broker();
            var workspace = new WorkspaceViewModel(null, broker, null, null, null);
            ((IActivate)workspace).Activate();
            RibbonActionManager.Factory ribbon = _ => Generator.CreateInterfaceProxyWithoutTarget<IRibbonActionManager>(new EmptyAnswers());
            var screen = new TestScreen(broker, "Resources");
            var tab = new RibbonContainerViewModel(screen, ribbon);
            var renamed = false;
            // The |= keeps the flag true once any DisplayName notification has arrived, even if
            // later notifications are for other properties.
            tab.PropertyChanged += (_, e) => renamed |= e.PropertyName == nameof(tab.DisplayName);
            workspace.ActivateItem(tab);

            // Renaming the screen has to reach the tab's header, which the assertions below check.
            screen.DisplayName = "Resources (read-only)";
            workspace.CloseTab(tab);

            Assert.True(renamed);
            Assert.Equal("Resources (read-only)", tab.DisplayName);
            Assert.DoesNotContain(tab, workspace.Items);
            Assert.False(screen.IsActive);
        }

        [Fact]
        public void A_screen_turning_read_only_tells_its_own_lock_scope_once()
        {
            var (broker, recorder) = Broker();
            var screen = new TestScreen(broker, "screen");
            var otherScreen = new TestScreen(broker, "other");
            // The recorder takes the first screen's scope, so the other screen's scoped message
            // must be filtered out.
            recorder.SetLockScope(screen.LockScope);

            screen.IsReadOnly = true;
            // Setting the same value a second time must not announce again, which is why the test
            // expects exactly one message.
            screen.IsReadOnly = true;
            otherScreen.IsReadOnly = true;

            Assert.Equal(new[] { "read-only True" }, recorder.Seen(1));
        }

        [Fact]
        public void Leaving_an_open_project_announces_its_workspace_closing()
        {
            var (broker, recorder) = Broker();
            var currentProject = new CurrentProject { Id = Guid.NewGuid() };
            var leave = new OpenEmptyWorkspace { ClientEventBroker = broker, CurrentProject = currentProject };

            // The first call runs with a project open: it announces the workspace closing and
            // clears the project's Id, as the final assertion checks.
            leave.ExecuteAction(new CoroutineExecutionContext());
            // No project is open any more: nothing is closing.
            leave.ExecuteAction(new CoroutineExecutionContext());

            Assert.Equal(new[] { "workspace closing" }, recorder.Seen(1));
            Assert.Null(currentProject.Id);
        }

        [Fact]
        public void A_refreshed_project_list_tells_the_project_screens_to_rebuild_their_lists()
        {
            var (broker, recorder) = Broker();
            // Every query then returns an empty result, which gives the provider an empty project
            // list to load.
            var queries = Generator.CreateInterfaceProxyWithoutTarget<IProjectManagementQueryService>(new EmptyAnswers());
            var provider = new ProjectsProvider(broker, queries, null, null);

            // Handling the refresh both marks the provider as loaded and publishes the
            // updated-projects message.
            provider.Handle(new RefreshProjectsListClientMessage());

            Assert.Equal(new[] { "available projects" }, recorder.Seen(1));
            Assert.True(provider.IsLoaded);
        }
    }
}
