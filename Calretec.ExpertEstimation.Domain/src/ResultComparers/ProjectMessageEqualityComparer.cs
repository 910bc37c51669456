/*
 * Compares project messages field by field and hashes them for the shared result-comparer base.
 * AreResultPropertiesDifferent returns true at the first differing field and checks
 * CalculationsPrevented by count and containment. GetHashCode combines the same fields with a
 * multiply-by-397 and xor step.
 */
using System.Linq;
using Calretec.ExpertEstimation.Calculations.ResultComparers;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Domain.ResultComparers
{
    public class ProjectMessageEqualityComparer: ResultComparerBase<ProjectMessage>
    {
        protected override bool AreResultPropertiesDifferent(ProjectMessage old, ProjectMessage current)
        {
            if (old.Message != current.Message)
                return true;

            if (old.Details != current.Details)
                return true;

            if (old.EntityId != current.EntityId)
                return true;

            if (old.EntityName != current.EntityName)
                return true;

            if (old.CostEstimateLineNumber != current.CostEstimateLineNumber)
                return true;

            if (old.Source != current.Source)
                return true;

            if (old.Level != current.Level)
                return true;
            
            if (old.DefaultLevel != current.DefaultLevel)
                return true;

            // The count is checked first, so the containment test below, which only runs from old
            // into current, cannot pass when current holds extra entries. With duplicates, lists
            // of the same length can still match: old [X, X] against current [X, Y] reports no
            // difference.
            if (old.CalculationsPrevented.Count != current.CalculationsPrevented.Count)
                return true;

            if (!old.CalculationsPrevented.TrueForAll(c => current.CalculationsPrevented.Contains(c)))
                return true;

            if (old.ViewTarget != current.ViewTarget)
                return true;

            if (old.ViewAction != current.ViewAction)
                return true;

            if (old.ConsolidateSimilarMessages != current.ConsolidateSimilarMessages)
                return true;

            return false;
        }

        public override int GetHashCode(ProjectMessage obj)
        {
            // A null message hashes to 0. The unchecked block lets the multiplications wrap on
            // overflow instead of throwing in a checked build.
            if (obj is null)
                return 0;

            unchecked
            {
                // Null strings and a line number without a value contribute 0, but they still
                // advance the running hash by one step. Example: with running value h, the next
                // field f gives (h * 397) ^ f.
                var hashCode = (obj.Message != null ? obj.Message.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (obj.Details != null ? obj.Details.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ obj.EntityId.GetHashCode();
                hashCode = (hashCode * 397) ^ (obj.EntityName != null ? obj.EntityName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (obj.CostEstimateLineNumber.HasValue ? obj.CostEstimateLineNumber.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ obj.Source.GetHashCode();
                hashCode = (hashCode * 397) ^ obj.Level.GetHashCode();
                hashCode = (hashCode * 397) ^ obj.DefaultLevel.GetHashCode();
                foreach (var calculation in obj.CalculationsPrevented)
                {
                    hashCode = (hashCode * 397) ^ calculation.GetHashCode();
                }

                hashCode = (hashCode * 397) ^ obj.ViewTarget.GetHashCode();
                hashCode = (hashCode * 397) ^ obj.ViewAction.GetHashCode();
                hashCode = (hashCode * 397) ^ obj.ConsolidateSimilarMessages.GetHashCode();
                return hashCode;
            }
        }
    }
}
