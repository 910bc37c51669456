/*
 * A check-style ribbon button that locks or unlocks the current project. The checked state is
 * never stored here. IsChecked reads the lock flag from the current-project information provider
 * each time. OnExecute sends the opposite of that flag to the project command service. The
 * displayed check only refreshes when a ProjectLockedChangedClientMessage arrives and Handle
 * raises a property-change notification. Errors of type ExpertEstimationException from the service
 * become an error alert instead of propagating.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Helpers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Projects;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Project;

namespace Calretec.ExpertEstimation.Client.ViewModels.ProjectProperties.Actions
{
    [RibbonGlyph("LockProject")]
    [Shortcut(ModifierKeys.Control, Key.L)]
    [Privilege(typeof(LockProjectPrivilege))]
    [RibbonKeyTip("L")]
    [RibbonOwnerViewId("3BF6A615-B6B4-4381-A73E-3C5865C12D3D")]
    [RibbonGroup(RibbonGroup.ProjectProtection, 0)]
    [RibbonToolTip("Lock or unlock the project.")]
    [RibbonCaption("Lock Project")]
    public class LockProjectAction : DirectActionBase, IHandle<ProjectLockedChangedClientMessage>, ICheckButtonAction
    {
        private readonly IProjectCommandService _projectCommandService;
        /// <summary>
        /// The single source for the lock flag; both IsChecked and OnExecute read it, so they
        /// always agree on the current state.
        /// </summary>
        private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;

        public LockProjectAction(IProjectCommandService projectCommandService, ISecurityProvider securityProvider, ICurrentProjectInformationProvider currentProjectInformationProvider, IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
            _projectCommandService = projectCommandService;
            _currentProjectInformationProvider = currentProjectInformationProvider;
        }

        public bool IsChecked
        {
            get { return _currentProjectInformationProvider.IsProjectLocked; }
            // The setter never stores the value. When the bound control writes a state that
            // differs from the provider's, the notification makes the control re-read the getter
            // and return to the real lock state.
            set
            {
                // Skips the notification when the control writes back the value the provider
                // already reports.
                if (Equals(IsChecked, value)) return;
                NotifyOfPropertyChange(nameof(IsChecked));
            }
        }

        /// <summary>
        /// Yields the base reasons first, then one string for each local block: this scope is being
        /// edited, or the project was opened read-only. An empty sequence means none of these
        /// conditions apply.
        /// </summary>
        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                foreach (var reason in base.CanExecuteFailedReasons)
                {
                    yield return reason;
                }

                if (RibbonActionStateContext.MyScopeIsBeingEdited)
                {
                    yield return Properties.Resources.CantLockProjectWhileEditing;
                }

                if (RibbonActionStateContext.TheProjectWasOpenedReadOnly)
                {
                    yield return ClientInfrastructure.Properties.Resources.ProjectIsReadOnlyAccess;
                }
            }
        }

        public override void OnExecute()
        {
            try
            {
                // Sends the inverse of the current flag: a locked project (true) produces IsLocked
                // = false. IsChecked does not change here; it waits for the lock-changed message.
                _projectCommandService.SetProjectLocked(new SetProjectLockedRequest { IsLocked = !_currentProjectInformationProvider.IsProjectLocked });
            }
            catch (ExpertEstimationException ex)
            {
                // Only ExpertEstimationException is caught, and only its innermost message is
                // shown; other exception types propagate.
                Alert.OfError("Lock Project", ex.InnermostExceptionMessage());
            }
        }

        public void Handle(ProjectLockedChangedClientMessage message)
        {
            // The message's contents are not used. The notification alone makes bindings call the
            // getter, which re-reads the provider's updated lock flag.
            DispatcherHelper.NotifyOfPropertyChange(this, nameof(IsChecked));
        }
    }
}
