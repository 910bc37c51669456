/*
 * Write-lock error for replacing a calculated metric result. It passes the label "Metric
 * Calculated Result" to the base class it derives from.
 */
namespace Calretec.ExpertEstimation.Exceptions.Metrics
{
    public class MetricResultAttemptedReplaceWithoutWriteLockException : AttemptedToRemoveWithoutWriteLockException
    {
        private const string TypeName = "Metric Calculated Result";
        public MetricResultAttemptedReplaceWithoutWriteLockException()
            : base(TypeName) { }
    }
}
