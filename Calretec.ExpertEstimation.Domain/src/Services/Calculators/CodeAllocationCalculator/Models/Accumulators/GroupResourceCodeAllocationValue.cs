/*
 * Accumulator for one group resource that registers with its parent through SetUsage and copies
 * the id, base quantity and calculation mode. Its ParentQuantity is null, so non-Total lines of a
 * cost estimate beneath it accumulate zero.
 */
using System;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators
{
    public class GroupResourceCodeAllocationValue : CodeAllocationValueAccumulator, IGroupResourceCodeAllocationValue
    {
        public GroupResourceCodeAllocationValue(IGroupResource groupResource, IGroupResourceCodeAllocationValueParent parent) : base(parent)
        {
            Id = groupResource.Id;
            BaseQuantity = groupResource.BaseQuantity;
            // The group resource's cost estimate must implement ICostEstimate, or this cast throws
            // InvalidCastException.
            Mode = ((ICostEstimate)groupResource.CostEstimate).Mode;

            parent.SetUsage(this);
        }

        public Guid Id { get; }

        public decimal BaseQuantity { get; }

        public CostEstimateCalculationMode Mode { get; }

        public ICostEstimateCodeAllocationValue CostEstimateUsage { get; private set; }

        /// <summary>
        /// Replaces any estimate usage set before.
        /// </summary>
        public void SetUsage(ICostEstimateCodeAllocationValue costEstimateUsage)
            => CostEstimateUsage = costEstimateUsage;

        // Used by the CostEstimate for calculating the allocation of Escalation values
        public decimal? ParentQuantity => null;
    }
}
