/*
 * Gathers the cost estimates a project uses from direct and overhead cost schedule items,
 * quotation comparison quoters, matrix templates and group resources. It hands the combined
 * sequence to the tags extractor and returns the extractor's result as the tag count. Direct and
 * overhead estimates are looked up through id-keyed dictionaries from the estimate query services,
 * using the CostEstimateId that schedule items store. The other sources carry their estimates
 * directly. Each call reads the project fresh from every repository and service.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Controller.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimates;
using Calretec.ExpertEstimation.Dtos.Tags;
using Calretec.ExpertEstimation.Dtos.Tags.Query;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public class TagsQueryDomainService : DomainService, ITagsQueryDomainService
    {
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IQuotationComparisonControllerService _quotationComparisonControllerService;
        private readonly IMatricesRepository _matricesRepository;
        private readonly ITagsExtractorDomainService _tagsExtractorDomainService;
        private readonly IDirectCostEstimatesQueryDomainService _directCostEstimatesQueryDomainService;
        private readonly IOverheadCostEstimatesQueryDomainService _overheadCostEstimatesQueryDomainService;

        public TagsQueryDomainService(
            IDirectCostScheduleRepository directCostScheduleRepository,
            IOverheadCostScheduleRepository overheadCostScheduleRepository,
            IResourceScheduleRepository resourceScheduleRepository,
            IQuotationComparisonControllerService quotationComparisonControllerService,
            IMatricesRepository matricesRepository,
            ITagsExtractorDomainService tagsExtractorDomainService,
            IDirectCostEstimatesQueryDomainService directCostEstimatesQueryDomainService,
            IOverheadCostEstimatesQueryDomainService overheadCostEstimatesQueryDomainService
        )
        {
            _directCostScheduleRepository = directCostScheduleRepository;
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            _resourceScheduleRepository = resourceScheduleRepository;
            _quotationComparisonControllerService = quotationComparisonControllerService;
            _matricesRepository = matricesRepository;
            _tagsExtractorDomainService = tagsExtractorDomainService;
            _directCostEstimatesQueryDomainService = directCostEstimatesQueryDomainService;
            _overheadCostEstimatesQueryDomainService = overheadCostEstimatesQueryDomainService;
        }

        public GetTagsResponse GetTags(Guid projectId)
        {
            // These id-keyed lookups are built once per call and reused by both schedule queries
            // below to resolve each item's CostEstimateId.
            var directCostEstimatesById = _directCostEstimatesQueryDomainService.GetCostEstimatesById(projectId);
            var overheadCostEstimatesById = _overheadCostEstimatesQueryDomainService.GetCostEstimatesById(projectId);
            
            // Only items that have a Quantity and a resolvable estimate id contribute; an item
            // whose id is missing from the lookup is skipped rather than throwing. Several items
            // sharing one CostEstimateId each add that same estimate, so it appears once per item
            // in the combined sequence.
            var directCostEstimates = _directCostScheduleRepository.GetForRead(projectId)
                .ItemsById.Values
                .Where(i => i.Quantity.HasValue && directCostEstimatesById.ContainsKey(i.CostEstimateId))
                .Select(i => directCostEstimatesById[i.CostEstimateId])
                .ToArray();

            // Same filtering as the direct items, applied to the overhead schedule and its own
            // lookup.
            var overheadCostEstimates = _overheadCostScheduleRepository.GetForRead(projectId)
                .ItemsById.Values
                .Where(i => i.Quantity.HasValue && overheadCostEstimatesById.ContainsKey(i.CostEstimateId))
                .Select(i => overheadCostEstimatesById[i.CostEstimateId])
                .ToArray();

            // Every quoter of every comparison contributes its independent estimate. The estimate
            // is converted with ToEntity and cast to IUpdatableCostEstimate so it can share one
            // sequence with the other sources. No quantity filter applies here.
            var quotationComparisonCostEstimates = _quotationComparisonControllerService.GetForRead(projectId)
                .SelectMany(comparison => comparison.QuoterList
                    .Quoters.Select(quoter => (IUpdatableCostEstimate) quoter.IndependentCostEstimate.ToEntity())
                ).ToArray();

            // Each template in each matrix's template list adds its estimate, whatever the
            // quantity.
            var matricesCostEstimates = _matricesRepository.GetForRead(projectId)
                .ItemsById.Values
                .SelectMany(matrix => matrix.MatrixCostEstimateTemplateList.Items.Select(template => template.CostEstimate)
                ).ToArray();

            // Only resources of type IGroupResource are taken; other resource kinds add nothing to
            // the tag sources.
            var groupResourceCostEstimates = _resourceScheduleRepository.GetForRead(projectId)
                .GetResourcesOfType<IGroupResource>()
                .Select(resource => resource.CostEstimate)
                .ToArray();

            // The five arrays are concatenated in a fixed order and passed as one sequence. The
            // extractor's result goes into TagsCount unchanged.
            var tagsCount = _tagsExtractorDomainService.GetTags(directCostEstimates
                .Concat(overheadCostEstimates)
                .Concat(quotationComparisonCostEstimates)
                .Concat(matricesCostEstimates)
                .Concat(groupResourceCostEstimates)
            );
            
            return new GetTagsResponse()
            {
                TagsInfo = new TagsInfoDto()
                {
                    TagsCount = tagsCount,
                }
            };
        }
    }
}
