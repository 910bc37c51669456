/*
 * Schedule-level allocation node under a code node, holding its item nodes keyed by line number.
 * Items add themselves through Add when they are built.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocation
{
    public class CostScheduleCodeAllocationValue : CodeAllocationValueAccumulator
    {
        public CostScheduleCodeAllocationValue(CodeCodeAllocationValue parent) : base(parent)
        {
            // This is only a starting capacity, not a limit.
            const int averageLines = 100;
            Items = new Dictionary<int, CostScheduleItemCodeAllocationValue>(averageLines);
        }

        public IDictionary<int, CostScheduleItemCodeAllocationValue> Items { get; private set; }
        public void Add(CostScheduleItemCodeAllocationValue child)
        {
            // A later item with the same line number replaces the earlier one.
            Items[child.LineNumber] = child;
        }
    }
}
