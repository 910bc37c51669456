using System;
using System.Collections.Generic;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.Client.Infrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.BusyNotifications;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Helpers;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.RibbonModels;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using BackstageItem = DevExpress.Xpf.Ribbon.BackstageItem;
using RibbonPage = DevExpress.Xpf.Ribbon.RibbonPage;

namespace Calretec.ExpertEstimation.Client.ViewModels.Shell
{
    /// <summary>
    /// The client's main window: it conducts the workspace whose tabs show the open screens, and
    /// shows the File menu's entries (Open, New, Close Project, Exit ...) and the project ribbon: the
    /// pages of the ribbon item generation strategies (the Home tab's screens, the reports) and the
    /// ribbon actions owned by the shell's view id. It shows the client's alerts and its busy
    /// message.
    /// </summary>
    [ViewId(ViewIdReference.ShellViewModelViewId)]
    public class ShellViewModel : Conductor<WorkspaceViewModel>, IAmAViewModel, IHandle<CloseApplicationForServerChangeClientRequest>,
        ICanHaveABusyContainer, IHandle<ApplicationDisplayTextVariablesLoadedClientMessage>, IHandle<OptionsUpdatedClientMessage>
    {
        private readonly IRibbonActionManager _ribbonActionManager;
        private readonly IApplicationDisplayTextResolver _displayTextResolver;

        public ShellViewModel(WorkspaceViewModel workspace, IGlobalRibbonBuilder globalRibbonBuilder,
            RibbonActionManager.Factory ribbonActionManagerFactory,
            AlertsViewModel alerts, IApplicationDisplayTextResolver displayTextResolver)
        {
            Alerts = alerts;
            Busy.Changed += OnBusyChanged;
            _displayTextResolver = displayTextResolver;
            DisplayName = displayTextResolver.ResolveKnownApplicationDisplayText();
            FileMenuItems = globalRibbonBuilder.BuildGlobalMenuItems();
            RibbonPages = globalRibbonBuilder.BuildGlobalRibbonPages();
            _ribbonActionManager = ribbonActionManagerFactory(this);
            _ribbonActionManager.ConstructCategories();
            ActivateItem(workspace);
        }

        /// <summary>
        /// The pages of the project ribbon (Home, Reports ...) in their sort order.
        /// </summary>
        public IEnumerable<RibbonPage> RibbonPages { get; }

        /// <summary>
        /// The categories of the ribbon actions owned by the shell.
        /// </summary>
        public BindableCollectionEx<Category> Categories => _ribbonActionManager.Categories;

        public bool IsReadOnly => false;

        public Guid? GetViewId() => new Guid(ViewIdReference.ShellViewModelViewId);

        /// <summary>
        /// The File menu's entries in their sort order.
        /// </summary>
        public IEnumerable<BackstageItem> FileMenuItems { get; }

        /// <summary>
        /// Set while the client closes to open a project on another server; closing then asks no
        /// confirmation.
        /// </summary>
        public bool OpeningProjectOnAlternativeServer { get; set; }

        /// <summary>
        /// Set when the client closes because a security check failed; closing then asks no
        /// confirmation.
        /// </summary>
        public bool ClosingDueToFailedSecurity { get; set; }

        /// <summary>
        /// The client's alerts, listed from its start.
        /// </summary>
        public AlertsViewModel Alerts { get; }

        /// <summary>
        /// Set while a busy period runs (Busy.IsBusy): the window shows BusyMessage, the current
        /// period's message, and takes no input unless the period allows interaction.
        /// </summary>
        public bool IsBusy { get; set; }

        public string BusyMessage { get; set; }

        /// <summary>
        /// The current busy period allows interaction: its message is shown without blocking the
        /// window.
        /// </summary>
        public bool UseReducedVisuals { get; private set; }

        private void OnBusyChanged(object sender, EventArgs e)
        {
            var current = Busy.Current;
            BusyMessage = current?.Message;
            UseReducedVisuals = current?.AllowInteraction == true;
            IsBusy = current != null;
        }

        /// <summary>
        /// A project on another server is opened by the shell, which launches the client for that
        /// server once this one has closed; when the shell can't select it (project or server
        /// unknown, server offline) the client stays open.
        /// </summary>
        public void Handle(CloseApplicationForServerChangeClientRequest message)
        {
            message.IsHandled = true;
            if (App.CurrentShell?.SelectProject(message.ServerUri, message.ProjectId)?.IsSelected == true)
            {
                OpeningProjectOnAlternativeServer = true;
                Execute.OnUIThread(() => TryClose());
                return;
            }

            OpeningProjectOnAlternativeServer = false;
        }

        /// <summary>
        /// The window's title is the title format of File › Options › Display filled in with the
        /// application's and the open project's names, made again when they change.
        /// </summary>
        public void Handle(ApplicationDisplayTextVariablesLoadedClientMessage message)
        {
            DisplayName = _displayTextResolver.ResolveKnownApplicationDisplayText();
        }

        /// <summary>
        /// The same when the user saves a new title format.
        /// </summary>
        public void Handle(OptionsUpdatedClientMessage message)
        {
            DisplayName = _displayTextResolver.ResolveKnownApplicationDisplayText();
        }
    }
}
