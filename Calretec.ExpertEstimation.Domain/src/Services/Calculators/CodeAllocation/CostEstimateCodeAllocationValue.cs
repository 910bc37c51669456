/*
 * Allocation tree node for a cost estimate, hung under a schedule item, a matrix item or a group
 * resource. Each constructor puts the node into its parent's CostEstimateUsage slot, and line
 * nodes then register themselves through Add. Only the schedule item constructor fills
 * ParentQuantity. Under the other two parents it stays null until set, and line nodes that scale
 * by it then read zero.
 */
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocation
{
    public class CostEstimateCodeAllocationValue : CodeAllocationValueAccumulator
    {
        public CostEstimateCodeAllocationValue(ICostEstimate costEstimate, CostScheduleItemCodeAllocationValue parent)
            : base(parent)
        {
            EstimateRepresents = costEstimate.EstimateRepresents;
            // This is only a starting capacity sized to the line count, and Count() walks the
            // estimate's lines once to get it.
            Lines = new Dictionary<int, CostEstimateLineCodeAllocationValue>(costEstimate.Lines.Count());
            parent.CostEstimateUsage = this;
            // Line nodes copy this when they are built, so a new value must be set before any line
            // is created.
            ParentQuantity = parent.Quantity;
        }

        public CostEstimateCodeAllocationValue(ICostEstimate costEstimate, MatrixItemCodeAllocationValue parent)
            : base(parent)
        {
            EstimateRepresents = costEstimate.EstimateRepresents;
            Lines = new Dictionary<int, CostEstimateLineCodeAllocationValue>(costEstimate.Lines.Count());
            parent.CostEstimateUsage = this;
        }

        public CostEstimateCodeAllocationValue(ICostEstimate costEstimate, GroupResourceCodeAllocationValue parent)
            : base(parent)
        {
            EstimateRepresents = costEstimate.EstimateRepresents;
            Lines = new Dictionary<int, CostEstimateLineCodeAllocationValue>(costEstimate.Lines.Count());
            parent.CostEstimateUsage = this;
        }

        public EstimateRepresents EstimateRepresents { get; private set; }
        public decimal? ParentQuantity { get; set; }
        public IDictionary<int, CostEstimateLineCodeAllocationValue> Lines { get; private set; }

        public void Add(CostEstimateLineCodeAllocationValue child)
        {
            // Uses indexer assignment, so a second line with the same number replaces the first
            // rather than throwing.
            Lines[child.LineNumber] = child;
        }

    }
}
