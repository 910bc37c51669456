/*
 * Reacts to a resource rename by having the matrix cost estimate template update service replace
 * the old resource name with the new one across the fact's project. The handler keeps no state of
 * its own.
 */
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.GetsRenamed
{
    public class UpdateMatrixItemCostEstimateItems : EventHandlerBase, IHandle<ResourceRenamed>, IHandleFacts
    {
        private readonly Domain.Services.Update.IMatrixCostEstimateTemplateUpdateDomainService _updateService;

        public UpdateMatrixItemCostEstimateItems(IUnitOfWork unitOfWork,
            Domain.Services.Update.IMatrixCostEstimateTemplateUpdateDomainService updateService)
            : base(unitOfWork)
        {
            _updateService = updateService;
        }

        public void Handle(ResourceRenamed fact)
        {
            // Lookup is by the pre-rename name in FromName, so the service must see it before
            // anything else has overwritten it.
            _updateService.UpdateResourceName(fact.ProjectId, fact.FromName, fact.Resource.Name);
        }
    }
}
