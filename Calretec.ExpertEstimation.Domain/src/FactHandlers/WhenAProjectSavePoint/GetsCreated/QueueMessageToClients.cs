/*
 * Sends clients a ProjectSavePointCreatedMessage for every created save point, converting the save
 * point to a DTO through the DTO domain service. Unlike the name and description handlers, it
 * keeps no state, so each fact yields its own message.
 */
using Calretec.ExpertEstimation.Domain.Facts.ProjectSavePoints;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectSavePointDtos;
using Calretec.ExpertEstimation.WebServices.Messages.ProjectSavePoints;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProjectSavePoint.GetsCreated
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<ProjectSavePointCreatedFact>
    {
        private readonly IProjectSavePointsDtoDomainService _projectSavePointsDtoDomainService;

        public QueueMessageToClients(IUnitOfWork unitOfWork, IProjectSavePointsDtoDomainService projectSavePointsDtoDomainService) : base(unitOfWork)
        {
            _projectSavePointsDtoDomainService = projectSavePointsDtoDomainService;
        }

        public void Handle(ProjectSavePointCreatedFact fact)
        {
            var savePointDto = _projectSavePointsDtoDomainService.ToDto(fact.SavePoint);
            var projectSavePointCreatedMessage = new ProjectSavePointCreatedMessage(fact.ProjectId, savePointDto);
            UnitOfWork.QueueMessage(projectSavePointCreatedMessage);
        }
    }
}
