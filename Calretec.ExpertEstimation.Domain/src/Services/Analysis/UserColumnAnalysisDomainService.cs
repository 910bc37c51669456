/*
 * Builds user column analysis tables. Cost schedule items or resources are grouped by the text
 * each holds in a chosen user column, and each group adds up its item count, per resource type
 * costs, cost total, sell total and unit quantities. The schedule entry points load the direct
 * schedule, the overhead schedule or both, and pass the items to GenerateScheduleAnalysisResults,
 * which filters them and joins them to calculation, escalation and spread results. The resource
 * entry point builds report DTOs and groups them in ResourceUserDefinedColumnAnalysis. Both paths
 * send blank column values to fixed fallback groups, add those groups only when they hold items,
 * and end with CalculateTotals to set percentages.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Analysis
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Calretec.ExpertEstimation.Calculations.Calculators;
    using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
    using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
    using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
    using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;
    using Calretec.ExpertEstimation.Domain.Entities.EstimatedCostsAggregate;
    using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
    using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleCalculationResultsAggregate;
    using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
    using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
    using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
    using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
    using Calretec.ExpertEstimation.Domain.Interfaces;
    using Calretec.ExpertEstimation.Domain.Repositories;
    using Calretec.ExpertEstimation.Dtos;
    using Calretec.ExpertEstimation.Dtos.Analysis.UserColumn;
    using Calretec.ExpertEstimation.Dtos.Reports.Resources;
    using Calretec.ExpertEstimation.Enums;
    using Calretec.ExpertEstimation.Extensions;
    using Calretec.ExpertEstimation.Interfaces;

    /// <summary>
    /// Represents the DomainService for user column analysis.
    /// </summary>
    public class UserColumnAnalysisDomainService : DomainService, IUserColumnAnalysisDomainService
    {
        /// <summary>
        /// Repositories are read per call with the project Id. No state is kept between calls apart
        /// from these injected dependencies, so one instance can serve many projects.
        /// </summary>
        private readonly IProjectRepository _projectRepository;
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
        private readonly IOverheadCostScheduleCalculationResultsRepository _overheadCostScheduleCalculationResultsRepository;
        private readonly IEstimatedCostsRepository _estimatedCostsRepository;
        private readonly ISpreadResultsRepository _spreadResultsRepository;
        private readonly IEscalationItemResultsRepository _escalationItemResultsRepository;
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IResourceReportDtoDomainService _resourceReportDtoDomainService;

        /// <summary>
        /// Only stores the injected dependencies. Nothing is loaded or checked until one of the
        /// public methods runs.
        /// </summary>
        public UserColumnAnalysisDomainService(IProjectRepository projectRepository, IDirectCostScheduleRepository directCostScheduleRepository, IOverheadCostScheduleRepository overheadCostScheduleRepository, IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository, IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository, IEstimatedCostsRepository estimatedCostsRepository, ISpreadResultsRepository spreadResultsRepository, IEscalationItemResultsRepository escalationItemResultsRepository, IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository, IResourceScheduleRepository resourceScheduleRepository, IResourceReportDtoDomainService resourceReportDtoDomainService)
        {
            _projectRepository = projectRepository;
            _directCostScheduleRepository = directCostScheduleRepository;
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
            _overheadCostScheduleCalculationResultsRepository = overheadCostScheduleCalculationResultsRepository;
            _estimatedCostsRepository = estimatedCostsRepository;
            _spreadResultsRepository = spreadResultsRepository;
            _escalationItemResultsRepository = escalationItemResultsRepository;
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
            _resourceScheduleRepository = resourceScheduleRepository;
            _resourceReportDtoDomainService = resourceReportDtoDomainService;
        }

        /// <summary>
        /// Analyses only the overhead schedule. Escalation totals are added to the groups only when
        /// the request sets IncludeEscalation. An unknown user column Id makes the generator return
        /// null, which becomes an empty result list.
        /// </summary>
        public UserColumnAnalysisResponse GetOverheadUserColumnAnalysisResults(RequestBase<GetOverheadUserColumnAnalysisRequest> request)
        {
            OverheadCostSchedule overheadCostSchedule = _overheadCostScheduleRepository.GetForRead(request.Request.ProjectId);

            return new UserColumnAnalysisResponse
            {
                UserColumnAnalysisResult = new UserColumnAnalysisDto
                {
                    Results = this.GenerateScheduleAnalysisResults(request.Request.ProjectId, request.Request.UserColumnId, overheadCostSchedule.ItemsById.Values.ToArray<IOverheadCostScheduleItem>(), request.Request.IncludeEscalation) ?? new List<UserColumnAnalysisResultDto>()
                }
            };
        }

        /// <summary>
        /// The direct schedule counterpart of the overhead method. Items are passed as
        /// IDirectCostScheduleItem, so any blank column values all land in the "Other Direct Cost
        /// Items" fallback group.
        /// </summary>
        public UserColumnAnalysisResponse GetDirectUserColumnAnalysisResults(RequestBase<GetDirectUserColumnAnalysisRequest> request)
        {
            DirectCostSchedule directCostSchedule = _directCostScheduleRepository.GetForRead(request.Request.ProjectId);

            return new UserColumnAnalysisResponse
            {
                UserColumnAnalysisResult = new UserColumnAnalysisDto
                {
                    Results = this.GenerateScheduleAnalysisResults(request.Request.ProjectId, request.Request.UserColumnId, directCostSchedule.ItemsById.Values.ToArray<IDirectCostScheduleItem>(), request.Request.IncludeEscalation)  ?? new List<UserColumnAnalysisResultDto>()
                }
            };
        }
        /// <summary>
        /// Resource analysis also reports whether a spread has been run, because resource groups
        /// take their costs from report DTOs rather than from spread sell values.
        /// </summary>
        public UserColumnAnalysisResponse GetResourceUserColumnAnalysisResults(Guid projectId, Guid userColumnId)
        {
            var spreadResults = _spreadResultsRepository.GetForRead(projectId);
            var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId);
            return new UserColumnAnalysisResponse
            {
                UserColumnAnalysisResult = new UserColumnAnalysisDto
                {
                    HasSpreadBeenPerformed = spreadResults.ProjectSpreadResult.HasSpreadCalculationBeenPerformed,
                    Results = GenerateResourceAnalysisResults(projectId, userColumnId, resourceSchedule.ItemsById.Values)
                }
            };
        }
        
        /// <summary>
        /// Combines direct and overhead items into one analysis and never includes escalation.
        /// Blank values are still split into the two fallback groups by each item's runtime type.
        /// </summary>
        public UserColumnAnalysisResponse GetScheduleUserColumnAnalysisResults(RequestBase<GetUserColumnAnalysisRequest> request)
        {
            var projectId = request.Request.ProjectId;
            var userColumnId = request.Request.UserColumnId;
            SpreadResults spreadResults = _spreadResultsRepository.GetForRead(projectId);
            DirectCostSchedule directCostSchedule = _directCostScheduleRepository.GetForRead(projectId);
            OverheadCostSchedule overheadCostSchedule = _overheadCostScheduleRepository.GetForRead(projectId);
            // OfType converts the direct items to ICostScheduleItem so they can be joined with the
            // overhead items into one array for the generic generator.
            var allItems = directCostSchedule.ItemsById.Values.OfType<ICostScheduleItem>()
                .Concat(overheadCostSchedule.ItemsById.Values)
                .ToArray();
            
            return new UserColumnAnalysisResponse
            {
                UserColumnAnalysisResult = new UserColumnAnalysisDto
                {
                    HasSpreadBeenPerformed = spreadResults.ProjectSpreadResult.HasSpreadCalculationBeenPerformed,
                    Results = this.GenerateScheduleAnalysisResults(projectId,
                            userColumnId, allItems,
                            includeEscalation: false) ?? new List<UserColumnAnalysisResultDto>()
                }
            };
        }

        /// <summary>
        /// Returns null when the project has no schedule user column with the given Id. All callers
        /// replace null with an empty list. Calculation, escalation, estimated cost, spread and
        /// project data are all read for the same projectId.
        /// </summary>
        private List<UserColumnAnalysisResultDto> GenerateScheduleAnalysisResults<TCostScheduleItemType>(Guid projectId, Guid userColumnId, TCostScheduleItemType[] allCostScheduleItems, bool includeEscalation = false) where TCostScheduleItemType : ICostScheduleItem
        {
            // The full array is passed along with each item so IncludeItemInAnalysis can find that
            // item's parent. This means the parent test uses unfiltered items.
            TCostScheduleItemType[] costScheduleItemsForAnalysis = allCostScheduleItems.Where(i => IncludeItemInAnalysis(i, allCostScheduleItems)).ToArray();
            DirectCostScheduleCalculationResults directCostCalculationResults = _directCostScheduleCalculationResultsRepository.GetForRead(projectId);
            OverheadCostScheduleCalculationResults overheadCostCalculationResults = _overheadCostScheduleCalculationResultsRepository.GetForRead(projectId);
            var escalationItemResults = _escalationItemResultsRepository.GetForRead(projectId);
            // Stays empty unless escalation is requested, so the later lookup finds nothing and no
            // escalation is added.
            Dictionary<Guid, IDictionary<ResourceType, decimal?>> escalatedResources = new();
            Dictionary<Guid, ICostScheduleItemCalculationResult>? costScheduleItemResultsById;
            if (includeEscalation)
            {
                var resourceCalculationResults = _resourceScheduleCalculationResultsRepository.GetForRead(projectId);
                var resourceResultList = resourceCalculationResults.ItemsById.Values;
                // Resource calculation results are viewed as summaries keyed by Id, which
                // GetResourceTypeTotals uses to split escalation values by resource type.
                var summarizedResourceResults = resourceResultList.ToDictionaryWithCapacity(k => k.Id, v => v as IResourceCalculationResultSummary);

                // First of all escalate all the resource level stuff
                if (escalationItemResults != null)
                {
                    // Each escalation item becomes a table of totals per resource type, keyed by
                    // the escalation item Id. That Id is later looked up with the cost schedule
                    // item's Id.
                    escalatedResources.ReplaceWith(escalationItemResults.ItemsById.Values.ToDictionaryWithCapacity(
                        i => i.Id,
                        i => i.CostEstimateResourceEscalationValues.GetResourceTypeTotals(summarizedResourceResults)));
                }
            }
            // Direct and overhead calculation results share one lookup, so a mixed item array
            // needs only one TryGetValue per item.
            costScheduleItemResultsById = directCostCalculationResults.ItemsById.Values.OfType<ICostScheduleItemCalculationResult>()
                .Concat(overheadCostCalculationResults.ItemsById.Values)
                .ToDictionaryWithCapacity(r => r.Id);
            
            var estimatedCosts = _estimatedCostsRepository.GetForRead(projectId);
            var spreadResults = _spreadResultsRepository.GetForRead(projectId);
            // Sell values come only from the direct cost schedule item spread results. An item
            // whose Id has no entry here adds nothing to SellTotal.
            var costScheduleItemSpreadResults = spreadResults.ProjectSpreadResult.DirectCostScheduleItemSpreadResultsById;
            
            // SingleOrDefault throws if more than one schedule user column has this Id, and
            // returns null when none has it.
            var userColumn = _projectRepository.GetForRead(projectId).ProjectUserColumns.ScheduleUserColumns
                .SingleOrDefault(uc => uc.Id == userColumnId);
            if (userColumn == null)
            {
                return null;
            }

            // Groups are keyed by the calvetro column text, so matching is case-sensitive and "A" and
            // "A " form separate groups.
            var results = new Dictionary<string, UserColumnAnalysisResultDto>();
            // Fallback groups are created ahead of time but added to the output only if at least
            // one item lands in them.
            var userColumnMissingFromDirectCostAnalysisResult = new UserColumnAnalysisResultDto
            {
                Value = "Other Direct Cost Items"
            };
            var userColumnMissingFromOverheadCostAnalysisResult = new UserColumnAnalysisResultDto
            {
                Value = "Other Overhead Cost Items"
            };
            // An item with no calculation result is still counted and can still get sell and
            // escalation values. Only items whose result marks them as effectively excluded or as
            // a summation are skipped.
            foreach (var costScheduleItem in costScheduleItemsForAnalysis)
            {
                ICostScheduleItemCalculationResult costScheduleItemResult = null;
                if (costScheduleItemResultsById.TryGetValue(costScheduleItem.Id, out var result))
                {
                    costScheduleItemResult = result;
                    // Skipping summation results keeps their children's costs from being counted
                    // twice in the same group.
                    if (costScheduleItemResult.IsEffectivelyExcluded || costScheduleItemResult.IsSummation)
                    {
                        continue;
                    }
                }

                IDictionary<ResourceType, decimal?> escalatedResourceValue = null;
                if (escalatedResources.TryGetValue(costScheduleItem.Id, out var escalatedResource))
                {
                    escalatedResourceValue = escalatedResource;
                }
                var userColumnValue = costScheduleItem.UserColumnValues[userColumn.Id];

                // Whitespace-only values count as blank and go to a fallback group instead of
                // becoming a group of their own.
                if (userColumnValue.IsNotNullOrWhiteSpace())
                {
                    if (!results.ContainsKey(userColumnValue))
                    {
                        var analysisResult = new UserColumnAnalysisResultDto
                        {
                            Value = userColumnValue
                        };
                        results.Add(userColumnValue, analysisResult);
                    }

                    // Several items with the same text add into one shared DTO. For example, two
                    // items tagged "Civil" with cost totals of 100 and 40 give a "Civil" group
                    // with ItemCount 2 and CostTotal 140.
                    PopulateScheduleAnalysisResult(results[userColumnValue], costScheduleItemResult, costScheduleItemSpreadResults, costScheduleItem, escalatedResourceValue);
                }
                else
                {
                    // The runtime type decides the fallback group: any item that is not an
                    // IDirectCostScheduleItem counts as overhead.
                    var analysisResultToUse = costScheduleItem is IDirectCostScheduleItem ? userColumnMissingFromDirectCostAnalysisResult : userColumnMissingFromOverheadCostAnalysisResult;
                    PopulateScheduleAnalysisResult(analysisResultToUse, costScheduleItemResult, costScheduleItemSpreadResults, costScheduleItem, escalatedResourceValue);
                }
            }

            // Named groups come first, then the direct fallback group, then the overhead one.
            // Percentages are set only after every group is complete.
            var costScheduleItemAnalysisResults = new List<UserColumnAnalysisResultDto>(results.Values);
            if (userColumnMissingFromDirectCostAnalysisResult.ItemCount > 0M)
            {
                costScheduleItemAnalysisResults.Add(userColumnMissingFromDirectCostAnalysisResult);
            }

            if (userColumnMissingFromOverheadCostAnalysisResult.ItemCount > 0M)
            {
                costScheduleItemAnalysisResults.Add(userColumnMissingFromOverheadCostAnalysisResult);
            }

            CalculateTotals(estimatedCosts, spreadResults, costScheduleItemAnalysisResults);

            return costScheduleItemAnalysisResults;
        }

        /// <summary>
        /// An item counts when its type is Contributing, its state is Finished or Check or its mode
        /// is Standard, it is not excluded from the project, and it is not a non-contributing
        /// formula. A null item is never included.
        /// </summary>
        private bool IncludeItemInAnalysis<TCostScheduleItemType>(TCostScheduleItemType item, IEnumerable<TCostScheduleItemType> items) where TCostScheduleItemType : ICostScheduleItem
        {
            if (item == null)
            {
                return false;
            }

            var contributingItemStates = new[] { CostScheduleItemState.Finished, CostScheduleItemState.Check };
            Func<ICostScheduleItem, bool> contributingItem = csi => csi.ItemType == CostScheduleItemType.Contributing
                                                                    && (contributingItemStates.Contains(csi.ItemState) || csi.Mode == CostScheduleItemMode.Standard)
                                                                    && !csi.ExcludedFromProject
                                                                    && !csi.IsNonContributingFormula;
            bool result = contributingItem(item);
            // Only the direct parent is tested, with the same contributing rules. A grandparent's
            // state has no effect. The parent is found by a linear scan of the items.
            if (item.EffectiveParentId != Guid.Empty)
            {
                // Check the parent (The child might be a summation/formula).
                var parent = items.FirstOrDefault(i => i.Id == item.EffectiveParentId);
                return result && contributingItem(parent);
            }

            return result;
        }

        /// <summary>
        /// Percentages are stored as fractions, not multiplied by 100. For example, a CostTotal of
        /// 250 against a direct plus overhead total of 1000 gives a PercentOfCost of 0.25. When a
        /// project total is zero, the matching percentage is not assigned.
        /// </summary>
        private static void CalculateTotals(EstimatedCosts estimatedCosts, SpreadResults spreadResults, IEnumerable<UserColumnAnalysisResultDto> results)
        {
            var totalCost = estimatedCosts.ProjectEstimatedCosts.DirectTotal + estimatedCosts.ProjectEstimatedCosts.OverheadTotal;
            var totalSell = spreadResults.ProjectSpreadResult.SellTotal.GetValueOrDefault();

            foreach (var result in results)
            {
                if (totalCost != 0M)
                {
                    result.PercentOfCost = result.CostTotal / totalCost;
                }

                if (totalSell != 0M)
                {
                    result.PercentOfSell = result.SellTotal / totalSell;
                }
            }
        }

        /// <summary>
        /// Adds one item to a group. Values missing on the item's side count as zero through
        /// GetValueOrDefault, so a null result or missing escalation still increments ItemCount
        /// without changing the money totals.
        /// </summary>
        private static void PopulateScheduleAnalysisResult(UserColumnAnalysisResultDto result, ICostScheduleItemCalculationResult costScheduleItemResult, IDictionary<Guid, IDirectCostScheduleItemSpreadResult> costScheduleItemSpreadResults, ICostScheduleItem costScheduleItem, IDictionary<ResourceType, decimal?> escalatedResourceValue)
        {
            result.ItemCount++;

            if (costScheduleItemResult != null)
            {
                // The five resource type indexers require every one of these keys to be present in
                // the result's totals.
                result.Labour += costScheduleItemResult.ResourceTypeCostEstimateTotals[ResourceType.Labour].GetValueOrDefault();
                result.Material += costScheduleItemResult.ResourceTypeCostEstimateTotals[ResourceType.Material].GetValueOrDefault();
                result.Plant += costScheduleItemResult.ResourceTypeCostEstimateTotals[ResourceType.Plant].GetValueOrDefault();
                result.Subcontract += costScheduleItemResult.ResourceTypeCostEstimateTotals[ResourceType.Subcontract].GetValueOrDefault();
                result.Other += costScheduleItemResult.ResourceTypeCostEstimateTotals[ResourceType.Other].GetValueOrDefault();

                result.CostTotal += costScheduleItemResult.CostEstimateEstimatedTotal.GetValueOrDefault();

                // Unit quantities from all items in the group are merged into one lookup on the
                // DTO.
                result.UnitQuantities.MergeDecimalLookups(costScheduleItemResult.CostEstimateResourceUsage.UnitQuantities);
            }

            if (escalatedResourceValue != null)
            {
                result.Labour += escalatedResourceValue[ResourceType.Labour].GetValueOrDefault();
                result.Material += escalatedResourceValue[ResourceType.Material].GetValueOrDefault();
                result.Plant += escalatedResourceValue[ResourceType.Plant].GetValueOrDefault();
                result.Subcontract += escalatedResourceValue[ResourceType.Subcontract].GetValueOrDefault();
                result.Other += escalatedResourceValue[ResourceType.Other].GetValueOrDefault();

                // CostTotal takes the sum of every entry in the escalation table. Sum ignores null
                // values, so a table such as Labour 10, Material null, Plant 5 adds 15. The
                // escalated amounts are added on top of the item's own estimated total.
                result.CostTotal += escalatedResourceValue.Sum(i => i.Value).GetValueOrDefault();
            }

            if (costScheduleItemSpreadResults.TryGetValue(costScheduleItem.Id, out var costScheduleItemSpreadResult))
            {
                result.SellTotal += costScheduleItemSpreadResult.SellTotal.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Unlike the schedule path, an unknown resource user column returns an empty list, not
        /// null.
        /// </summary>
        private List<UserColumnAnalysisResultDto>? GenerateResourceAnalysisResults(Guid projectId, Guid userColumnId, IEnumerable<IResource> resources)
        {
            var userColumn = _projectRepository.GetForRead(projectId).ProjectUserColumns.ResourceUserColumns
                .SingleOrDefault(column => column.Id == userColumnId);
            if (userColumn == null)
            {
                return new List<UserColumnAnalysisResultDto>();
            }

            var baseResourceResults = _resourceScheduleCalculationResultsRepository.GetForRead(projectId);
            var baseResources = baseResourceResults.ItemsById.Values.OfType<IBaseResourceCalculationResult>();
            // The calculator is built from the base resource results only. It is passed to the DTO
            // service, which uses it to work out each resource's project usage.
            var resourceUsageCalculator = new ResourceUsageCalculator(baseResources);

            var resourceReportDtos = _resourceReportDtoDomainService.CreateDtos(projectId, resources, baseResourceResults.ItemsById.Values, resourceUsageCalculator);
            var otherResourceAnalysisResult = new UserColumnAnalysisResultDto
            {
                Value = "Other Resources"
            };
            // The fallback group is filled by reference inside the analysis, so its ItemCount is
            // known only after this call returns.
            var analysisResults = ResourceUserDefinedColumnAnalysis(userColumn, resourceReportDtos, otherResourceAnalysisResult, baseResourceResults.ItemsById.Values.ToArray());

            return GetResourceUserColumnAnalysisResults(projectId, analysisResults, otherResourceAnalysisResult);
        }

        /// <summary>
        /// Group resources are skipped so that only individual resources are counted. Every other
        /// DTO's ResourceId must appear among the calculation results, because the lookup uses the
        /// indexer rather than TryGetValue.
        /// </summary>
        private static Dictionary<string, UserColumnAnalysisResultDto> ResourceUserDefinedColumnAnalysis(UserColumn userColumn, ResourceForReportDto[] resourceReportDtos, UserColumnAnalysisResultDto otherResourceAnalysisResult, IResourceCalculationResult[] resourceResults)
        {
            var resourceCalculationResultsLookup = resourceResults.ToDictionaryWithCapacity(item => item.Id);
            
            var results = new Dictionary<string, UserColumnAnalysisResultDto>();
            foreach (var resourceReportDto in resourceReportDtos)
            {
                if (resourceReportDto.IsGroupResource)
                {
                    continue;
                }

                var userColumnValue = resourceReportDto.UserDefinedColumns[userColumn.Id];
                var analysisResult = GetOrAddAnalysisResultsDto(results, otherResourceAnalysisResult, userColumnValue);
                var resourceResult = resourceCalculationResultsLookup[resourceReportDto.ResourceId];
                PopulateResourceUserDefinedColumnAnalysisResult(analysisResult, resourceResult, resourceReportDto.ValueInProject, resourceReportDto.UseInProject);
            }
            return results;
        }

        /// <summary>
        /// The resource is always counted and its unit quantities merged, with useInProject (zero
        /// when null) passed along. Cost figures are added only when valueInProject has a value.
        /// For example, a Plant resource worth 300 adds 300 to Plant and 300 to CostTotal.
        /// </summary>
        private static void PopulateResourceUserDefinedColumnAnalysisResult(UserColumnAnalysisResultDto analysisResult,
            IResourceCalculationResult resourceResult, decimal? valueInProject, decimal? useInProject)
        {
            analysisResult.ItemCount++;
            analysisResult.UnitQuantities.MergeDecimalLookups(resourceResult.ResourceUsage.UnitQuantities, useInProject.GetValueOrDefault());

            if (!valueInProject.HasValue)
            {
                return;
            }
            
            // A resource type other than these five adds nothing to any type column but still adds
            // to CostTotal below.
            switch (resourceResult.ResourceType)
            {
                case ResourceType.Labour:
                    analysisResult.Labour += valueInProject.Value;
                    break;
                case ResourceType.Plant:
                    analysisResult.Plant += valueInProject.Value;
                    break;
                case ResourceType.Subcontract:
                    analysisResult.Subcontract += valueInProject.Value;
                    break;
                case ResourceType.Material:
                    analysisResult.Material += valueInProject.Value;
                    break;
                case ResourceType.Other:
                    analysisResult.Other += valueInProject.Value;
                    break;
            }

            // The cost total is taken from the same project value, so the type columns and
            // CostTotal agree for the five listed types.
            analysisResult.CostTotal += valueInProject.Value;
        }

        private static UserColumnAnalysisResultDto GetOrAddAnalysisResultsDto(Dictionary<string, UserColumnAnalysisResultDto> analysisResults, UserColumnAnalysisResultDto otherResourceAnalysisResult, string userColumnValue)
        {
            // Blank or whitespace-only values go to the shared "Other Resources" bucket. Any other
            // value gets its own group, created the first time that calvetro text appears.
            return userColumnValue.IsNullOrWhiteSpace() ? otherResourceAnalysisResult : analysisResults.GetOrAdd(userColumnValue, item => new UserColumnAnalysisResultDto { Value = item });
        }

        /// <summary>
        /// Resource groups never add to SellTotal in this path, so PercentOfSell is based on
        /// whatever SellTotal the DTO already holds. PercentOfCost still uses the direct plus
        /// overhead estimated total.
        /// </summary>
        private List<UserColumnAnalysisResultDto> GetResourceUserColumnAnalysisResults(Guid projectId, Dictionary<string, UserColumnAnalysisResultDto> analysisResults, UserColumnAnalysisResultDto otherResourceAnalysisResult)
        {
            var resourceUserColumnAnalysisResults = new List<UserColumnAnalysisResultDto>(analysisResults.Values);
            // "Other Resources" goes last, and only if some resource with a blank value was
            // counted into it.
            if (otherResourceAnalysisResult.ItemCount > 0M)
            {
                resourceUserColumnAnalysisResults.Add(otherResourceAnalysisResult);
            }
            var estimatedCosts = _estimatedCostsRepository.GetForRead(projectId);
            var spreadResults = _spreadResultsRepository.GetForRead(projectId);
            
            CalculateTotals(estimatedCosts, spreadResults, resourceUserColumnAnalysisResults);
            
            return resourceUserColumnAnalysisResults;
        }
    }
}
