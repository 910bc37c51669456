/*
 * Turns escalation results for direct cost items into DTOs that carry escalation totals per
 * resource type. Each result gives two sets of totals, both computed with
 * summarisedResourceResults. One set comes from the escalation values of the cost estimate and the
 * other from the item total. The output holds one DTO per escalation result, in the order they are
 * enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;
using Calretec.ExpertEstimation.Dtos.Analysis.EscalationAnalysis;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public class DirectCostScheduleItemEscalationResultsDtoDomainService : DomainService,
        ICostScheduleItemEscalationResultsDtoDomainService<IDirectCostScheduleItem>
    {
        public EscalationScheduleCalculationItemResultDto[] ToDtos(Guid projectId,
            IEnumerable<IDirectCostScheduleItem> directCostItems,
            IEnumerable<IEscalationScheduleItemResult> escalationResultsByCostScheduleItemId,
            Dictionary<Guid, IResourceCalculationResultSummary> summarisedResourceResults)
        {
            var mappedResults = escalationResultsByCostScheduleItemId.Select(e =>
            {
                // The two totals come from separate value sets on the same result. So a row can
                // show different figures for the cost estimate escalation and the item total
                // escalation.
                var costEstimateResourceTypeTotals =
                    e.CostEstimateResourceEscalationValues.GetResourceTypeTotals(summarisedResourceResults);

                var itemTotalResourceTypeTotals =
                    e.ItemTotalResourceEscalationValues.GetResourceTypeTotals(summarisedResourceResults);

                // Each totals map is copied into a new Dictionary of nullable decimals, which
                // gives the DTO its own concrete instances. The DTO Id is the escalation result's
                // Id, not an id taken from directCostItems.
                return new EscalationScheduleCalculationItemResultDto
                {
                    Id = e.Id,
                    ResourceTypeCostEstimateEscalationTotals =
                        new Dictionary<Enums.ResourceType, decimal?>(costEstimateResourceTypeTotals),
                    ResourceTypeEscalationTotals =
                        new Dictionary<Enums.ResourceType, decimal?>(itemTotalResourceTypeTotals)
                };
            }).ToArray();

            return mappedResults;
        }
    }
}
