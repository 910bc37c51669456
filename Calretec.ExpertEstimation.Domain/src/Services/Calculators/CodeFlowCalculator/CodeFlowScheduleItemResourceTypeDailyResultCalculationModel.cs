/*
 * Holds, for one resource type, the value and the cost per resource id that
 * CodeFlowDailyResultCalculationModel adds into. Both maps start empty. This class has no locking
 * of its own, and the model in this document writes to the maps only under its locks.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeFlowCalculator
{
    public class CodeFlowScheduleItemResourceTypeDailyResultCalculationModel : ICodeFlowScheduleItemResourceTypeDailyResultCalculationModel
    {
        public CodeFlowScheduleItemResourceTypeDailyResultCalculationModel(ResourceType resourceType)
        {
            ResourceType = resourceType;
            ResourceValueByResourceId = new Dictionary<Guid, decimal>();
            CostResourceValueByResourceId = new Dictionary<Guid, decimal>();
        }

        public ResourceType ResourceType { get; }

        public IDictionary<Guid, decimal> ResourceValueByResourceId { get; }

        public IDictionary<Guid, decimal> CostResourceValueByResourceId { get; }
    }
}
