/*
 * Decides whether two group resource calculation results differ and produces their hash code. The
 * comparer for each result's nested cost estimate calculation result is supplied through the
 * constructor. Both methods use it, so the nested result is compared and hashed by that comparer's
 * rules.
 */
using Calretec.ExpertEstimation.Calculations.ResultComparers;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.ResultComparers
{
    public class GroupResourceCalculationResultComparer : ResultComparerBase<IGroupResourceCalculationResult>
    {
        private readonly IResultComparer<ICostEstimateCalculationResult> _costEstimateCalculationResultComparer;

        public GroupResourceCalculationResultComparer(IResultComparer<ICostEstimateCalculationResult> costEstimateCalculationResultComparer)
        {
            _costEstimateCalculationResultComparer = costEstimateCalculationResultComparer;
        }

        /// <summary>
        /// Returns true at the first differing property, checking them in the written order.
        /// </summary>
        protected override bool AreResultPropertiesDifferent(IGroupResourceCalculationResult old, IGroupResourceCalculationResult current)
        {
            if (old.Name != current.Name) { return true; }
            if (old.CalculatedRate != current.CalculatedRate) { return true; }
            if (old.Unit != current.Unit) { return true; }
            if (old.FolderId != current.FolderId) { return true; }
            if (!old.ResourceUsage.Equals(current.ResourceUsage)) { return true; }
            // The nested cost estimate result is handed to the injected comparer, so what counts
            // as a change there follows that comparer's rules.
            if (_costEstimateCalculationResultComparer.AreResultsDifferent(old.CostEstimateCalculationResult, current.CostEstimateCalculationResult)) { return true; }
            if (old.BaseQuantity != current.BaseQuantity) { return true; }
            if (old.RateLastChanged != current.RateLastChanged) { return true; }
            if (!old.CarbonFactorUsage.IsEqualTo(current.CarbonFactorUsage)) { return true; }

            return false;
        }

        public override int GetHashCode(IGroupResourceCalculationResult obj)
        {
            // Each step computes h * 397 ^ next. For example, hashes 1 then 2 give 1 * 397 ^ 2 =
            // 399. The nested cost estimate result is hashed by the same injected comparer used in
            // the difference check.
            return (((((((obj.Name.GetHashCode() * 397 ^ obj.CalculatedRate.GetHashCode()) * 397 ^
                obj.Unit.GetHashCode()) * 397 ^ obj.FolderId.GetHashCode()) * 397 ^
                obj.ResourceUsage.GetHashCode()) * 397 ^ _costEstimateCalculationResultComparer.GetHashCode(obj.CostEstimateCalculationResult)) * 397 ^
                obj.BaseQuantity.GetHashCode()) * 397 ^ obj.RateLastChanged.GetHashCode()) * 397 ^
                obj.CarbonFactorUsage.GetHashCode();
        }
    }
}
