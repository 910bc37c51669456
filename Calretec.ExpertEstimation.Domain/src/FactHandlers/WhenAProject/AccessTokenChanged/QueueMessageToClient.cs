using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.WebServices.Messages;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.AccessTokenChanged
{
    /// <summary>
    /// Handles ProjectAccessTokenChanged by telling clients of every linking project that the
    /// protection of the project it links to has changed.
    /// </summary>
    public class QueueMessageToClient : EventHandlerBase, IHandle<ProjectAccessTokenChanged>
    {
        private readonly IProjectScheduleQueryDomainService _projectScheduleQueryDomainService;

        /// <summary>
        /// Reads the linking projects through the same query call that CheckLinkProjectAccess
        /// uses.
        /// </summary>
        public QueueMessageToClient(IUnitOfWork unitOfWork, IProjectScheduleQueryDomainService projectScheduleQueryDomainService) : base(unitOfWork)
        {
            _projectScheduleQueryDomainService = projectScheduleQueryDomainService;
        }

        /// <summary>
        /// Queues one message per linking project and none when nothing links here. The message
        /// carries the changed project's name, so fact.Project must be set.
        /// </summary>
        public void Handle(ProjectAccessTokenChanged fact)
        {
            // find all projects that link to this one
            var linkingProjectIds = _projectScheduleQueryDomainService.GetProjectsThatLinkToAProject(fact.ProjectId);

            // Each item from GetProjectsThatLinkToAProject is passed as the message's project id.
            foreach (var linkingProjectId in linkingProjectIds)
            {
                // queue a message to clients that the protection of the linked project has changed
                UnitOfWork.QueueMessage(new LinkedProjectProtectionUpdatedMessage(linkingProjectId, fact.Project.Name));
            }
        }
    }
}
