/*
 * Decides whether two calculation results for a cost estimate line differ, for use through
 * ResultComparerBase. AreResultPropertiesDifferent checks, in turn, the identifier, the exclusion
 * flag, resource usage, referenced defines, the numeric results, the line-kind flags, the formula
 * error and matrix usage, and returns true at the first mismatch. GetHashCode folds a related set
 * of properties into one int, starting from the compiled formula.
 */
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.Matrices;

namespace Calretec.ExpertEstimation.Calculations.ResultComparers
{
    public class CostEstimateLineCalculationResultComparer : ResultComparerBase<ICostEstimateLineCalculationResult>
    {
        protected override bool AreResultPropertiesDifferent(ICostEstimateLineCalculationResult old, ICostEstimateLineCalculationResult current)
        {
            if (old.Id != current.Id)
            {
                return true;
            }

            if (old.IsExcluded != current.IsExcluded)
            {
                return true;
            }

            // Compared with the type's own Equals rather than with !=, so what counts as equal is
            // up to that type.
            if (!old.ResourceUsage.Equals(current.ResourceUsage))
            {
                return true;
            }

            // The define lists count as equal when IsEqualTo matches them with each pair compared
            // by Value only; other members of a define are not looked at here.
            if (!old.ReferencedDefines.IsEqualTo(current.ReferencedDefines, (x, y) => x.Value == y.Value))
            {
                return true;
            }

            if (old.LineNumber != current.LineNumber)
            {
                return true;
            }

            if (old.CalculatedNumber != current.CalculatedNumber)
            {
                return true;
            }

            if (old.CalculatedProduction != current.CalculatedProduction)
            {
                return true;
            }

            if (old.CalculatedQuantity != current.CalculatedQuantity)
            {
                return true;
            }

            if (old.ResourceQuantity != current.ResourceQuantity)
            {
                return true;
            }

            if (old.ResourceRate != current.ResourceRate)
            {
                return true;
            }

            if (old.Total != current.Total)
            {
                return true;
            }

            if (old.IsContributingLine != current.IsContributingLine)
            {
                return true;
            }

            if (old.IsSummationLine != current.IsSummationLine)
            {
                return true;
            }

            if (old.IsDefineLine != current.IsDefineLine)
            {
                return true;
            }

            if (old.FormulaError != current.FormulaError)
            {
                return true;
            }

            // Matrix usage is compared only when both sides have one, so if either is null this
            // block finds no difference.
            if (old.MatrixItemUsage != null && current.MatrixItemUsage != null)
            {
                // Two empty quantity maps count as equal without any further checks.
                if (old.MatrixItemUsage.Quantities.Count != 0 || current.MatrixItemUsage.Quantities.Count != 0)
                {
                    if (old.MatrixItemUsage.Quantities.Count != current.MatrixItemUsage.Quantities.Count)
                    {
                        return true;
                    }

                    // Key sets are compared in both directions before values: {A:1,B:2} against
                    // {A:1,C:2} fails at a key check, and {A:1} against {A:3} fails at the value
                    // check.
                    if (!old.MatrixItemUsage.Quantities.All(i => current.MatrixItemUsage.Quantities.ContainsKey(i.Key)))
                    {
                        return true;
                    }

                    if (!current.MatrixItemUsage.Quantities.All(i => old.MatrixItemUsage.Quantities.ContainsKey(i.Key)))
                    {
                        return true;
                    }

                    // The indexer cannot miss here because the key checks above have already
                    // passed.
                    if (old.MatrixItemUsage.Quantities.Any(i => current.MatrixItemUsage.Quantities[i.Key] != i.Value))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public override int GetHashCode(ICostEstimateLineCalculationResult obj)
        {
            // Each step multiplies the running hash by 397 and XORs in the next property's hash,
            // so the order of the properties affects the result.
            return ((((((((((((((obj.CompiledFormula.GetHashCode() * 397 ^ obj.IsExcluded.GetHashCode()) * 397
                                             ^ obj.ResourceUsage.GetHashCode()) * 397
                                             ^ obj.ReferencedDefines.GetHashCode()) * 397
                                             ^ obj.LineNumber.GetHashCode()) * 397
                                             ^ obj.CalculatedNumber.GetHashCode()) * 397
                                             ^ obj.CalculatedProduction.GetHashCode()) * 397
                                             ^ obj.CalculatedQuantity.GetHashCode()) * 397
                                             ^ obj.ResourceQuantity.GetHashCode()) * 397
                                             ^ obj.ResourceRate.GetHashCode()) * 397
                                             ^ obj.Total.GetHashCode()) * 397
                                             ^ obj.IsContributingLine.GetHashCode()) * 397
                                             ^ obj.IsSummationLine.GetHashCode()) * 397
                                             ^ obj.IsDefineLine.GetHashCode()) * 397
                                             ^ obj.FormulaError.GetHashCode()) * 397
                                             ^ obj.MatrixItemUsage.GetHashCode();
        }
    }
}
