/*
 * Holds the allocation totals for one code: resource usage, amounts per resource type, carbon
 * factor usage, and usage, income and escalation values per schedule item. The two shorter
 * constructors start every collection empty, except the escalation map. The full constructor
 * stores the objects it is given as they are, so they stay shared with the caller. Income is not
 * stored; it is summed from IncomePerScheduleItem each time it is read. Protobuf-net serializes
 * the class through CodeAllocationResultSurrogate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate
{
    [ProtoContract(Surrogate = typeof(CodeAllocationResultSurrogate))]
    public class CodeAllocationResult : ICodeAllocationResult
    {
        /// <summary>
        /// Starts empty here, but the full constructor replaces it with whatever dictionary it is
        /// passed.
        /// </summary>
        public Dictionary<Guid, decimal> CarbonFactorUsage { get; set; } = new();

        public CodeAllocationResult()
        {
            ResourceUsage = new ResourceUsage();
            ResourceTypeAmount = new Dictionary<ResourceType, decimal>();
            ScheduleItemResourceUsage = new Dictionary<Guid, ResourceUsage>();
            IncomePerScheduleItem = new Dictionary<Guid, decimal>();
            // Each type in NonGroupResourceTypes starts at zero, so looking up a listed type finds
            // 0 instead of throwing KeyNotFoundException; types outside that list are absent.
            EscalationValuePerResourceType = CommonConstants.NonGroupResourceTypes.ToDictionary(k => k, v => decimal.Zero);
        }

        public CodeAllocationResult(Guid codeId)
        {
            CodeId = codeId;
            ResourceUsage = new ResourceUsage();
            ResourceTypeAmount = new Dictionary<ResourceType, decimal>();
            ScheduleItemResourceUsage = new Dictionary<Guid, ResourceUsage>();
            IncomePerScheduleItem = new Dictionary<Guid, decimal>();
            EscalationValuePerResourceType = CommonConstants.NonGroupResourceTypes.ToDictionary(k => k, v => decimal.Zero);
        }

        public CodeAllocationResult(
            Guid codeId,
            ResourceUsage resourceUsage,
            Dictionary<ResourceType, decimal> resourceTypeAmount,
            Dictionary<Guid, decimal> carbonFactorUsage,
            IDictionary<Guid, ResourceUsage> scheduleItemResourceUsage,
            IDictionary<Guid, decimal> incomePerScheduleItem,
            IDictionary<ResourceType, decimal> escalationValuePerResourceType)
        {
            // There are no copies and no null checks, so later changes through the caller's
            // references show up in this result.
            CodeId = codeId;
            ResourceUsage = resourceUsage;
            ResourceTypeAmount = resourceTypeAmount;
            CarbonFactorUsage = carbonFactorUsage;
            IncomePerScheduleItem = incomePerScheduleItem;
            ScheduleItemResourceUsage = scheduleItemResourceUsage;
            EscalationValuePerResourceType = escalationValuePerResourceType;
        }

        public Guid CodeId { get; set; }
        /// <summary>
        /// The private setter means that after construction the usage can only change in place, for
        /// example through AddQuantity.
        /// </summary>
        public ResourceUsage ResourceUsage { get; private set; }
        public Dictionary<ResourceType, decimal> ResourceTypeAmount { get; set; }

        /// <summary>
        /// An empty dictionary gives 0; for items {A: 100, B: 50} the result is 150.
        /// </summary>
        public decimal Income => IncomePerScheduleItem.Sum(i => i.Value);
        public IDictionary<Guid, ResourceUsage> ScheduleItemResourceUsage { get; set; }
        public IDictionary<Guid, decimal> IncomePerScheduleItem { get; private set; }
        
        public IDictionary<ResourceType, decimal> EscalationValuePerResourceType { get; private set; }
    }
}
