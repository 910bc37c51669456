/*
 * Allocation result for one code: amounts per resource type, carbon factor usage keyed by Guid,
 * total income and income per schedule item, resource usage per schedule item, and escalation
 * value per resource type.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate
{
    public interface ICodeAllocationResult : IAccumulateResourceUsage, IGetPersisted
    {
        /// <summary>
        /// CodeId, ResourceTypeAmount and ScheduleItemResourceUsage can be replaced through
        /// setters, while Income and the other maps are exposed only through getters.
        /// </summary>
        Guid CodeId { get; set; }
        Dictionary<ResourceType, decimal> ResourceTypeAmount { get; set; }
        Dictionary<Guid, decimal> CarbonFactorUsage { get; }
        decimal Income { get; }
        IDictionary<Guid, decimal> IncomePerScheduleItem { get; }
        IDictionary<Guid, ResourceUsage> ScheduleItemResourceUsage { get; set; }
        IDictionary<ResourceType, decimal> EscalationValuePerResourceType { get; }
    }
}
