using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.GetsRenamed
{
    /// <summary>
    /// Updates resource codes whose allocated resource name matches the old name of the renamed
    /// resource.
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
            // Only the project, old name and new name are passed, so the service matches by name.
            _resourceCodeResourceNameRenameDomainService.UpdateAllocatedResourceName(fact.ProjectId, fact.FromName, fact.Resource.Name);
        }
    }
}
