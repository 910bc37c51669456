/*
 * Write-lock error for removing a calculated metric result. It passes the label "Metric Calculated
 * Result" to its base class.
 */
namespace Calretec.ExpertEstimation.Exceptions.Metrics
{
    public class MetricResultAttemptedRemoveWithoutWriteLockException : AttemptedToRemoveWithoutWriteLockException
    {
        private const string TypeName = "Metric Calculated Result";
        public MetricResultAttemptedRemoveWithoutWriteLockException()
            : base(TypeName)
        { }
    }
}
