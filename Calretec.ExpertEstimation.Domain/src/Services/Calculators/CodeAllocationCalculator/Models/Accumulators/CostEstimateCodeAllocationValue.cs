/*
 * Accumulator for one cost estimate, registered with its parent through SetUsage during
 * construction.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators
{
    public class CostEstimateCodeAllocationValue : CodeAllocationValueAccumulator, ICostEstimateCodeAllocationValue
    {
        public CostEstimateCodeAllocationValue(ICostEstimate costEstimate, ICostEstimateCodeAllocationValueParent parent)
            : base(parent)
        {
            EstimateRepresents = costEstimate.EstimateRepresents;
            Lines = new Dictionary<int, ICostEstimateLineCodeAllocationValue>(costEstimate.Lines.Count());

            parent.SetUsage(this);
            // Copied for the lines, which scale non-Total values by it; a schedule item parent
            // supplies its quantity, while group resource and matrix item parents supply null.
            ParentQuantity = parent.ParentQuantity;
        }

        public EstimateRepresents EstimateRepresents { get; }
        public decimal? ParentQuantity { get; }
        public IDictionary<int, ICostEstimateLineCodeAllocationValue> Lines { get; }
        /// <summary>
        /// Keyed by line number, so a later line with the same number replaces the earlier one.
        /// </summary>
        public void Add(ICostEstimateLineCodeAllocationValue child) => Lines[child.LineNumber] = child;
    }
}
