/*
 * Asks the server, project by project, whether any of the projects about to be exported has
 * attachments or save points. It exposes those two answers together with two export choices, and
 * each choice can be switched on only for data that exists. The checks run once in the
 * constructor, so the answers stay fixed for the dialog's life. Continue marks the dialog as
 * completed before closing it, while Cancel only closes it, so callers read CompletedSuccessfully
 * to tell the two apart and then read the two choices.
 */
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Requests;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects
{
    /// <summary>
    /// Asked before projects are exported: whether their attachments and save points go with
    /// them. Only what the selected projects have is offered; when they have neither, no input is
    /// required and the dialog is not shown.
    /// </summary>
    public class ExportAdditionalDataQueryViewModel : PopupViewModel
    {
        /// <summary>
        /// Factory taking the projects the dialog asks about. A null array is accepted and treated
        /// as no projects.
        /// </summary>
        public delegate ExportAdditionalDataQueryViewModel Factory(ProjectInfoViewModel[] projects);

        private bool _exportAttachments;
        private bool _exportProjectSavePoints;

        public ExportAdditionalDataQueryViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProjectManagementQueryService projectManagementQueryService, ProjectInfoViewModel[] projects)
            : base(clientEventBroker, securityProvider)
        {
            DisplayName = "Export";
            // Ids are deduplicated so a project selected twice is queried once. With null or no
            // projects, both checks below see an empty array and come out false, which makes
            // UserInputRequired false.
            var projectIds = projects?.Select(p => p.Id).Distinct().ToArray() ?? new System.Guid[0];

            // Any stops at the first project that reports attachments. With three projects where
            // the first has them, only one request is sent; when none has them, one request goes
            // out per project.
            HasAttachments = projectIds.Any(id => projectManagementQueryService.HasAttachments(new HasAttachmentsRequest { ProjectId = id }).HasAttachments);
            HasProjectSavePoints = projectIds.Any(id => projectManagementQueryService.HasProjectSavePoints(new HasProjectSavePointsRequest { ProjectId = id }).HasProjectSavePoints);
        }

        public bool HasAttachments { get; }

        public bool HasProjectSavePoints { get; }

        public bool UserInputRequired => HasAttachments || HasProjectSavePoints;

        public bool ExportAttachments
        {
            get => _exportAttachments;
            set
            {
                if (_exportAttachments == value) return;
                // A choice is stored only for data that exists. Setting true while HasAttachments
                // is false stores false, yet a change notification is still raised, because the
                // early return compared against the requested value.
                _exportAttachments = value && HasAttachments;
                NotifyOfPropertyChange();
            }
        }

        public bool ExportProjectSavePoints
        {
            get => _exportProjectSavePoints;
            set
            {
                if (_exportProjectSavePoints == value) return;
                // Same rule as ExportAttachments: the stored value is true only when the projects
                // have save points.
                _exportProjectSavePoints = value && HasProjectSavePoints;
                NotifyOfPropertyChange();
            }
        }

        public IEnumerable<IResult> Continue()
        {
            // Set before the close so whoever waits on the dialog sees success; Cancel leaves it
            // at its default.
            CompletedSuccessfully = true;
            yield return Close.Screen(this);
        }

        public IEnumerable<IResult> Cancel()
        {
            yield return Close.Screen(this);
        }
    }
}
