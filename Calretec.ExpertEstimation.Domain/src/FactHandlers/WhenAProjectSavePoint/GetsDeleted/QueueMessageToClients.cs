/*
 * Tells clients which save points were deleted by converting the whole DeletedSavePoints
 * collection to DTOs in one ToDtos call and queuing one ProjectSavePointDeletedMessage per fact.
 */
using Calretec.ExpertEstimation.Domain.Facts.ProjectSavePoints;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectSavePointDtos;
using Calretec.ExpertEstimation.WebServices.Messages.ProjectSavePoints;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProjectSavePoint.GetsDeleted
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<ProjectSavePointsDeletedFact>
    {
        private readonly IProjectSavePointsDtoDomainService _projectSavePointsDtoDomainService;

        public QueueMessageToClients(IUnitOfWork unitOfWork, IProjectSavePointsDtoDomainService projectSavePointsDtoDomainService) : base(unitOfWork)
        {
            _projectSavePointsDtoDomainService = projectSavePointsDtoDomainService;
        }

        public void Handle(ProjectSavePointsDeletedFact fact)
        {
            // Unlike DeleteAssociatedProjectAttachment, this handler has no early return for an
            // empty collection, so a message is queued for every fact.
            var projectSavePointDtos = _projectSavePointsDtoDomainService.ToDtos(fact.DeletedSavePoints);
            var projectSavePointDeletedMessage = new ProjectSavePointDeletedMessage(fact.ProjectId, projectSavePointDtos);
            UnitOfWork.QueueMessage(projectSavePointDeletedMessage);
        }
    }
}
