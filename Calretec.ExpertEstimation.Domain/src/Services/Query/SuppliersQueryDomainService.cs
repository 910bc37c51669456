/*
 * Collects the distinct supplier names attached to the resources in a project's resource schedule
 * and wraps them in a SuppliersInfoDto. The resource schedule repository is the only one read to
 * build the result.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.Suppliers;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public class SuppliersQueryDomainService : DomainService,ISuppliersQueryDomainService
    {
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IQuotationComparisonRepository _quoationComparisonRepository;
        private readonly ISubcontractorComparisonRepository _subcontractorComparisonRepository;

        public SuppliersQueryDomainService(IResourceScheduleRepository resourceScheduleRepository,
            IQuotationComparisonRepository quoationComparisonRepository,
            ISubcontractorComparisonRepository subcontractorComparisonRepository)
        {
            _resourceScheduleRepository = resourceScheduleRepository;
            _quoationComparisonRepository = quoationComparisonRepository;
            _subcontractorComparisonRepository = subcontractorComparisonRepository;
        }

        public SuppliersInfoDto GetSuppliers(
            System.Guid projectId)
        {
            // Resources with a null or empty Supplier are dropped, and duplicates are removed with
            // the default case-sensitive string comparison. For example, suppliers "Acme", "acme",
            // "" and "Acme" yield two entries, "Acme" and "acme". Names made only of whitespace
            // are kept.
            List<string> uniqueSuppliers = _resourceScheduleRepository.GetForRead(projectId)
                .GetResourcesOfType<IBaseResource>()
                .Select(r => r.Supplier)
                .Where(u => !string.IsNullOrEmpty(u)).ToHashSet().ToList();

            return new SuppliersInfoDto()
            {
                ResourceSuppliers = uniqueSuppliers
            };
        }
    }
}
