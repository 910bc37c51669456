/*
 * Allocation tree node for a group resource, placed under either a schedule item or a cost
 * estimate line. It sets the parent's GroupResourceUsage and keeps the resource's id, base
 * quantity and estimate mode. A cost estimate node built with this as its parent fills
 * CostEstimateUsage.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocation
{
    public class GroupResourceCodeAllocationValue : CodeAllocationValueAccumulator
    {
        public GroupResourceCodeAllocationValue(IGroupResource groupResource, CostScheduleItemCodeAllocationValue parent)
            : base(parent)
        {
            Id = groupResource.Id;
            BaseQuantity = groupResource.BaseQuantity;
            // Reads through groupResource.CostEstimate, so that estimate must be non-null here.
            Mode = groupResource.CostEstimate.Mode;
            parent.GroupResourceUsage = this;
        }

        public GroupResourceCodeAllocationValue(IGroupResource groupResource, CostEstimateLineCodeAllocationValue parent)
            : base(parent)
        {
            Id = groupResource.Id;
            BaseQuantity = groupResource.BaseQuantity;
            Mode = groupResource.CostEstimate.Mode;
            parent.GroupResourceUsage = this;
        }

        public Guid Id { get; private set; }
        public decimal BaseQuantity { get; private set; }
        public CostEstimateCalculationMode Mode { get; private set; }
        public CostEstimateCodeAllocationValue CostEstimateUsage { get; internal set; }
    }
}
