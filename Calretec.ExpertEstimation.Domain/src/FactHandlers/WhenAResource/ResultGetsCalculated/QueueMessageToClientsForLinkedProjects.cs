/*
 * Tells projects that link to this one about resources whose results changed. The changed results
 * are mapped to resource DTOs once, using a single context fetched for the project. A
 * ResourcesUpdatedMessage carrying that same DTO array is then queued for each linking project. If
 * no project links to this one, the DTOs are built but nothing is queued.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ResultGetsCalculated
{
    public class QueueMessageToClientsForLinkedProjects : EventHandlerBase, IHandle<ResourceResultsCalculated>, IHandleFacts
    {
        private readonly IProjectRepository _projectRepository;
        private readonly IResourceDtoDomainService _resourceDtoDomainService;

        public QueueMessageToClientsForLinkedProjects(IUnitOfWork unitOfWork, IProjectRepository projectRepository,
            IResourceDtoDomainService resourceDtoDomainService)
            : base(unitOfWork)
        {
            _projectRepository = projectRepository;
            _resourceDtoDomainService = resourceDtoDomainService;
        }

        public void Handle(ResourceResultsCalculated fact)
        {
            // The context is fetched once and reused for every result in the mapping below.
            var context = _resourceDtoDomainService.GetContext(fact.ProjectId, ignoreMissingCalculation: false);
            // Each changed result is paired with its resource by the result's id; the dictionary
            // indexer throws if ResourcesForTheResultsThatChangedById has no entry for that id.
            var mappedResource = fact.ResultsThatChangedById.Values
                .Select(result => _resourceDtoDomainService.ToDto(
                    fact.ProjectId, 
                    fact.ResourcesForTheResultsThatChangedById[result.Id],
                    result,
                    context,
                    0)).ToArray();

            var projectsThatLinkMe = _projectRepository.GetProjectsThatLinkToMe(fact.ProjectId);

            foreach (var projectThatLinkMe in projectsThatLinkMe)
            {
                // Only the second collection holds DTOs; the first and third are empty arrays, and
                // the same mappedResource array goes into every message.
                UnitOfWork.QueueMessage(new ResourcesUpdatedMessage(projectThatLinkMe, new ResourceDto[0], mappedResource, new ResourceDto[0]));
            }
        }
    }
}
