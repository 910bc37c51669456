/*
 * Allocation tree node for a matrix item under a schedule item or a cost estimate line. It keeps
 * the item and matrix ids and takes the parent's MatrixItemCostEstimateUsage slot. A cost estimate
 * built under it fills CostEstimateUsage.
 */
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocation
{
    public class MatrixItemCodeAllocationValue : CodeAllocationValueAccumulator
    {
        public MatrixItemCodeAllocationValue(MatrixItem matrixItem, CostScheduleItemCodeAllocationValue parent)
            : base(parent)
        {
            Id = matrixItem.Id;
            MatrixId = matrixItem.MatrixId;
            parent.MatrixItemCostEstimateUsage = this;
        }

        public MatrixItemCodeAllocationValue(MatrixItem matrixItem, CostEstimateLineCodeAllocationValue parent)
            : base(parent)
        {
            Id = matrixItem.Id;
            MatrixId = matrixItem.MatrixId;
            parent.MatrixItemCostEstimateUsage = this;
        }
        public Guid Id { get; private set; }
        public Guid MatrixId { get; private set; }
        public CostEstimateCodeAllocationValue CostEstimateUsage { get; internal set; }
    }
}
