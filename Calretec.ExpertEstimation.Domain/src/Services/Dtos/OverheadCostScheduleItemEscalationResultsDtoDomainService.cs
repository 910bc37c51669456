/*
 * Converts escalation results for overhead cost schedule items into DTOs that hold escalation
 * totals per resource type. Each result yields one DTO with its id and two totals maps. Both maps
 * are built by GetResourceTypeTotals, with the summarised resource results, keyed by Guid, as the
 * lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Dtos.Analysis.EscalationAnalysis;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public class OverheadCostScheduleItemEscalationResultsDtoDomainService :
        DomainService,
        ICostScheduleItemEscalationResultsDtoDomainService<IOverheadCostScheduleItem>
    {
        public EscalationScheduleCalculationItemResultDto[] ToDtos(Guid projectId,
                                                                   IEnumerable<IOverheadCostScheduleItem>
                                                                       overheadostItems,
                                                                   IEnumerable<IEscalationScheduleItemResult>
                                                                       escalationResultsByCostScheduleItemId,
                                                                   Dictionary<Guid, IResourceCalculationResultSummary>
                                                                       summarisedResourceResults)
        {
            // One DTO is made for each escalation result, in input order; ToArray runs the
            // projection at once, so the results are enumerated a single time within this call.
            return escalationResultsByCostScheduleItemId.Select(e =>
                   {
                       // Cost estimate escalation values and item total escalation values are
                       // totalled separately, both against the same summarised resource results.
                       var resourceTypeCostEstimateEscalationTotals = e.CostEstimateResourceEscalationValues.GetResourceTypeTotals(summarisedResourceResults);
                       var resourceTypeEscalationTotals = e.ItemTotalResourceEscalationValues.GetResourceTypeTotals(summarisedResourceResults);
                       // Both totals are copied into new dictionaries, so the DTO does not hold
                       // the instances returned by GetResourceTypeTotals.
                       return new EscalationScheduleCalculationItemResultDto
                              {
                                  Id = e.Id,
                                  ResourceTypeCostEstimateEscalationTotals = new Dictionary<Enums.ResourceType, decimal?>(resourceTypeCostEstimateEscalationTotals),
                                  ResourceTypeEscalationTotals = new Dictionary<Enums.ResourceType, decimal?>(resourceTypeEscalationTotals)
                              };
                   }).ToArray();
        }
    }
}
