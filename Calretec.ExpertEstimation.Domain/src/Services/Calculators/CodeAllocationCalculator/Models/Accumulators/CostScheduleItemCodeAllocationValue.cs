/*
 * Accumulator for one cost schedule item that copies line number, id and quantity from its
 * calculation model and adds itself to its parent schedule, where a later item with the same line
 * number replaces the earlier one. Its quantity is exposed as ParentQuantity, so a cost estimate
 * built beneath it scales non-Total lines by this quantity, and a null quantity makes those lines
 * accumulate zero.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.CalculationModels;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators
{
    public class CostScheduleItemCodeAllocationValue : CodeAllocationValueAccumulator, ICostScheduleItemCodeAllocationValue
    {
        public CostScheduleItemCodeAllocationValue(ICostScheduleItemCalculationModel costScheduleItemCalculationModel,
                                                   ICostScheduleItemCodeAllocationValueParent parent) : base(parent)
        {
            LineNumber = costScheduleItemCalculationModel.LineNumber;
            Id = costScheduleItemCalculationModel.Id;
            Quantity = costScheduleItemCalculationModel.Quantity;

            parent.Add(this);
        }

        public int LineNumber { get; }

        public Guid Id { get; }

        public decimal? Quantity { get; }

        public IGroupResourceCodeAllocationValue GroupResourceUsage { get; private set; }

        public IMatrixItemCodeAllocationValue MatrixItemCostEstimateUsage { get; private set; }

        public ICostEstimateCodeAllocationValue CostEstimateUsage { get; private set; }

        /// <summary>
        /// Each SetUsage overload replaces any child usage of that kind set before, so an item
        /// keeps at most one of each.
        /// </summary>
        public void SetUsage(IGroupResourceCodeAllocationValue groupResourceUsage)
            => GroupResourceUsage = groupResourceUsage;

        public void SetUsage(IMatrixItemCodeAllocationValue matrixItemUsage)
            => MatrixItemCostEstimateUsage = matrixItemUsage;

        public void SetUsage(ICostEstimateCodeAllocationValue costEstimateUsage)
            => CostEstimateUsage = costEstimateUsage;

        // Used by the CostEstimate for calculating the allocation of Escalation values
        public decimal? ParentQuantity => Quantity;
    }
}
