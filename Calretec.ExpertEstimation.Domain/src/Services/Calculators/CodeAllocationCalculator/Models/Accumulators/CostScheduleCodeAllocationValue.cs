/*
 * Accumulator for a code's direct or overhead cost schedule, parented to that code and holding its
 * schedule items by line number.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators
{
    public class CostScheduleCodeAllocationValue : CodeAllocationValueAccumulator, ICostScheduleCodeAllocationValue
    {
        /// <summary>
        /// Only presizes the dictionary; it grows past 100 items as needed.
        /// </summary>
        private const int InitialCapacity = 100;

        public CostScheduleCodeAllocationValue(ICostScheduleCodeAllocationValueParent parent) : base(parent)
        {
            Items = new Dictionary<int, ICostScheduleItemCodeAllocationValue>(InitialCapacity);
        }

        public IDictionary<int, ICostScheduleItemCodeAllocationValue> Items { get; }

        public void Add(ICostScheduleItemCodeAllocationValue child) => Items[child.LineNumber] = child;
    }
}
