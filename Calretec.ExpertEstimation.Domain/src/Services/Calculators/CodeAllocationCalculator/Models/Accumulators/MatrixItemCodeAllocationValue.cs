/*
 * Accumulator for one matrix item that copies its id and matrix id and registers with its parent
 * through SetUsage. Its ParentQuantity is null, so non-Total lines of a cost estimate beneath it
 * accumulate zero, while Total lines keep their values.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators
{
    public class MatrixItemCodeAllocationValue : CodeAllocationValueAccumulator, IMatrixItemCodeAllocationValue
    {
        public MatrixItemCodeAllocationValue(MatrixItem matrixItem, IMatrixItemCodeAllocationValueParent parent) : base(parent)
        {
            Id = matrixItem.Id;
            MatrixId = matrixItem.MatrixId;

            parent.SetUsage(this);
        }

        public Guid Id { get; }

        public Guid MatrixId { get; }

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
