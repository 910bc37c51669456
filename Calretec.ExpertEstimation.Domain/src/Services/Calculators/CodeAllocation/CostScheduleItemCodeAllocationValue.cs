/*
 * Allocation tree node for one schedule item. It takes a snapshot of the item's line number, id
 * and quantity, and adds itself to the parent schedule. Child nodes for a group resource, a matrix
 * item or a cost estimate fill the three usage slots from their own constructors.
 */
using Calretec.ExpertEstimation.Domain.Entities;
using System;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocation
{
    public class CostScheduleItemCodeAllocationValue : CodeAllocationValueAccumulator
    {
        public CostScheduleItemCodeAllocationValue(ICostScheduleItem costScheduleItem, CostScheduleCodeAllocationValue parent) : base(parent)
        {
            LineNumber = costScheduleItem.LineNumber;
            Id = costScheduleItem.Id;
            // A cost estimate built under this node copies the quantity as its ParentQuantity,
            // which then scales its line quantities.
            Quantity = costScheduleItem.Quantity;
            parent.Add(this);
        }

        public int LineNumber { get; private set; }
        public Guid Id { get; private set; }
        public decimal? Quantity { get; private set; }
        public GroupResourceCodeAllocationValue GroupResourceUsage { get; internal set; }
        public MatrixItemCodeAllocationValue MatrixItemCostEstimateUsage { get; internal set; }
        public CostEstimateCodeAllocationValue CostEstimateUsage { get; internal set; }
    }
}
