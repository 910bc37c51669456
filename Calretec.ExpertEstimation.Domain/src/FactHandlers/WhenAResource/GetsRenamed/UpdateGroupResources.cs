/*
 * Reacts to a resource rename by having the resource update service carry the new name into group
 * resources that used the old one, scoped to the fact's project. The handler only forwards the
 * fact's values.
 */
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.GetsRenamed
{
    public class UpdateGroupResources : EventHandlerBase, IHandle<ResourceRenamed>, IHandleFacts
    {
        private readonly Domain.Services.Update.IResourceUpdateDomainService _updateService;

        public UpdateGroupResources(IUnitOfWork unitOfWork,
            Domain.Services.Update.IResourceUpdateDomainService updateService)
            : base(unitOfWork)
        {
            _updateService = updateService;
        }

        public void Handle(ResourceRenamed fact)
        {
            // The old name comes first and the new name second, the same order used by the other
            // rename handlers.
            _updateService.UpdateResourceName(fact.ProjectId, fact.FromName, fact.Resource.Name);
        }
    }
}
