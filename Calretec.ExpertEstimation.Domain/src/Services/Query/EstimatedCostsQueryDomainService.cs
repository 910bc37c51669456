/*
 * Assembles the estimated-costs view of one project for callers. The constructor stores the
 * repositories and domain services it reads from. GetProjectCosts loads the estimated costs, the
 * direct cost schedule and its calculation results, the overhead calculation results, the resource
 * schedule and its calculation results, and the tax properties, all for the project id in the
 * request. From these it builds base resource results, tax-adjusted provisional sum items and
 * resource folder DTOs, and packs them with usage figures and totals into one EstimatedCostsDto
 * wrapped in a response.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.Dtos.ProjectSummary;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    /// <summary>
    /// Holds the query services for estimated costs.
    /// </summary>
    public class EstimatedCostsQueryDomainService : DomainService, IEstimatedCostsQueryDomainService
    {
        /// <summary>
        /// Supplies the tax settings, the inclusive-of-tax flag and the sales tax rate, used to net
        /// provisional sums.
        /// </summary>
        private readonly IProjectPropertiesDomainService _projectPropertiesDomainService;
        private readonly IEstimatedCostsRepository _estimatedCostsRepository;

        private readonly IResourceScheduleRepository _resourceScheduleRepository;

        /// <summary>
        /// Source of per-resource calculation results; only those implementing
        /// IBaseResourceCalculationResult reach the response.
        /// </summary>
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;

        /// <summary>
        /// Read for its items' provisional sums; the provisional sum total comes from the
        /// calculation results repository instead.
        /// </summary>
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;

        private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;

        /// <summary>
        /// Only the ResourceUsage of its results is used.
        /// </summary>
        private readonly IOverheadCostScheduleCalculationResultsRepository _overheadCostScheduleCalculationResultsRepository;

        /// <summary>
        /// Turns the resource schedule's category folders into DTOs for the given project.
        /// </summary>
        private readonly IResourceDtoDomainService _resourceDtoDomainService;

        /// <summary>
        /// Initializes a new instance of the <see cref="EstimatedCostsQueryDomainService"/> class.
        /// </summary>
        /// <param name="projectPropertiesDomainService">The project properties connection domain service.</param>
        /// <param name="estimatedCostsRepository">The estimated costs repository.</param>
        /// <param name="resourceScheduleRepository">The resource schedule repository.</param>
        /// <param name="resourceScheduleCalculationResultsRepository">The resource schedule calculation results repository.</param>
        /// <param name="directCostScheduleRepository">The direct cost schedules repository.</param>
        /// <param name="directCostScheduleCalculationResultsRepository">The direct cost schedule calculation results repository.</param>
        /// <param name="overheadCostScheduleCalculationResultsRepository">The overhead cost schedule calculation results repository.</param>
        /// <param name="resourceDtoDomainService">The resource dto domain service.</param>
        public EstimatedCostsQueryDomainService(
            IProjectPropertiesDomainService projectPropertiesDomainService,
            IEstimatedCostsRepository estimatedCostsRepository,
            IResourceScheduleRepository resourceScheduleRepository,
            IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository,
            IDirectCostScheduleRepository directCostScheduleRepository,
            IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
            IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository,
            IResourceDtoDomainService resourceDtoDomainService)
        {
            // Each dependency is stored as given and used only inside GetProjectCosts.
            _projectPropertiesDomainService = projectPropertiesDomainService;
            _estimatedCostsRepository = estimatedCostsRepository;
            _resourceScheduleRepository = resourceScheduleRepository;
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
            _directCostScheduleRepository = directCostScheduleRepository;
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
            _overheadCostScheduleCalculationResultsRepository = overheadCostScheduleCalculationResultsRepository;
            _resourceDtoDomainService = resourceDtoDomainService;
        }

        /// <summary>
        /// Gets the project estimated costs.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>The project costs.</returns>
        public GetEstimatedCostsResponse GetProjectCosts(RequestBase<GetEstimatedCostsRequest> request)
        {
            // Every read below uses this one id, so all parts of the response describe the same
            // project.
            Guid projectId = request.Request.ProjectId;
            var estimatedCosts = _estimatedCostsRepository.GetForRead(projectId);
            var directCostScheduleItems = _directCostScheduleRepository.GetForRead(projectId);
            var directCostScheduleCalculationResults = _directCostScheduleCalculationResultsRepository.GetForRead(projectId);
            var overheadCostScheduleCalculationResults = _overheadCostScheduleCalculationResultsRepository.GetForRead(projectId);
            // Read once before the provisional sum projection, so every item is netted with the
            // same flag and rate.
            ProjectPropertiesTaxInformationDto taxInformation = _projectPropertiesDomainService.GetTaxInformationProperties(projectId);

            var calcResults = _resourceScheduleCalculationResultsRepository.GetForRead(projectId);

            // OfType both filters and casts: results of other kinds in ItemsById are dropped, and
            // each remaining one is mapped through BaseResourceResultDto.ForBaseResource.
            var baseResourceCalculationResults = calcResults.ItemsById.Values
                .OfType<IBaseResourceCalculationResult>()
                .Select(BaseResourceResultDto.ForBaseResource)
                .ToList();

            // Only items whose ProvisionalSum has a value become DTOs; items without one are
            // skipped.
            var provisionalSumItems = directCostScheduleItems.ItemsById.Values
                .Where(i => i.ProvisionalSum.HasValue)
                .Select(i =>
                {
                    // When entered values include tax, ProvisionalSum is divided by one plus the
                    // rate to give the net amount. For example, an entered 120 at a rate of 0.2
                    // gives 120 / 1.2 = 100, while EnteredProvisionalSum keeps 120. Otherwise both
                    // fields hold the entered value.
                    var provisionalSumItem = new ProvisionalSumItemDto
                    {
                        Id = i.Id,
                        LineNumber = i.LineNumber,
                        Unit = i.Unit,
                        Description = i.Description,
                        ItemNumber = i.ItemNumber,
                        ProvisionalSum = taxInformation.ProvisionalSumValuesAreInclusiveOfTax
                            ? i.ProvisionalSum / (1M + taxInformation.SalesTaxRate)
                            : i.ProvisionalSum,
                        EnteredProvisionalSum = i.ProvisionalSum,
                    };

                    return provisionalSumItem;
                })
                .ToList();

            // The resource schedule is loaded only for its category folders.
            var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId);
            var folders = resourceSchedule.CategoryFolders;

            // ProvisionalSumsTotal is taken from the direct cost calculation results and is not
            // recomputed from the netted item values above. Direct and overhead resource usage are
            // passed through unchanged.
            var estimatedCostsDto = new EstimatedCostsDto
            {
                ProjectEstimatedCosts = estimatedCosts.ProjectEstimatedCosts.ToDto(),
                BaseResourceCalculationResults = baseResourceCalculationResults,
                ProvisionalSumsTotal = directCostScheduleCalculationResults.ProvisionalSumTotal,
                ProvisionalSumItems = provisionalSumItems,
                ResourceFolders = _resourceDtoDomainService.ToDtos(projectId, folders).ToList(),
                DirectResourceUsage = directCostScheduleCalculationResults.ResourceUsage,
                OverheadResourceUsage = overheadCostScheduleCalculationResults.ResourceUsage,
            };

            // The DTO is wrapped in a response object, which is the shape the interface returns.
            var response = new GetEstimatedCostsResponse
            {
                EstimatedCosts = estimatedCostsDto,
            };

            return response;
        }
    }
}
