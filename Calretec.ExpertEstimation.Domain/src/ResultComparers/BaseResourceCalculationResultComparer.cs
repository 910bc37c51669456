/*
 * Decides whether two base resource calculation results differ by checking eight properties in
 * turn. It also builds a hash code from those same eight properties, and plugs both into
 * ResultComparerBase through its overridable members.
 */
using Calretec.ExpertEstimation.Calculations.ResultComparers;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.ResultComparers
{
    public class BaseResourceCalculationResultComparer : ResultComparerBase<IBaseResourceCalculationResult>
    {
        /// <summary>
        /// Returns true at the first property that differs, so later checks run only when every
        /// earlier one matched; false means all eight matched.
        /// </summary>
        protected override bool AreResultPropertiesDifferent(IBaseResourceCalculationResult old, IBaseResourceCalculationResult current)
        {
            {
                if (old.Name != current.Name)
                {
                    return true;
                }
                if (old.CalculatedRate != current.CalculatedRate)
                {
                    return true;
                }
                if (old.ResourceCalculationResult != current.ResourceCalculationResult)
                {
                    return true;
                }
                if (old.Unit != current.Unit)
                {
                    return true;
                }

                if (old.FolderId != current.FolderId)
                {
                    return true;
                }

                if (old.MarginPerUnitIfUsingSellRate != current.MarginPerUnitIfUsingSellRate)
                {
                    return true;
                }

                // ResourceUsage is compared through its own Equals, and CarbonFactorUsage below
                // through the IsEqualTo extension, rather than with the inequality operator used
                // for the simpler properties above.
                if (!old.ResourceUsage.Equals(current.ResourceUsage))
                {
                    return true;
                }

                if (!old.CarbonFactorUsage.IsEqualTo(current.CarbonFactorUsage))
                {
                    return true;
                }

                return false;
            }
        }

        public override int GetHashCode(IBaseResourceCalculationResult obj)
        {
            // Each step multiplies the running hash by 397 and XORs in the next property's hash,
            // following the comparison order, so the same values in different properties give
            // different results.
            return (((((((((((((obj.Name.GetHashCode() * 397) ^ obj.CalculatedRate.GetHashCode()) * 397) ^ obj.ResourceCalculationResult.GetHashCode()) * 397) ^ obj.Unit.GetHashCode()) * 397) ^ obj.FolderId.GetHashCode()) * 397) ^ obj.MarginPerUnitIfUsingSellRate.GetHashCode()) * 397) ^ obj.ResourceUsage.GetHashCode()) * 397) ^ obj.CarbonFactorUsage.GetHashCode();
        }
    }
}
