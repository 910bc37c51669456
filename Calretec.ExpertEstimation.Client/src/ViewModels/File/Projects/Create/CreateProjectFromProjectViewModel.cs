/*
 * Creates a new project as a copy of an existing one chosen in an embedded project lookup, then
 * opens it. Picking an item in ProjectLookUp sets SelectedProject through a PropertyChanged
 * handler. The validated properties re-raise CanCreate, which CanCreateProject derives from
 * IsValid, the base folder check, a non-folder selection and the private IsCreating flag. Create
 * first checks that the name is not already used on the server and then sends a
 * CreateNewProjectBasedOn request from an async task. On success it resets the form and passes on
 * the results of OpenProject, and failures are shown as alerts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.ViewModels.ProjectLookUp;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.WebServiceClient;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using ProjectsProvider = Calretec.ExpertEstimation.Client.Providers.IProjectsProvider;
using Caliburn.Micro;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create
{
    [DoNotInjectUnusedProperties]
    [Description("Create From Project")]
    public class CreateProjectFromProjectViewModel : CreateProjectViewModel, Interfaces.IHaveAProjectLookup
    {
        private readonly IProjectManagementCommandService _projectManagementCommandService;
        private readonly ProjectsProvider _projectsProvider;
        private readonly Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create.IProjectAccessCheck _accessCheck;
        private readonly Calretec.ExpertEstimation.ClientInfrastructure.ICurrentUser _currentUser;
        private readonly IConnectedServerDetails _connectedServerDetails;
        private string projectName;
        private ProjectType projectType;
        private string projectDescription;
        private string projectTenderNumber;
        private ProjectLookUpItemViewModel selectedProject;
        private bool projectsFound;
        private bool isCreating;

        public CreateProjectFromProjectViewModel(IClientEventBroker clientEventBroker,
            IProjectManagementCommandService projectManagementCommandService, ISecurityProvider securityProvider,
            ProjectsProvider projectsProvider, Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create.IProjectAccessCheck accessCheck, Calretec.ExpertEstimation.ClientInfrastructure.ICurrentUser currentUser, Calretec.ExpertEstimation.Client.ViewModels.ProjectLookUp.ProjectLookUpViewModel projectLookUp,
            IConnectedServerDetails connectedServerDetails) : base(clientEventBroker, securityProvider, accessCheck)
        {
            _projectManagementCommandService = projectManagementCommandService;
            _projectsProvider = projectsProvider;
            _accessCheck = accessCheck;
            _currentUser = currentUser;
            _connectedServerDetails = connectedServerDetails;
            ProjectLookUp = projectLookUp;
            // The project picked in the lookup is the one the copy is based on.
            ProjectLookUp.PropertyChanged += (_, e) =>
            {
                if (e.PropertyName == nameof(ProjectLookUpViewModel.SelectedItem))
                    SelectedProject = ProjectLookUp.SelectedItem;
            };
            // This is called after the handler is attached, so if it changes the lookup's
            // SelectedItem, the change already reaches SelectedProject.
            ProjectLookUp.ShowCurrentProject();
        }

        public override string DisplayName
        {
            get { return "Based On"; }
        }
       
        [Required(ErrorMessage = "You must enter a name for the project.")]
        [StringLength(100, ErrorMessage = "The project name must be less than 100 characters.")]
        public string ProjectName
        {
            get { return projectName; }
            set
            {
                if (string.Equals(projectName, value, StringComparison.Ordinal))
                    return;

                projectName = value;
                NotifyOfPropertyChange(() => CanCreate);
                NotifyOfPropertyChange(() => ProjectName);
            }
        }

        [Required(ErrorMessage = "You must select a project type.")]
        public ProjectType ProjectType
        {
            get { return projectType; }
            set
            {
                if (Equals(projectType, value))
                    return;

                projectType = value;
                NotifyOfPropertyChange(() => CanCreate);
                NotifyOfPropertyChange(() => ProjectType);
            }
        }

        /// <summary>
        /// It is the only editable field with no validation attribute, so unlike the other setters
        /// it does not re-raise CanCreate.
        /// </summary>
        public string ProjectDescription
        {
            get { return projectDescription; }
            set
            {
                if (string.Equals(projectDescription, value, StringComparison.Ordinal))
                    return;

                projectDescription = value;
                NotifyOfPropertyChange(() => ProjectDescription);
            }
        }

        [StringLength(100, ErrorMessage = "The project tender number must be less than 100 characters.")]
        public string ProjectTenderNumber
        {
            get { return projectTenderNumber; }
            set
            {
                if (string.Equals(projectTenderNumber, value, StringComparison.Ordinal))
                    return;

                projectTenderNumber = value;
                NotifyOfPropertyChange(() => CanCreate);
                NotifyOfPropertyChange(() => ProjectTenderNumber);
            }
        }

        public ProjectLookUpViewModel ProjectLookUp { get; }

        [Required(ErrorMessage = "You must select a project to base the new project on.")]
        public ProjectLookUpItemViewModel SelectedProject
        {
            get { return selectedProject; }
            set
            {
                // This is a reference comparison, so a different item object for the same project
                // still counts as a change. The folder flag and reporting name are read from the
                // selection, so both are re-raised with CanCreate.
                if (selectedProject == value)
                    return;

                selectedProject = value;
                NotifyOfPropertyChange(() => CanCreate);
                NotifyOfPropertyChange(() => SelectedProjectIsNotFolder);
                NotifyOfPropertyChange(() => ProjectNameForReporting);
                NotifyOfPropertyChange(() => SelectedProject);
            }
        }

        /// <summary>
        /// This turns a folder selection into a validation error. The getter returns an empty
        /// string for a folder or for no selection, which fails the minimum length of 1, and "Y"
        /// otherwise, which passes; picking a folder yields "" and the folder message.
        /// </summary>
        [StringLength(100, MinimumLength = 1,
            ErrorMessage = "You can not base a project off a folder. Please select a valid project.")]
        public string SelectedProjectIsNotFolder
        {
            get
            {
                if (SelectedProject == null || SelectedProject.IsFolder)
                    return string.Empty;

                return "Y";
            }
        }

        public bool ProjectsFound
        {
            get { return projectsFound; }
            set
            {
                if (Equals(projectsFound, value))
                    return;

                projectsFound = value;
                NotifyOfPropertyChange(() => ProjectsFound);
            }
        }

        public string ProjectNameForReporting
        {
            get
            {
                // Empty when nothing is selected or the item has no ProjectInfoDataModel. Create
                // copies this into the request DTO, so the new project takes its reporting name
                // from the source project.
                return SelectedProject?.ProjectInfoDataModel?.ProjectNameForReporting ?? string.Empty;
            }
        }

        protected override bool CanCreateProject()
        {
            // SelectedProjectIsValid checks the folder rule directly, without going through the
            // validation string property.
            return !IsCreating && IsValid() && CanCreateProjectInSelectedFolder() && SelectedProjectIsValid();
        }

        private bool SelectedProjectIsValid()
        {
            return SelectedProject != null && !SelectedProject.IsFolder;
        }

        /// <summary>
        /// True for the length of a copy, so CanCreateProject returns false and the command cannot
        /// run twice at once.
        /// </summary>
        bool IsCreating
        {
            get { return isCreating; }
            set
            {
                if (Equals(isCreating, value))
                    return;

                isCreating = value;
                NotifyOfPropertyChange(() => IsCreating);
                NotifyOfPropertyChange(() => CanCreate);
            }
        }

        public override IEnumerable<IResult> Create()
        {
            // Re-raising CanCreate refreshes the command state, since the folder or the selection
            // may have changed since it was last evaluated.
            if (!CanCreateProjectInSelectedFolder() || !SelectedProjectIsValid())
            {
                NotifyOfPropertyChange(() => CanCreate);
                yield return Stop.Now();
            }

            // This is set before the name lookup, so the command is disabled while the server is
            // asked; each exit after this yields a step that sets it back to false.
            IsCreating = true;
            // A name clash is caught before any copy request is sent, e.g. the name Bridge gives
            // "There is already a project called 'Bridge' on the selected server."
            if (_projectsProvider.ProjectNameExists(ProjectName))
            {
                string errorMessage = "There is already a project called '{0}' on the selected server.".FormatWith(ProjectName);
                Alert.OfError("Create Project", errorMessage);
                yield return UIThread.Execute(() => IsCreating = false);
                yield return Stop.Now();
            }

            // This is read once, so OpenProject opens the new project from the server address
            // current when Create started.
            string serverUri = _connectedServerDetails.HostWithTransport;
            CreateNewProjectBasedOnResponse response = null;
            yield return AsyncTask.For(() =>
            {
                // The DTO is built inside the task from the property values at the time the task
                // runs. BasedOn carries the Id of the selected source project.
                CreateProjectDto dto = new CreateProjectDto()
                {
                    ProjectName = ProjectName,
                    ProjectDescription = ProjectDescription,
                    ProjectType = ProjectType,
                    BasedOn = SelectedProject.Id,
                    FolderId = FolderId,
                    ProjectTenderNumber = ProjectTenderNumber,
                    ProjectNameForReporting = ProjectNameForReporting
                };
                response = _projectManagementCommandService.CreateNewProjectBasedOn(new CreateNewProjectBasedOnRequest()
                {
                    ProjectDto = dto,
                    UserId = _currentUser.UserId
                });
            }, false).WithBusyMessage("Copying Project. Please Wait...");

            // response stays null if the task does not complete the assignment, and this is
            // reported as a server failure.
            if (response == null)
            {
                Alert.OfError("Create Project", "Failed to create project due to error on the server");
                yield return UIThread.Execute(() => IsCreating = false);
                yield return Stop.Now();
            }

            // Only the entered fields are cleared and the type goes back to Standard;
            // SelectedProject and the lookup keep their selection.
            if (response.Success)
            {
                ProjectName = string.Empty;
                ProjectDescription = string.Empty;
                ProjectType = ProjectType.Standard;
                ProjectTenderNumber = string.Empty;
                foreach (IResult result in OpenProject(serverUri, response.ProjectId))
                {
                    // A Stop from OpenProject would end the coroutine before the final reset, so
                    // IsCreating is cleared first.
                    if (result is Stop)
                        yield return UIThread.Execute(() => IsCreating = false);
                    yield return result;
                }
            }
            else
            {
                // Each server error message goes on its own line, e.g. messages A and B show as A,
                // a line break, then B.
                Alert.OfError("Copy Project", string.Join("\r\n", response.ErrorMessages.Select(m => m.ErrorMessage)));
            }

            yield return UIThread.Execute(() => IsCreating = false);
        }
    }
}
