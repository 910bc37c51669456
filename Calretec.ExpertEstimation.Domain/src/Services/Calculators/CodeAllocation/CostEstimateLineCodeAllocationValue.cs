/*
 * Allocation tree node for one cost estimate line, which registers itself in its parent's Lines as
 * it is built. It copies the parent's EstimateRepresents and ParentQuantity at that moment. Income
 * and usage passed down are then scaled by that quantity before the base accumulator sees them.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocation
{
    public class CostEstimateLineCodeAllocationValue : CodeAllocationValueAccumulator
    {
        public CostEstimateLineCodeAllocationValue(ICostEstimateLine costEstimateLine, CostEstimateCodeAllocationValue parent) : base(parent)
        {
            LineNumber = costEstimateLine.LineNumber;
            Id = costEstimateLine.Id;
            parent.Add(this);
            // These are snapshots, so later changes to the parent's ParentQuantity do not reach
            // this line.
            _estimateRepresents = parent.EstimateRepresents;
            _parentScheduleQuantity = parent.ParentQuantity;
        }

        public int LineNumber { get; private set; }
        public Guid Id { get; private set; }
        public GroupResourceCodeAllocationValue GroupResourceUsage { get; internal set; }
        public MatrixItemCodeAllocationValue MatrixItemCostEstimateUsage { get; internal set; }

        public override decimal ApplyIncome(Guid scheduleItemId, decimal quantity, decimal rate)
        {
            // For any EstimateRepresents other than the zero value, quantity is multiplied by the
            // parent quantity: 2 with a parent quantity of 5 passes 10 on, and a null parent
            // quantity passes 0. The rate is passed through unchanged.
            var totalSellRate = _estimateRepresents != 0
                ? quantity * _parentScheduleQuantity.GetValueOrDefault()
                : quantity;
            return base.ApplyIncome(scheduleItemId, totalSellRate, rate);
        }

        public override void Accumulate(IResourceForAccumulatingUsage resource, decimal quantity, IEnumerable<IResourceUnitPerUnit> resourceUnitsPerUnit)
        {
            // Same scaling as for income: quantity 3 with a parent quantity of 4 accumulates 12,
            // and the zero EstimateRepresents value leaves 3.
            var totalQuantity = _estimateRepresents != 0
                ? quantity * _parentScheduleQuantity.GetValueOrDefault()
                : quantity;

            base.Accumulate(resource, totalQuantity, resourceUnitsPerUnit);
        }

        private readonly Enums.EstimateRepresents _estimateRepresents;
        private readonly decimal? _parentScheduleQuantity;
    }
}
