/*
 * Tells clients that a project's details have changed. Handle builds several property DTOs from
 * the fact's project and from its results, read through the repository. It also fetches the
 * project's policies through the properties domain service. All of this is packed into a
 * ProjectPropertiesUpdatedMessage, and a ProjectDetailsChangedMessage is queued after it.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.PropertiesChange
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<ProjectDetailsChanged>
    {
        private readonly IProjectPropertiesDomainService _projectPropertiesDomainService;
        private readonly IProjectInfoDtoDomainService _projectInfoDtoDomainService;
        private readonly IProjectResultRepository _projectResultRepository;

        public QueueMessageToClients(
            IUnitOfWork unitOfWork,
            IProjectPropertiesDomainService projectPropertiesDomainService,
            IProjectInfoDtoDomainService projectInfoDtoDomainService,
            IProjectResultRepository projectResultRepository) : base(unitOfWork)
        {
            _projectPropertiesDomainService = projectPropertiesDomainService;
            _projectInfoDtoDomainService = projectInfoDtoDomainService;
            _projectResultRepository = projectResultRepository;
        }

        public void Handle(ProjectDetailsChanged fact)
        {
            var project = fact.Project;
            // The results are read for the same project id and are used only to build the info DTO
            // on the next line.
            var results = _projectResultRepository.GetForRead(project.Id);
            var projectResourcePropertiesDto = _projectInfoDtoDomainService.ToDto(project, results);
            var resourceProjectPropertiesDto = project.ToResourcePropertiesDto();
            var calculationSettingsDto = project.ToCalculationSettingsDto();
            var formatPropertiesDto = project.ToFormatPropertiesDto();
            // The request is wrapped in RequestBase for the service call and asks only for
            // policies of this project.
            var policies = _projectPropertiesDomainService.GetProjectPolicies(new Calretec.ExpertEstimation.Dtos.RequestBase<Calretec.ExpertEstimation.Dtos.Projects.Query.GetProjectPoliciesRequest>(new Calretec.ExpertEstimation.Dtos.Projects.Query.GetProjectPoliciesRequest()
            {
                ProjectId = project.Id
            }));

            // Each policy is cut down to its definition id and name for the message, so no other
            // policy fields reach clients. The folder id comes straight from the project.
            var message = new ProjectPropertiesUpdatedMessage(
                project.Id,
                projectResourcePropertiesDto,
                resourceProjectPropertiesDto,
                calculationSettingsDto,
                formatPropertiesDto,
                policies.ProjectPolicies
                    .Select(p => new Calretec.ExpertEstimation.Dtos.ProjectPolicies.ProjectPolicyDto() { PolicyDefinitionId = p.PolicyDefinitionId, PolicyName = p.PolicyName })
                    .ToArray(),
                project.FolderId);
            UnitOfWork.QueueMessage(message);

            // This second message reuses the same projectResourcePropertiesDto built above and is
            // queued after the full properties message, in call order.
            UnitOfWork.QueueMessage(new ProjectDetailsChangedMessage(projectResourcePropertiesDto));
        }
    }
}
