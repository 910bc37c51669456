/*
 * Write-lock error for adding a calculated metric result. It passes the label "Metric Calculated
 * Result" to its base class.
 */
namespace Calretec.ExpertEstimation.Exceptions.Metrics
{
    public class MetricResultAttemptedAddWithoutWriteLockException : AttemptedToAddWithoutWriteLockException
    {
        private const string TypeName = "Metric Calculated Result";
        public MetricResultAttemptedAddWithoutWriteLockException()
            : base(TypeName)
        { }
    }
}
