/*
 * When comparisons are removed, resets every resource those comparisons had quoted. The project's
 * resource schedule is loaded for writing and its BaseResource entries are indexed by id. Each
 * quoted resource id of each removed comparison is then looked up and that resource's cost fields
 * are rewritten.
 */
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractorComparison.GetsRemoved
{
    public class UpdateTheResources : EventHandlerBase, IHandle<SubcontractorComparisonsRemoved>
    {
        private readonly IResourceScheduleRepository _resourceScheduleRepository;

        public UpdateTheResources(IUnitOfWork unitOfWork, IResourceScheduleRepository resourceScheduleRepository) : base(unitOfWork)
        {
            _resourceScheduleRepository = resourceScheduleRepository;
        }

        public void Handle(SubcontractorComparisonsRemoved fact)
        {
            var resourcesById = _resourceScheduleRepository.GetForWrite(fact.ProjectId, UnitOfWork).GetResourcesOfTypeById<BaseResource>();

            foreach (var subcontractorComparison in fact.SubcontractorComparisons)
            {
                foreach (var quotedResourceId in subcontractorComparison.QuotedResourceIds)
                {
                    // The lookup expects each quoted id to be present among the BaseResource
                    // entries.
                    var baseResource = resourcesById[quotedResourceId];

                    // The resource keeps its own base rate, currency and tax impost. The call also
                    // passes one, false, zero and an empty string, and sets the state to
                    // Unplugged.
                    baseResource.UpdateCostFieldsFromQuote(fact.ProjectId, baseResource.BaseRate, baseResource.CurrencyCode, decimal.One, baseResource.TaxImpost, false, decimal.Zero, string.Empty, ResourceState.Unplugged);
                }
            }
        }
    }
}
