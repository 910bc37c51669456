using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Extensions
{
    public static class CashFlowCalculationExtensions
    {
        /// <summary>
        /// Gets whether the schedule is using resource usages, and if escalation is enabled to decide whether the backing
        /// value should use the cash flow max or rounded
        /// </summary>
        /// <param name="isEscalationEnabled">If escalation is enabled on the schedule</param>
        /// <returns>The calculation type to fetch</returns>
        public static ScheduledCalculationType GetCashFlowResourceUsageCalculationType(bool isEscalationEnabled)
        {
            // With escalation enabled the pre-escalation resource usage is the backing value to
            // fetch; otherwise the plain cash-flow resource usage is used.
            return isEscalationEnabled ? ScheduledCalculationType.PreEscalationCashFlowResourceUsage : ScheduledCalculationType.CashFlowResourceUsage;
        }

        /// <param name="scheduledTypes">The scheduled types e.g. for a cash flow schedule </param>
        /// <param name="isEscalationEnabled">If escalation is enabled to check if it contains the applicable backing values (max vs rounded)</param>
        /// <returns>Whether the schedule content can fetch resource usages</returns>
        public static bool ContainsCashFlowResourceUsage(
            this IEnumerable<ScheduledCalculationType> scheduledTypes, 
            bool isEscalationEnabled)
        {
            // The helper above picks the type, keeping this check and the one below in step with
            // each other.
            var cashFlowResourceUsageCalculationType = GetCashFlowResourceUsageCalculationType(isEscalationEnabled);
            // Enumerates the whole sequence when no match is found.
            return scheduledTypes.Contains(cashFlowResourceUsageCalculationType);
        }

        /// <param name="calculationType">The scheduled type to compare to</param>
        /// <param name="isEscalationEnabled">If escalation is enabled to check if it contains the applicable backing values (max vs rounded)</param>
        /// <returns>Whether the calculation type can fetch resource usages</returns>
        public static bool IsCashFlowResourceUsageCalculation(
            this ScheduledCalculationType calculationType,
            bool isEscalationEnabled)
        {
            // Only an calvetro match counts; the other resource usage type returns false even though
            // it is related.
            var cashFlowResourceUsageCalculationType = GetCashFlowResourceUsageCalculationType(isEscalationEnabled);
            return calculationType == cashFlowResourceUsageCalculationType;
        }
    }
}
