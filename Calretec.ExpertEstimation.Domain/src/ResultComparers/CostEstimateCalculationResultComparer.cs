/*
 * Decides whether two cost estimate results differ. It checks total, line count and resource usage
 * first, then compares line by line through an injected line comparer, and hashes the same data.
 * Lines are paired by LineNumber rather than by position, while the hash takes them in enumeration
 * order.
 */
using System.Linq;
using Calretec.ExpertEstimation.Calculations.ResultComparers;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.ResultComparers
{
    public class CostEstimateCalculationResultComparer
        : ResultComparerBase<ICostEstimateCalculationResult>
    {
        /// <summary>
        /// Supplies both the per-line difference check and the per-line hash codes.
        /// </summary>
        private readonly
            IResultComparer<ICostEstimateLineCalculationResult> _costEstimateLineCalculationResultComparer;

        public CostEstimateCalculationResultComparer(
            IResultComparer<ICostEstimateLineCalculationResult> costEstimateLineCalculationResultComparer)
        {
            _costEstimateLineCalculationResultComparer = costEstimateLineCalculationResultComparer;
        }

        protected override bool AreResultPropertiesDifferent(ICostEstimateCalculationResult old,
            ICostEstimateCalculationResult current)
        {
            {
                if (old.Total != current.Total)
                {
                    return true;
                }
                // With equal counts and unique line numbers, the later pass only needs to look
                // from old lines into current ones, because an extra current line would leave some
                // old line unmatched.
                if (old.LineResults.Count() != current.LineResults.Count())
                {
                    return true;
                }

                if (!old.ResourceUsage.Equals(current.ResourceUsage))
                {
                    return true;
                }

                // ToDictionary throws if two current lines share a LineNumber, so line numbers
                // must be unique.
                var currentResults = current.LineResults.ToDictionary(i => i.LineNumber);
                if (old.LineResults.Any(l1 =>
                {
                    ICostEstimateLineCalculationResult l2;
                    if (!currentResults.TryGetValue(l1.LineNumber, out l2))
                    {
                        return true;
                    }
                    return _costEstimateLineCalculationResultComparer.AreResultsDifferent(l1, l2);
                }))
                {
                    return true;
                }

                return false;
            }
        }

        public override int GetHashCode(ICostEstimateCalculationResult obj)
        {
            var hashCode = obj.Total.GetHashCode();
            hashCode = hashCode * 397 ^ obj.LineResults.Count();
            hashCode = hashCode * 397 ^ obj.ResourceUsage.GetHashCode();
            // Each line's hash is folded in as LineResults enumerates them, after the total, count
            // and resource usage.
            foreach (var item in obj.LineResults)
            {
                hashCode = hashCode * 397 ^ _costEstimateLineCalculationResultComparer.GetHashCode(item);
            }

            return hashCode;
        }
    }
}
