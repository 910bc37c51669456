using System;
using System.Collections.Generic;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.ProjectProperties;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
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
    /// </summary>
    [RibbonActivateView(typeof(RibbonLocations.HomeTab.ProjectDetailsGroup), "Properties", 0, "P", "View and edit the project's properties.")]
    [ViewId(ViewIdReference.ProjectPropertiesViewModelViewId)]
    public class ProjectPropertiesViewModel : ViewModel,
        IHandle<ChangeIsEditingClientRequest>,
        IHandle<CanSaveClientRequest>,
        IHandle<ProjectPropertiesSaveClientRequest>
    {
        private readonly IProjectQueryService _projectQueryService;
        private ProjectPropertiesDto _properties;
        private string _projectName;
        private bool _isEditing;

        public ProjectPropertiesViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProjectQueryService projectQueryService)
            : base(clientEventBroker, securityProvider)
        {
            _projectQueryService = projectQueryService;
            DisplayName = "Project Properties";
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
