/*
 * Collects a new project's name, type, description and tender number, then asks the server to
 * create it. Setters that affect whether creation is allowed raise a CanCreate notification, so
 * the create action is re-evaluated as the user types. Create is a coroutine of IResult steps. It
 * first rejects a name already known to the projects provider. It then sends the request inside an
 * AsyncTask step with a busy message, and finally alerts on errors or clears the form. IsCreating
 * is set at the start and reset on the duplicate-name, null-response and completed paths, which
 * blocks a second submission while one is in flight.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Client.Infrastructure.Results;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.WebServiceClient;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create
{
    [Description("Create Expert Project From Type")]
    public class CreateEPProjectFromTypeViewModel : CreateProjectViewModel
    {
        private readonly IProjectManagementCommandService _projectManagementCommandService;
        private readonly IProjectAccessCheck _accessCheck;
        private readonly IProjectsProvider _projectsProvider;
        private readonly IConnectedServerDetails _connectedServerDetails;
        private string _projectName;
        private ProjectType _projectType;
        private String _projectDescription;
        private String _projectTenderNumber;
        private bool _isCreating;

        public CreateEPProjectFromTypeViewModel(IClientEventBroker clientEventBroker,
                                                IProjectManagementCommandService projectManagementCommandService,
                                                IProjectAccessCheck accessCheck,
                                                IProjectsProvider projectsProvider,
                                                ISecurityProvider securityProvider,
                                                IConnectedServerDetails connectedServerDetails) 
            : base(clientEventBroker, securityProvider, accessCheck)
        {
            _projectManagementCommandService = projectManagementCommandService;
            _accessCheck = accessCheck;
            _projectsProvider = projectsProvider;
            _connectedServerDetails = connectedServerDetails;
            DisplayName = "Create";
        }

        [StringLength(100, ErrorMessage = "The project name must be less than 100 characters.")]
        [Required(ErrorMessage = "You must enter a name for the project.")]
        public string ProjectName {
            get { return _projectName; }
            set {
                // An ordinal comparison means a change of case alone counts as a change. Setting
                // the same value returns before any notification.
                if (string.Equals(_projectName, value, StringComparison.Ordinal)) return;
                _projectName = value;
                NotifyOfPropertyChange(() => CanCreate);
                NotifyOfPropertyChange(() => ProjectName);
            }
        }

        [Required(ErrorMessage = "You must select a project type.")]
        public ProjectType ProjectType {
            get { return _projectType; }
            set {
                if (Equals(_projectType, value)) return;
                _projectType = value;
                NotifyOfPropertyChange(() => CanCreate);
                NotifyOfPropertyChange(() => ProjectType);
            }
        }

        public String ProjectDescription {
            get { return _projectDescription; }
            set {
                if (string.Equals(_projectDescription, value, StringComparison.Ordinal)) return;
                _projectDescription = value;
                NotifyOfPropertyChange(() => ProjectDescription);
            }
        }

        [StringLength(100, ErrorMessage = "The project tender number must be less than 100 characters.")]
        public String ProjectTenderNumber {
            get { return _projectTenderNumber; }
            set {
                if (string.Equals(_projectTenderNumber, value, StringComparison.Ordinal)) return;
                _projectTenderNumber = value;
                NotifyOfPropertyChange(() => CanCreate);
                NotifyOfPropertyChange(() => ProjectTenderNumber);
            }
        }

        /// <summary>
        /// IsCreating is checked first, so creation is refused while a request is running, whatever
        /// the validation and folder checks would say.
        /// </summary>
        protected override bool CanCreateProject()
        {
            return !IsCreating &&
                base.IsValid() &&
                CanCreateProjectInSelectedFolder();
        }

        /// <summary>
        /// This is private, but its setter still notifies CanCreate, so the create action disables
        /// and re-enables itself around each request.
        /// </summary>
        private bool IsCreating {
            get { return _isCreating; }
            set {
                if (Equals(_isCreating, value)) return;
                _isCreating = value;
                NotifyOfPropertyChange(() => CanCreate);
                NotifyOfPropertyChange(() => IsCreating);
            }
        }

        public override IEnumerable<IResult> Create()
        {
            IsCreating = true;
            // The duplicate-name check runs before any server call. On a match, IsCreating is
            // reset on the UI thread and then Stop.Now() is yielded.
            if (_projectsProvider.ProjectNameExists(ProjectName))
            {
                string message = StringExtensions.FormatWith("There is already a project called '{0}' on the selected server.", ProjectName);
                Alert.OfError("Create Project", message);
                yield return UIThread.Execute(() => { IsCreating = false; });
                yield return Stop.Now();
            }

            var hostWithTransport = _connectedServerDetails.HostWithTransport;

            // This is assigned inside the task lambda and read only after that step has been
            // yielded. It stays null if the lambda never reaches the assignment.
            WebServices.ProjectManagement.CreateNewExpertProjectResponse response = null;

            yield return AsyncTask.For(() =>
            {
                // BasedOn is null and ProjectNameForReporting is empty, so the request carries
                // only the form fields and the FolderId from the base class.
                var dto = new WebServices.ProjectManagement.CreateProjectDto {
                    ProjectName = ProjectName,
                    ProjectDescription = ProjectDescription,
                    ProjectType = ProjectType,
                    BasedOn = null,
                    FolderId = FolderId,
                    ProjectTenderNumber = ProjectTenderNumber,
                    ProjectNameForReporting = string.Empty
                };
                var request = new WebServices.ProjectManagement.CreateNewExpertProjectProjectRequest { ProjectDto = dto };

                response = _projectManagementCommandService.CreateNewExpertProjectProject(request);

            }, false).WithBusyMessage("Creating project. Please wait...");

            // A null response is reported as a server error and ends the sequence, so the
            // response.Success check below never runs on null.
            if (response == null)
            {
                Alert.OfError("Create Project", "Failed to create project due to error on the server");
                yield return UIThread.Execute(() => { IsCreating = false; });
                yield return Stop.Now();
            }

            // Clearing goes through the property setters, so each one raises its notifications.
            // For example, ProjectName becomes empty and the form returns to its blank state with
            // type Standard.
            if (response.Success)
            {
                ProjectName = string.Empty;
                ProjectDescription = string.Empty;
                ProjectType = ProjectType.Standard;
                ProjectTenderNumber = string.Empty;
            }
            else
            {
                // All server error messages are joined with CR-LF into a single alert. The entered
                // values are kept so the user can correct them.
                Alert.OfError("Create Project", string.Join("\r\n", response.ErrorMessages.Select(m => m.ErrorMessage)));
            }

            // Reached on both success and server-reported failure, so the form is usable again
            // either way.
            yield return UIThread.Execute(() => { IsCreating = false; });
        }
    }
}
