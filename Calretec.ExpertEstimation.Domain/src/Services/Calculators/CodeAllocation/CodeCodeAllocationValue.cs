/*
 * Holds the per-code node of an allocation-value tree. It copies the code's Id and ParentId and
 * passes the code-set value to the base constructor as parent. It also creates two child
 * accumulators, one for the direct cost schedule and one for the overhead cost schedule, each
 * linked back to this node.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocation
{
    public class CodeCodeAllocationValue : CodeAllocationValueAccumulator
    {
        public CodeCodeAllocationValue(ICode code, CodeSetCodeAllocationValue parent) : base(parent)
        {
            Id = code.Id;
            ParentId = code.ParentId;
            DirectCostScheduleUsage = new CostScheduleCodeAllocationValue(this);
            OverheadCostScheduleUsage = new CostScheduleCodeAllocationValue(this);
        }

        public Guid Id { get; private set; }

        public Guid ParentId { get; private set; }

        public CostScheduleCodeAllocationValue DirectCostScheduleUsage { get; private set; }

        public CostScheduleCodeAllocationValue OverheadCostScheduleUsage { get; private set; }
    }
}
