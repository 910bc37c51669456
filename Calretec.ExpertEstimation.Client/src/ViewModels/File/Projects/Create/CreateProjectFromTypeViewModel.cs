/*
 * Collects a name, type, description and tender number for a new blank project, creates it on the
 * connected server and opens it. Create is a coroutine of IResult steps. It sets IsCreating,
 * rejects a name the projects provider already knows, and runs the server call as an AsyncTask
 * behind a busy message. On success it clears the inputs and passes on the results of OpenProject.
 * CanCreateProject depends on IsCreating together with validation and the base class's folder
 * check. Each early exit of Create, and its normal end, sets IsCreating back to false on the UI
 * thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.WebServiceClient;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create
{
    /// <summary>
    /// Page that creates a blank Expert Estimation project of a chosen type in the selected folder
    /// on the connected server, then opens it.
    /// </summary>
    [Description("Create Project From Type")]
    public class CreateProjectFromTypeViewModel : CreateProjectViewModel
    {
        private readonly IProjectManagementCommandService _projectManagementCommandService;
        private readonly IProjectsProvider _projectsProvider;
        private readonly IConnectedServerDetails _connectedServerDetails;
        private string _projectName;
        private ProjectType _projectType;
        private string _projectDescription;
        private string _projectTenderNumber;
        /// <summary>
        /// True while Create runs; CanCreateProject refuses to allow creation while it is set.
        /// </summary>
        private bool _isCreating;

        public CreateProjectFromTypeViewModel(IClientEventBroker clientEventBroker,
            IProjectManagementCommandService projectManagementCommandService,
            IProjectAccessCheck accessCheck,
            IProjectsProvider projectsProvider,
            ISecurityProvider securityProvider,
            IConnectedServerDetails connectedServerDetails)
            : base(clientEventBroker, securityProvider, accessCheck)
        {
            _projectManagementCommandService = projectManagementCommandService;
            _projectsProvider = projectsProvider;
            _connectedServerDetails = connectedServerDetails;
            DisplayName = "Blank";
        }

        [StringLength(100, ErrorMessage = "The project name must be less than 100 characters.")]
        [Required(ErrorMessage = "You must enter a name for the project.")]
        public string ProjectName
        {
            get => _projectName;
            set
            {
                // The comparison is ordinal, so a change of case alone counts as a change.
                // CanCreate is notified because the name's validation rules feed CanCreateProject.
                if (string.Equals(_projectName, value, StringComparison.Ordinal)) return;
                _projectName = value;
                NotifyOfPropertyChange(() => CanCreate);
                NotifyOfPropertyChange(() => ProjectName);
            }
        }

        [Required(ErrorMessage = "You must select a project type.")]
        public ProjectType ProjectType
        {
            get => _projectType;
            set
            {
                if (Equals(_projectType, value)) return;
                _projectType = value;
                NotifyOfPropertyChange(() => CanCreate);
                NotifyOfPropertyChange(() => ProjectType);
            }
        }

        public string ProjectDescription
        {
            get => _projectDescription;
            set
            {
                if (string.Equals(_projectDescription, value, StringComparison.Ordinal)) return;
                _projectDescription = value;
                // The description has no validation attributes, so unlike the other inputs it does
                // not re-notify CanCreate.
                NotifyOfPropertyChange(() => ProjectDescription);
            }
        }

        /// <summary>
        /// The tender number is optional, but a value longer than 100 characters fails validation
        /// and so blocks creation.
        /// </summary>
        [StringLength(100, ErrorMessage = "The project tender number must be less than 100 characters.")]
        public string ProjectTenderNumber
        {
            get => _projectTenderNumber;
            set
            {
                if (string.Equals(_projectTenderNumber, value, StringComparison.Ordinal)) return;
                _projectTenderNumber = value;
                NotifyOfPropertyChange(() => CanCreate);
                NotifyOfPropertyChange(() => ProjectTenderNumber);
            }
        }

        /// <summary>
        /// Only Create sets this. Each change re-notifies CanCreate, so the create command follows
        /// the flag.
        /// </summary>
        private bool IsCreating
        {
            get => _isCreating;
            set
            {
                if (Equals(_isCreating, value)) return;
                _isCreating = value;
                NotifyOfPropertyChange(() => CanCreate);
            }
        }

        protected override bool CanCreateProject()
        {
            // All three must hold: no creation in progress, the page's IsValid passing, and the
            // base class allowing creation in the selected folder.
            return !IsCreating && IsValid() && CanCreateProjectInSelectedFolder();
        }

        /// <summary>
        /// Checks locally for a duplicate name, creates the project on the server and opens it;
        /// every exit resets IsCreating on the UI thread.
        /// </summary>
        public override IEnumerable<IResult> Create()
        {
            // The flag is set before the duplicate check, so the command is already disabled
            // during the first step.
            IsCreating = true;
            // The name is checked locally against the projects provider before any call reaches
            // the server.
            if (_projectsProvider.ProjectNameExists(ProjectName))
            {
                Alert.OfError("Create Project", $"There is already a project called '{ProjectName}' on the selected server.");
                // On each failure path, Stop.Now is yielded last, and the IsCreating reset is
                // yielded just before it.
                yield return UIThread.Execute(() => IsCreating = false);
                yield return Stop.Now();
            }

            // The address is read here, before the background task, and the later OpenProject call
            // uses this value.
            var serverUri = _connectedServerDetails.HostWithTransport;
            CreateNewProjectResponse response = null;
            // The closure assigns response, so it stays null unless the service call completes and
            // returns one.
            yield return AsyncTask.For(() =>
            {
                // This is a blank project: BasedOn is null and the reporting name is empty.
                var dto = new CreateProjectDto
                {
                    ProjectName = ProjectName,
                    ProjectDescription = ProjectDescription,
                    ProjectType = ProjectType,
                    ProjectProductType = ProjectProductType.ExpertEstimation,
                    BasedOn = null,
                    FolderId = FolderId,
                    ProjectTenderNumber = ProjectTenderNumber,
                    ProjectNameForReporting = string.Empty
                };
                response = _projectManagementCommandService.CreateNewProject(new CreateNewProjectRequest { ProjectDto = dto });
            }, false).WithBusyMessage("Creating project. Please wait...");

            // A null response is reported as a failure on the server.
            if (response == null)
            {
                Alert.OfError("Create Project", "Failed to create project due to error on the server");
                yield return UIThread.Execute(() => IsCreating = false);
                yield return Stop.Now();
            }

            if (!response.Success)
            {
                // Each of the server's error messages goes on its own line of a single alert.
                Alert.OfError("Create Project", string.Join("\r\n", response.ErrorMessages.Select(m => m.ErrorMessage)));
                yield return UIThread.Execute(() => IsCreating = false);
                yield return Stop.Now();
            }

            // The inputs are cleared before the new project opens.
            ProjectName = string.Empty;
            ProjectDescription = string.Empty;
            // ProjectType is reset to Standard, and the text inputs to empty strings, ready for
            // the next project.
            ProjectType = ProjectType.Standard;
            ProjectTenderNumber = string.Empty;
            // The steps of OpenProject are passed through one by one. IsCreating is reset just
            // before any Stop among them, as on the failure paths above.
            foreach (var result in OpenProject(serverUri, response.ProjectId))
            {
                if (result is Stop)
                    yield return UIThread.Execute(() => IsCreating = false);
                yield return result;
            }

            // At the normal end, IsCreating is cleared once every step of OpenProject has been
            // yielded.
            yield return UIThread.Execute(() => IsCreating = false);
        }
    }
}
