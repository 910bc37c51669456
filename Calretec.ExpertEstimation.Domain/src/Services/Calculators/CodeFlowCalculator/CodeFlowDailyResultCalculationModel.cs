/*
 * Accumulates one period's code-flow totals for one code and schedule item: per-resource values
 * and cost values grouped by resource type, plus income and claim income. Each Apply method adds
 * to the existing total rather than replacing it, and marks the model as having a value. Updates
 * happen under locks so that several callers can add to the same model, and the entry for each
 * resource type is created on first use under a lock of its own.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeFlowCalculator
{
    public class CodeFlowDailyResultCalculationModel : ICodeFlowDailyResultCalculationModel
    {
        /// <summary>
        /// There is one lock per kind of total, so income, claim income, values and costs don't
        /// block each other. The value lock is shared across all resource types of this model.
        /// </summary>
        private readonly object _resourceValueByResourceIdLock = new object();
        private readonly object _resourceTypeDailyResultLock = new object();
        private readonly object _costResourceValueByResourceIdLock = new object();
        private readonly object _incomeLock = new object();
        private readonly object _claimIncomeLock = new object();

        public CodeFlowDailyResultCalculationModel(DateTime periodEndDate, int periodNumber, Guid codeId, Guid scheduleItemId)
        {
            PeriodNumber = periodNumber;
            CodeId = codeId;
            ScheduleItemId = scheduleItemId;
            PeriodEndDate = periodEndDate;
            // Starts empty, and an entry is added the first time a value or cost for that resource
            // type is applied.
            ResourceTypeDailyResultByResourceType = new Dictionary<ResourceType, ICodeFlowScheduleItemResourceTypeDailyResultCalculationModel>();
        }

        public DateTime PeriodEndDate { get; }

        public int PeriodNumber { get; }

        public Guid CodeId { get; }

        public Guid ScheduleItemId { get; }

        public IDictionary<ResourceType, ICodeFlowScheduleItemResourceTypeDailyResultCalculationModel> ResourceTypeDailyResultByResourceType { get; }

        public decimal Income { get; private set; }

        public decimal ClaimIncome { get; private set; }

        /// <summary>
        /// Adds to the running total for the resource. For example, calls with 5 and then 3 for the
        /// same resource leave 8.
        /// </summary>
        public void ApplyValueForResource(ResourceType resourceType, Guid resourceId, decimal value)
        {
            // The resource-type entry is fetched outside the value lock, and its creation is
            // guarded by its own lock instead.
            ICodeFlowScheduleItemResourceTypeDailyResultCalculationModel resourceTypeDailyResult = GetResourceTypeDailyResultForResourceType(resourceType);

            lock (_resourceValueByResourceIdLock)
            {
                decimal resourceValue = resourceTypeDailyResult.ResourceValueByResourceId.GetOrAdd(resourceId, _ => decimal.Zero);

                resourceTypeDailyResult.ResourceValueByResourceId[resourceId] = resourceValue + value;

                HasValue = true;
            }
        }

        private ICodeFlowScheduleItemResourceTypeDailyResultCalculationModel GetResourceTypeDailyResultForResourceType(ResourceType resourceType)
        {
            lock (_resourceTypeDailyResultLock)
            {
                // Creating the entry under the lock means each resource type gets one object, so
                // later calls for that type add into the same dictionaries.
                return ResourceTypeDailyResultByResourceType.GetOrAdd(resourceType, _ => new CodeFlowScheduleItemResourceTypeDailyResultCalculationModel(resourceType));
            }
        }

        public void ApplyCostValueForResource(ResourceType resourceType, Guid resourceId, decimal value)
        {
            ICodeFlowScheduleItemResourceTypeDailyResultCalculationModel resourceTypeDailyResult = GetResourceTypeDailyResultForResourceType(resourceType);

            // The cost map has a separate lock from the value map, so value and cost updates for
            // the same model can run side by side.
            lock (_costResourceValueByResourceIdLock)
            {
                decimal resourceValue = resourceTypeDailyResult.CostResourceValueByResourceId.GetOrAdd(resourceId, _ => decimal.Zero);

                resourceTypeDailyResult.CostResourceValueByResourceId[resourceId] = resourceValue + value;

                HasValue = true;
            }
        }

        public void ApplyIncome(decimal income)
        {
            lock (_incomeLock)
            {
                // Income accumulates. For example, 100 followed by -20 leaves 80.
                Income += income;

                HasValue = true;
            }
        }

        public void ApplyClaimIncome(decimal claimIncome)
        {
            lock (_claimIncomeLock)
            {
                ClaimIncome += claimIncome;

                HasValue = true;
            }
        }

        /// <summary>
        /// Becomes true after any Apply call, even one that adds zero, and never returns to false.
        /// </summary>
        public bool HasValue { get; private set; }
    }
}
