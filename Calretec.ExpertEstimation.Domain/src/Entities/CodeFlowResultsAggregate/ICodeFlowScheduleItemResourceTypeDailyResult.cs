/*
 * Per-resource-type slice of a daily code-flow result, holding two maps from resource id to
 * decimal: one for resource values and one for cost resource values.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.CodeFlowResultsAggregate
{
    public interface ICodeFlowScheduleItemResourceTypeDailyResult : IGetPersisted
    {
        ResourceType ResourceType { get; }
        IDictionary<Guid, decimal> ResourceValueByResourceId { get; }
        IDictionary<Guid, decimal> CostResourceValueByResourceId { get; }
    }
}
