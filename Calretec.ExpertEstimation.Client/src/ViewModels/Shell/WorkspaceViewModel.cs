using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Autofac.Core;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Infrastructure.Results;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Docking;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture.Shell;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.ProjectSavePoints;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using IoC = Calretec.ExpertEstimation.ClientInfrastructure.IoC;

namespace Calretec.ExpertEstimation.Client.ViewModels.Shell
{
    /// <summary>
    /// The tabs of the shell, one active at a time: each is a screen in its ribbon container,
    /// resolved in its own tracked lifetime scope under the workspace's scope; a tool window (the
    /// properties pane) is docked beside the tabs instead. It opens the screens
    /// that actions and activators ask for (ViewClientRequest), the File menu's projects page,
    /// and opens the new projects it is asked to (OpenNewProjectRequest). It tells the open screens
    /// when the server goes away and comes back.
    /// </summary>
    public class WorkspaceViewModel : Conductor<RibbonContainerViewModel>.Collection.OneActive, IHandle<ViewClientRequest>,
        IHandle<ShowProjectsBackstagePageClientMessage>, IHandle<OpenNewProjectRequest>, IHandle<CloseViewClientRequest>,
        IHandle<OfflineClientMessage>, IHandle<OnlineClientMessage>
    {
        private readonly ILifetimeScope _lifetimeScope;
        private readonly IClientEventBroker _clientEventBroker;
        private readonly IClientEventBrokerSubscriptionTracker _subscriptionTracker;
        private readonly IModalDialogProvider _modalDialogProvider;
        private readonly IProjectAccessCheck _accessCheck;

        public WorkspaceViewModel(ILifetimeScope lifetimeScope, IClientEventBroker clientEventBroker,
            IClientEventBrokerSubscriptionTracker subscriptionTracker, IModalDialogProvider modalDialogProvider,
            IProjectAccessCheck accessCheck)
        {
            _lifetimeScope = lifetimeScope;
            _clientEventBroker = clientEventBroker;
            _subscriptionTracker = subscriptionTracker;
            _modalDialogProvider = modalDialogProvider;
            _accessCheck = accessCheck;
        }

        /// <summary>
        /// Resolves the screen in a new scope (returned, so its owner can end it when the screen
        /// closes); the screen's view is resolved in the same scope.
        /// </summary>
        public T ResolveViewModel<T>(IEnumerable<Parameter> parameters, out ILifetimeScope viewModelScope) where T : ViewModel
        {
            viewModelScope = IoC.BeginNewTrackedLifetimeScope(_lifetimeScope);
            AppBootstrapper.SetLifetimeScopeForViewModel(typeof(T), viewModelScope);
            return viewModelScope.Resolve<T>(parameters);
        }

        /// <summary>
        /// An open screen that matches the request's activation context is brought forward; so is
        /// any open screen of the type when the request asks to utilise an existing view (or the
        /// screen is single-instance), and that screen is handed the context. Otherwise the screen
        /// is created in its own scope with the named parameters and the activation context, and
        /// the scope ends when the screen closes; a popup is shown as a modal dialog, not as a tab.
        /// It runs on the UI thread, which adds and removes the tabs, whichever thread asks.
        /// </summary>
        [HandleOnMainThread]
        public void Handle(ViewClientRequest message)
        {
            message.IsHandled = true;
            var context = message.ActivationContext;
            var open = Items.Concat(ToolWindows).Where(t => message.ViewModelType.IsInstanceOfType(t.ChildViewModel)).ToArray();
            var existing = context == null ? null : open.FirstOrDefault(t => (t.ChildViewModel as IMatchActivationContext)?.MatchesActivationContext(context) == true);
            if (existing == null && (message.UtiliseExistingView || typeof(IAmASingleInstance).IsAssignableFrom(message.ViewModelType)))
            {
                existing = open.FirstOrDefault();
                if (existing != null && context != null)
                {
                    _clientEventBroker.PublishClientMessage(new InitializeWithClientMessage(existing.LockScope, context));
                }
            }

            var tab = existing ?? CreateTab(message);
            if (tab.ChildViewModel is PopupViewModel popup)
            {
                _modalDialogProvider.ShowModal(popup);
                return;
            }

            Execute.OnUIThread(() => ActivateItem(tab));
        }

        /// <summary>
        /// The File menu's projects page (e.g. after the project is closed): the projects screen,
        /// brought forward when it is open.
        /// </summary>
        [HandleOnMainThread]
        public void Handle(ShowProjectsBackstagePageClientMessage message)
        {
            Handle(new ViewClientRequest(typeof(ProjectsViewModel)) { UtiliseExistingView = true });
        }

        /// <summary>
        /// A project just created (e.g. from a save point) is opened on the given server after the
        /// access check, as the projects screen opens one.
        /// </summary>
        public void Handle(OpenNewProjectRequest message)
        {
            message.IsHandled = true;
            var open = Workspace.OpenProjectWorkspace(message.ServerUri, message.ProjectId, true, _accessCheck);
            Execute.OnUIThread(() => Coroutine.BeginExecute(new IResult[] { open }.AsEnumerable().GetEnumerator()));
        }

        /// <summary>
        /// Closes the given screen (e.g. the loading screen once the project is ready): its tab when
        /// it is shown in one, else the screen itself (a dialog).
        /// </summary>
        public void Handle(CloseViewClientRequest message)
        {
            message.IsHandled = true;
            Execute.OnUIThread(() =>
            {
                var tab = Items.Concat(ToolWindows).FirstOrDefault(t => t.ChildViewModel == message.ViewModel);
                if (tab != null)
                {
                    DeactivateItem(tab, true);
                }
                else
                {
                    message.ViewModel?.TryClose();
                }
            });
        }

        /// <summary>
        /// The server connection dropped: each open screen is offline.
        /// </summary>
        public void Handle(OfflineClientMessage message)
        {
            OpenScreens().ForEach(screen => screen.IsOffline = true);
        }

        /// <summary>
        /// The server connection is back: each open screen goes online again (re-locking and
        /// reloading what it needs); what a screen reports other than success is shown as an alert.
        /// </summary>
        public void Handle(OnlineClientMessage message)
        {
            foreach (var screen in OpenScreens())
            {
                var result = screen.GoOnline();
                if (result.Status != OnlineResultStatus.Success)
                {
                    var severity = result.Status == OnlineResultStatus.Warning ? AlertSeverity.Warning : AlertSeverity.Error;
                    _clientEventBroker.PublishClientMessage(new DisplayAlertClientMessage(screen.DisplayName, result.Result, severity));
                }
            }
        }

        private List<ViewModel> OpenScreens() => Items.Concat(ToolWindows).Select(t => t.ChildViewModel).ToList();

        /// <summary>
        /// The close on a tab's header or on a tool window.
        /// </summary>
        public void CloseTab(RibbonContainerViewModel tab) => DeactivateItem(tab, true);

        /// <summary>
        /// The tool windows (the properties pane): each is docked beside the tabs, not shown as one.
        /// </summary>
        public IObservableCollection<RibbonContainerViewModel> ToolWindows { get; } = new BindableCollection<RibbonContainerViewModel>();

        /// <summary>
        /// A tool window joins the tool windows and is active while the workspace is, leaving the
        /// active tab as it is; any other screen becomes the active tab.
        /// </summary>
        public override void ActivateItem(RibbonContainerViewModel item)
        {
            if (!(item?.ChildViewModel is IAmAToolWindow))
            {
                base.ActivateItem(item);
                return;
            }

            if (!ToolWindows.Contains(item))
            {
                item.Parent = this;
                ToolWindows.Add(item);
            }

            if (IsActive)
            {
                ((IActivate)item).Activate();
            }
        }

        /// <summary>
        /// Closing a tab or tool window runs its screen's close routine first (e.g. saving its
        /// changes), with the screen marked as closing; a routine that is cancelled or fails keeps it
        /// open, and so does a screen that refuses to close.
        /// </summary>
        public override void DeactivateItem(RibbonContainerViewModel item, bool close)
        {
            var screen = item?.ChildViewModel;
            if (!close || screen == null || screen.IsClosing)
            {
                CloseItem(item, close);
                return;
            }

            RunCloseRoutine(screen, closes =>
            {
                if (closes)
                {
                    CloseItem(item, true);
                }

                if (Items.Contains(item) || ToolWindows.Contains(item))
                {
                    screen.IsClosing = false;
                }
            });
        }

        /// <summary>
        /// Runs the screen's close routine with the screen marked as closing; then tells whether the
        /// screen may close (the routine was neither cancelled nor failed).
        /// </summary>
        private static void RunCloseRoutine(ViewModel screen, Action<bool> done)
        {
            screen.IsClosing = true;
            Coroutine.BeginExecute(screen.GetCloseRoutine().GetEnumerator(), null, (_, e) => done(!e.WasCancelled && e.Error == null));
        }

        private void CloseItem(RibbonContainerViewModel item, bool close)
        {
            if (!ToolWindows.Contains(item))
            {
                base.DeactivateItem(item, close);
            }
            else if (!close)
            {
                ((IDeactivate)item).Deactivate(false);
            }
            else
            {
                item.CanClose(canClose =>
                {
                    if (canClose && ToolWindows.Remove(item))
                    {
                        ((IDeactivate)item).Deactivate(true);
                    }
                });
            }
        }

        /// <summary>
        /// Switching tabs tells the client which screen's tab was left (closed or only left) and
        /// which is shown now: the ribbon, the properties pane and the notes panel follow it.
        /// </summary>
        protected override void ChangeActiveItem(RibbonContainerViewModel newItem, bool closePrevious)
        {
            var previous = ActiveItem;
            base.ChangeActiveItem(newItem, closePrevious);
            newItem = ActiveItem;
            if (previous != null && previous != newItem)
            {
                _clientEventBroker.PublishClientMessage(new TabDeactivatedClientMessage(previous.ChildViewModel, closePrevious));
            }

            if (newItem != null && newItem != previous)
            {
                _clientEventBroker.PublishClientMessage(new TabActivatedClientMessage(newItem.ChildViewModel));
            }
        }

        /// <summary>
        /// The client may close once each tab's close routine has run (e.g. saving its changes), each
        /// screen marked as closing; when a routine is cancelled or fails, its tab and the client stay
        /// open, and the other tabs close.
        /// </summary>
        public override void CanClose(Action<bool> callback)
        {
            var tabs = Items.Where(t => !t.ChildViewModel.IsClosing).ToList();
            var kept = new List<RibbonContainerViewModel>();

            void Next(int index)
            {
                if (index < tabs.Count)
                {
                    var screen = tabs[index].ChildViewModel;
                    RunCloseRoutine(screen, closes =>
                    {
                        if (!closes)
                        {
                            kept.Add(tabs[index]);
                            screen.IsClosing = false;
                        }

                        Next(index + 1);
                    });
                }
                else if (kept.Count == 0)
                {
                    base.CanClose(callback);
                }
                else
                {
                    tabs.Except(kept).ToList().ForEach(t => base.DeactivateItem(t, true));
                    callback(false);
                }
            }

            Next(0);
        }

        /// <summary>
        /// The tool windows are active while the workspace is, and close with it.
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();
            ToolWindows.OfType<IActivate>().ToList().ForEach(w => w.Activate());
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
            ToolWindows.OfType<IDeactivate>().ToList().ForEach(w => w.Deactivate(close));
            if (close)
            {
                ToolWindows.Clear();
            }
        }

        private RibbonContainerViewModel CreateTab(ViewClientRequest message)
        {
            var parameters = message.Parameters.Select(p => (Parameter)new NamedParameter(p.Name, p.Value)).ToList();
            var context = message.ActivationContext;
            if (context != null)
            {
                // Given to the constructor parameter that takes the context (IActivationContext or its own context type).
                parameters.Add(new ResolvedParameter((p, _) => p.ParameterType.IsInstanceOfType(context), (_, _) => context));
            }

            var viewModelScope = IoC.BeginNewTrackedLifetimeScope(_lifetimeScope);
            AppBootstrapper.SetLifetimeScopeForViewModel(message.ViewModelType, viewModelScope);
            var viewModel = (ViewModel)viewModelScope.Resolve(message.ViewModelType, parameters);
            viewModel.Deactivated += (sender, e) =>
            {
                if (e.WasClosed)
                {
                    _subscriptionTracker.EndScope(viewModelScope);
                    viewModelScope.Dispose();
                }
            };

            return viewModelScope.Resolve<RibbonContainerViewModel>(new NamedParameter("childViewModel", viewModel));
        }
    }
}
