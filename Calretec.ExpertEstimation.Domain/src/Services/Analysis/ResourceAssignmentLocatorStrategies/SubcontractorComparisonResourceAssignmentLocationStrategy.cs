/*
 * Lists every place a project's subcontractor comparisons refer to a resource, at three levels.
 * The levels are comparison items, each subcontractor's own cost estimate, and each subcontractor
 * item's cost estimate. Cost estimates are fetched through the query service, with one call per
 * subcontractor and one per subcontractor item, and the results are added in the order they are
 * visited.
 */
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.CostEstimates.Query;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Enums.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ResourceAssignmentLocatorStrategies
{
  public sealed class SubcontractorComparisonResourceAssignmentLocationStrategy : ILocateResourceAssignment
  {
    private readonly ISubcontractorComparisonQueryDomainService _subcontractorComparisonQueryDomainService;

    public SubcontractorComparisonResourceAssignmentLocationStrategy(ISubcontractorComparisonQueryDomainService subcontractorComparisonQueryDomainService)
    {
      _subcontractorComparisonQueryDomainService = subcontractorComparisonQueryDomainService;
    }

    public ResourceAssignmentResultDto[] LocateResourceAssignments(Guid projectId)
    {
      var subcontractorComparisons = _subcontractorComparisonQueryDomainService.GetSubcontractorComparisons(projectId);
      var result = new List<ResourceAssignmentResultDto>();
      foreach (var comparison in subcontractorComparisons)
      {
        // Comparison items are added as they stand, each tagged with its own id and with no filter
        // on ResourceId.
        result.AddRange(comparison.Items.Select(comparisonItem => new ResourceAssignmentResultDto
        {
          ItemId = comparisonItem.Id,
          Location = ResourceAssignmentLocation.SubcontractorComparisonResource,
          ResourceId = comparisonItem.ResourceId,
        }));
        foreach (var subcontractor in comparison.Subcontractors)
        {
          // A subcontractor's own estimate entries are added before the entries from its items'
          // estimates.
          result.AddRange(this.GetSubcontractorCostEstimate(projectId, subcontractor, comparison));
          foreach (var item in subcontractor.Items)
            result.AddRange(this.GetSubcontractorItemCostEstimate(projectId, subcontractor, comparison, item));
        }
      }
      return result.ToArray();
    }

    private IEnumerable<ResourceAssignmentResultDto> GetSubcontractorItemCostEstimate(Guid projectId,
      SubcontractorDto subcontractor,
      SubcontractorComparisonDto comparison,
      SubcontractorItemDto item)
    {
      // Each call asks for one subcontractor item's estimate, identified by subcontractor,
      // comparison and item ids together.
      var subcontractorItemCostEstimateResult = _subcontractorComparisonQueryDomainService.GetSubcontractorItemCostEstimate(
        projectId,
        new GetSubcontractorItemCostEstimateRequest
        {
          SubcontractorId = subcontractor.Id,
          SubcontractorComparisonId = comparison.Id,
          SubcontractorItemId = item.Id,
        });
      var subcontractorItemCostEstimate = subcontractorItemCostEstimateResult.CostEstimate.Lines;
      // The item id used is SubcontractorComparisonItemId, which links each line back to the
      // comparison item rather than the subcontractor item; lines without a resource are dropped.
      return subcontractorItemCostEstimate
        .Where(scicel => scicel.ResourceId.HasValue)
        .Select(cel => new ResourceAssignmentResultDto
        {
          ResourceId = cel.ResourceId.Value,
          ItemId = item.SubcontractorComparisonItemId,
          Location = ResourceAssignmentLocation.SubcontractorComparisonCostEstimate,
        });
    }

    /// <summary>
    /// Unlike item-level entries, each result here uses the owning subcontractor's id as the item
    /// id.
    /// </summary>
    private IEnumerable<ResourceAssignmentResultDto> GetSubcontractorCostEstimate(Guid projectId,
      SubcontractorDto subcontractor,
      SubcontractorComparisonDto comparison)
    {
      // This runs once per subcontractor of each comparison.
      var subcontractorCostEstimateResult = _subcontractorComparisonQueryDomainService.GetSubcontractorCostEstimate(
        projectId,
        new GetSubcontractorComparisonCostEstimateRequest
        {
          SubcontractorId = subcontractor.Id,
          SubcontractorComparisonId =  comparison.Id
        });
      var subcontractorCostEstimate = subcontractorCostEstimateResult.CostEstimate.Lines;
      // Lines without a resource id are filtered out before Value is read.
      return subcontractorCostEstimate
        .Where(sccel => sccel.ResourceId.HasValue)
        .Select(sccel => new ResourceAssignmentResultDto
        {
          ResourceId = sccel.ResourceId.Value,
          ItemId = subcontractor.Id,
          Location = ResourceAssignmentLocation.SubcontractorComparisonIndependentCostEstimate,
        });
    }
  }
}
