/*
 * Declares the accumulator that gathers income, resource usage and escalation totals for code
 * calculations. The parent interfaces for cost estimates, lines, schedule items, group resources
 * and matrix items all extend it.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators
{
    /// <summary>
    /// Provides a central interface for combining all the values needed for code calculations.
    /// </summary>
    public interface ICodeAllocationValueAccumulator :
        IAccumulateResourceUsage
    {
        void ApplyIncome(Guid scheduleItemId, decimal income);
        /// <summary>
        /// Unlike the two-argument overload, this one takes a rate and returns a decimal to the
        /// caller.
        /// </summary>
        decimal ApplyIncome(Guid scheduleItemId, decimal income, decimal rate);

        void Accumulate(
            IResourceForAccumulatingUsage resource,
            decimal quantity,
            IEnumerable<IResourceUnitPerUnit> resourceUnitsPerUnit);

        /// <summary>
        /// Adds a known escalation total under a resource type. GetResourceTypeEscalationValue
        /// reads back the value held for a type.
        /// </summary>
        void AppendEscalationValue(decimal knownEscalationTotal, ResourceType type);

        decimal Income { get; }

        /// <summary>
        /// Income is exposed both as a total and per schedule item Guid.
        /// </summary>
        IDictionary<Guid, decimal> IncomePerScheduleItem { get; }

        decimal GetResourceTypeEscalationValue(ResourceType type);
    }
}
