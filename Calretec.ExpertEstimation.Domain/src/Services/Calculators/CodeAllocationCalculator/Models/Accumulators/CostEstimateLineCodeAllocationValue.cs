/*
 * Accumulator for one cost estimate line that adds itself to its parent estimate and copies the
 * estimate's EstimateRepresents and parent quantity. The three overrides pass every quantity, and
 * the escalation total, through GetValueToAccumulate before the base records it, so the scaled
 * value is also what reaches the parent. Group resource and matrix item usage are attached
 * afterwards through SetUsage.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators
{
    public class CostEstimateLineCodeAllocationValue : CodeAllocationValueAccumulator, ICostEstimateLineCodeAllocationValue
    {
        private readonly EstimateRepresents _estimateRepresents;
        private readonly decimal? _parentScheduleQuantity;

        public CostEstimateLineCodeAllocationValue(ICostEstimateLine costEstimateLine, ICostEstimateLineCodeAllocationValueParent parent) : base(parent)
        {
            LineNumber = costEstimateLine.LineNumber;
            Id = costEstimateLine.Id;
            parent.Add(this);
            _estimateRepresents = parent.EstimateRepresents;
            _parentScheduleQuantity = parent.ParentQuantity;
        }

        public int LineNumber { get; }

        public Guid Id { get; }

        public IGroupResourceCodeAllocationValue GroupResourceUsage { get; private set; }

        public IMatrixItemCodeAllocationValue MatrixItemCostEstimateUsage { get; private set; }

        public void SetUsage(IGroupResourceCodeAllocationValue groupResourceUsage)
            => GroupResourceUsage = groupResourceUsage;

        public void SetUsage(IMatrixItemCodeAllocationValue matrixItemUsage)
            => MatrixItemCostEstimateUsage = matrixItemUsage;

        /// <summary>
        /// The rate is left alone: quantity 2 under a parent quantity of 5 at rate 10 becomes 10 ×
        /// 10 = 100, which is returned and forwarded with quantity 10. The two-argument ApplyIncome
        /// is not overridden, so income given directly is not scaled.
        /// </summary>
        public override decimal ApplyIncome(Guid scheduleItemId, decimal quantity, decimal rate)
        {
            return base.ApplyIncome(scheduleItemId, GetValueToAccumulate(quantity), rate);
        }

        public override void Accumulate(IResourceForAccumulatingUsage resource, decimal quantity,
                                        IEnumerable<IResourceUnitPerUnit> resourceUnitsPerUnit)
        {
            base.Accumulate(resource, GetValueToAccumulate(quantity), resourceUnitsPerUnit);
        }

        /// <summary>
        /// Escalation totals scale like quantities, so 7.5 under a parent quantity of 2 is recorded
        /// as 15.
        /// </summary>
        public override void AppendEscalationValue(decimal knownEscalationTotal, ResourceType type)
        {
            base.AppendEscalationValue(GetValueToAccumulate(knownEscalationTotal), type);
        }

        /// <summary>
        /// Only a Total estimate leaves values as they are. Otherwise the value is multiplied by
        /// the parent quantity, for example 3 × 4 = 12. A null quantity gives zero.
        /// </summary>
        private decimal GetValueToAccumulate(decimal quantity)
        {
            return _estimateRepresents == EstimateRepresents.Total
                       ? quantity
                       : quantity * (_parentScheduleQuantity ?? decimal.Zero);
        }
    }
}
