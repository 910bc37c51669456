/*
 * Handles ProjectCreated by turning the created project and its project result into a project info
 * DTO. It then queues a ProjectCreatedMessage carrying that DTO on the unit of work.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<ProjectCreated>
    {
        private readonly IProjectInfoDtoDomainService _projectInfoDtoDomainService;

        public QueueMessageToClients(IUnitOfWork unitOfWork, IProjectInfoDtoDomainService projectInfoDtoDomainService) : base(unitOfWork)
        {
            _projectInfoDtoDomainService = projectInfoDtoDomainService;
        }

        public void Handle(ProjectCreated fact)
        {
            // ToDto needs both the project and its result from the fact, and the DTO is built
            // before the message that wraps it.
            var projectMetaDataDto = _projectInfoDtoDomainService.ToDto(fact.Project, fact.ProjectResult);
            UnitOfWork.QueueMessage(new ProjectCreatedMessage(projectMetaDataDto));
        }
    }
}
