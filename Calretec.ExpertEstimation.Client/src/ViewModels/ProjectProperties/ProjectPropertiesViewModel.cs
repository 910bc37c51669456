using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.ViewModels.ProjectProperties.Strategies.OutOfDateCheck;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.ProjectProperties;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.ProjectProperties
{
    /// <summary>
    /// The open project's properties, read from the server. The ribbon's edit action starts
    /// editing (the project's name among them), its save action asks this screen for the
    /// properties to send (ProjectPropertiesSaveClientRequest), and cancelling reads them again.
    /// Properties saved meanwhile (by another user) show at once, or, while the screen is being
    /// edited, the sections whose saved settings differ from those it read are named.
    /// </summary>
    [RibbonActivateView(typeof(RibbonLocations.HomeTab.ProjectDetailsGroup), "Properties", 0, "P", "View and edit the project's properties.")]
    [ViewId(ViewIdReference.ProjectPropertiesViewModelViewId)]
    public class ProjectPropertiesViewModel : ViewModel,
        IHandle<ChangeIsEditingClientRequest>,
        IHandle<CanSaveClientRequest>,
        IHandle<ProjectPropertiesSaveClientRequest>,
        IHandle<ProjectPropertiesUpdatedClientMessage>
    {
        private readonly IProjectQueryService _projectQueryService;
        private readonly IProjectPropertiesOutOfDateCheckSectionStrategyBase[] _outOfDateChecks;
        private ProjectPropertiesDto _properties;
        private string _projectName;
        private bool _isEditing;
        private string _outOfDateSections;

        public ProjectPropertiesViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProjectQueryService projectQueryService,
            IEnumerable<IProjectPropertiesOutOfDateCheckSectionStrategyBase> outOfDateChecks = null)
            : base(clientEventBroker, securityProvider)
        {
            _projectQueryService = projectQueryService;
            _outOfDateChecks = outOfDateChecks?.ToArray() ?? Array.Empty<IProjectPropertiesOutOfDateCheckSectionStrategyBase>();
            DisplayName = "Project Properties";
        }

        /// <summary>
        /// While the screen is being edited: the sections another user saved since it read the
        /// properties; none otherwise.
        /// </summary>
        public string OutOfDateSections
        {
            get => _outOfDateSections;
            private set
            {
                _outOfDateSections = value;
                NotifyOfPropertyChange();
            }
        }

        public string ProjectName
        {
            get => _projectName;
            set
            {
                if (string.Equals(_projectName, value, StringComparison.Ordinal)) return;
                _projectName = value;
                NotifyOfPropertyChange();
            }
        }

        public bool IsEditing
        {
            get => _isEditing;
            set
            {
                if (_isEditing == value) return;
                _isEditing = value;
                NotifyOfPropertyChange();
                ClientEventBroker.PublishClientMessage(new IsEditingChangedClientMessage(LockScope, _isEditing));
            }
        }

        public override IEnumerable<IResult> Initialize()
        {
            foreach (var result in base.Initialize())
            {
                yield return result;
            }

            IsReady = true;
        }

        public override void PopulateData()
        {
            _properties = _projectQueryService.GetProjectProperties(new GetProjectPropertiesRequest()).ProjectProperties;
            ProjectName = _properties.Details.Name;
            OutOfDateSections = null;
        }

        /// <summary>
        /// The project's properties were saved: read again, unless the screen is being edited,
        /// where the out-of-date checks compare the saved sections with those it read.
        /// </summary>
        [HandleInBackground]
        public void Handle(ProjectPropertiesUpdatedClientMessage message)
        {
            if (_properties == null)
            {
                return;
            }

            if (!IsEditing)
            {
                PopulateData();
                return;
            }

            var read = ProjectPropertiesClientDataModel.Create(_properties);
            var saved = ProjectPropertiesClientDataModel.Create(_projectQueryService.GetProjectProperties(new GetProjectPropertiesRequest()).ProjectProperties);
            var sections = _outOfDateChecks.Where(check => check.IsSectionOutOfDate(read, saved)).Select(check => check.Section.GetDescription()).ToArray();
            OutOfDateSections = sections.Length == 0 ? null : "Saved by another user since you started editing: " + string.Join(", ", sections);
        }

        /// <summary>
        /// Cancelling reads the properties again; saving and cancelling end the edit.
        /// </summary>
        public void Handle(ChangeIsEditingClientRequest message)
        {
            message.IsHandled = true;
            if (message.Reason == ChangeIsEditingReason.StartEdit)
            {
                IsEditing = true;
                return;
            }

            if (message.Reason != ChangeIsEditingReason.CancelEdit && message.Reason != ChangeIsEditingReason.Save)
            {
                return;
            }

            IsEditing = false;
            PopulateData();
        }

        /// <summary>
        /// A project needs a name.
        /// </summary>
        public void Handle(CanSaveClientRequest message)
        {
            message.CanSave &= !string.IsNullOrWhiteSpace(ProjectName);
            message.IsHandled = true;
        }

        public void Handle(ProjectPropertiesSaveClientRequest message)
        {
            _properties.Details.Name = ProjectName;
            message.Data = _properties;
            message.IsHandled = true;
        }
    }
}
