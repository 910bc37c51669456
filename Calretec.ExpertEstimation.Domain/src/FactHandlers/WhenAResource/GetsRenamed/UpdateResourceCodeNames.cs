using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.GetsRenamed
{
    /// <summary>
    /// Updates resource codes that are allocated to the renamed resource.
    /// </summary>
    public class UpdateResourceCodeNames : EventHandlerBase, IHandle<ResourceRenamed>, IHandleFacts
    {
        private readonly Domain.Services.Update.IResourceCodeResourceNameRenameDomainService _resourceCodeResourceNameRenameDomainService;

        public UpdateResourceCodeNames(IUnitOfWork unitOfWork, IResourceCodeResourceNameRenameDomainService resourceCodeResourceNameRenameDomainService)
            : base(unitOfWork)
        {
            _resourceCodeResourceNameRenameDomainService = resourceCodeResourceNameRenameDomainService;
        }
        public void Handle(ResourceRenamed fact)
        {
            // Codes hold resources by id, so the service matches the renamed resource by its id.
            _resourceCodeResourceNameRenameDomainService.UpdateAllocatedResourceName(fact.ProjectId, fact.Resource.Id);
        }
    }
}
