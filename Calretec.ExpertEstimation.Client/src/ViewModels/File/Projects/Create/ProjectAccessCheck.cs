using System;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.Security;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Requests;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create
{
    /// <summary>
    /// Decides whether the user may open a project: an unprotected project opens; a protected one
    /// asks for its password (the project passwords dialog) until the server accepts it, and the
    /// accepted password is the access payload later calls send. When the project allows
    /// read-only access, the caller may skip the password (skipOnAllowReadOnly) and cancelling the
    /// dialog opens it read-only.
    /// </summary>
    public class ProjectAccessCheck : IProjectAccessCheck
    {
        private const string DefaultTitle = "Open Project";

        private readonly IProjectManagementQueryService _projectManagementQueryService;
        private readonly IProjectsProvider _projectsProvider;
        private readonly IModalDialogProvider _modalDialogProvider;
        private readonly IClientEventBroker _clientEventBroker;
        private readonly ISecurityProvider _securityProvider;
        private readonly ICurrentProject _currentProject;
        private readonly string _title;
        private readonly string _description;

        public ProjectAccessCheck(IProjectManagementQueryService projectManagementQueryService, IProjectsProvider projectsProvider,
            IModalDialogProvider modalDialogProvider, IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ICurrentProject currentProject)
            : this(projectManagementQueryService, projectsProvider, modalDialogProvider, clientEventBroker, securityProvider, currentProject, DefaultTitle, null)
        {
        }

        private ProjectAccessCheck(IProjectManagementQueryService projectManagementQueryService, IProjectsProvider projectsProvider,
            IModalDialogProvider modalDialogProvider, IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ICurrentProject currentProject, string title, string description)
        {
            _projectManagementQueryService = projectManagementQueryService;
            _projectsProvider = projectsProvider;
            _modalDialogProvider = modalDialogProvider;
            _clientEventBroker = clientEventBroker;
            _securityProvider = securityProvider;
            _currentProject = currentProject;
            _title = title;
            _description = description;
        }

        public AccessCheckResponseModel CanAccess(Guid projectId, bool showAlert, bool skipOnAllowReadOnly)
        {
            var protection = _projectManagementQueryService.IsProtected(new IsProtectedRequest { ProjectId = projectId });
            if (!protection.IsProtected)
            {
                return new AccessCheckResponseModel(true, false, null);
            }

            if (skipOnAllowReadOnly && protection.AllowReadOnlyAccess)
            {
                return new AccessCheckResponseModel(true, true, null);
            }

            return AskForPassword(projectId, showAlert, protection.AllowReadOnlyAccess);
        }

        public bool TryAccessCheck(Guid projectId, bool showAlert, out AccessCheckResponseModel response, bool skipOnAllowReadOnly)
        {
            response = CanAccess(projectId, showAlert, skipOnAllowReadOnly);
            return response.CanAccess;
        }

        /// <summary>
        /// A project linked to the open project: the link's stored access token lets it open
        /// without a password; otherwise its password is asked for.
        /// </summary>
        public bool TryAccessCheckExternal(Guid projectId, bool showAlert, out AccessCheckResponseModel response)
        {
            if (_currentProject.Id.HasValue)
            {
                var linkAccess = _projectManagementQueryService.HasAccess(new HasAccessRequest { ProjectId = _currentProject.Id.Value, ExternalProjectId = projectId });
                if (linkAccess.HasAccess)
                {
                    response = new AccessCheckResponseModel(true, false, null);
                    return true;
                }
            }

            response = CanAccess(projectId, showAlert, false);
            return response.CanAccess;
        }

        public IProjectAccessCheck WithDetails(string title, string description)
        {
            return new ProjectAccessCheck(_projectManagementQueryService, _projectsProvider, _modalDialogProvider, _clientEventBroker,
                _securityProvider, _currentProject, title ?? DefaultTitle, description);
        }

        private AccessCheckResponseModel AskForPassword(Guid projectId, bool showAlert, bool allowReadOnlyAccess)
        {
            var project = _projectsProvider.GetProjectForId(projectId);
            if (project == null)
            {
                if (showAlert)
                {
                    Alert.OfError(_title, "The selected project no longer exists.");
                }

                return new AccessCheckResponseModel(false, false, null);
            }

            var message = _description;
            while (true)
            {
                var accessModel = new ProjectAccessModel(project);
                bool? entered = null;
                Caliburn.Micro.Execute.OnUIThread(() =>
                    entered = _modalDialogProvider.ShowModal(new ValidateAccessViewModel(_clientEventBroker, message, new[] { accessModel }, _securityProvider)));

                if (entered != true)
                {
                    if (allowReadOnlyAccess)
                    {
                        return new AccessCheckResponseModel(true, true, null);
                    }

                    if (showAlert)
                    {
                        Alert.OfWarning(_title, $"'{project.Name}' is protected by a password and was not opened.");
                    }

                    return new AccessCheckResponseModel(false, false, null);
                }

                var payload = (accessModel.Password ?? string.Empty).ToTransportPayload();
                if (_projectManagementQueryService.CanAccessWith(new CanAccessWithRequest { ProjectId = projectId, AccessPayload = payload }).CanAccess)
                {
                    return new AccessCheckResponseModel(true, false, payload);
                }

                message = "The password is incorrect. Please try again.";
            }
        }
    }
}
