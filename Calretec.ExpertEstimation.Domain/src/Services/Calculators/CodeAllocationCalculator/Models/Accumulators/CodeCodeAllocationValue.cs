/*
 * Accumulates values for one code of a code set, keeping its id and parent id. Its direct and
 * overhead cost-schedule accumulators take this node as parent, so anything recorded under either
 * schedule also rolls up into the code and then into the code set.
 */
using System;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators
{
    public class CodeCodeAllocationValue : CodeAllocationValueAccumulator, ICodeCodeAllocationValue
    {
        public CodeCodeAllocationValue(ICode code, ICodeCodeAllocationValueParent parent) : base(parent)
        {
            Id = code.Id;
            ParentId = code.ParentId;

            DirectCostScheduleUsage = new CostScheduleCodeAllocationValue(this);
            OverheadCostScheduleUsage = new CostScheduleCodeAllocationValue(this);
        }

        public Guid Id { get; }

        public Guid ParentId { get; }

        public ICostScheduleCodeAllocationValue DirectCostScheduleUsage { get; }

        public ICostScheduleCodeAllocationValue OverheadCostScheduleUsage { get; }
    }
}
