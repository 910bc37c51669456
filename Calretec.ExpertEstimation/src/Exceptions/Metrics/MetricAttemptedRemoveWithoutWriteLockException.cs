/*
 * Write-lock error for removing a metric. It only passes the label "Metric" to its shared base
 * class, which builds the message.
 */
namespace Calretec.ExpertEstimation.Exceptions.Metrics
{
    public class MetricAttemptedRemoveWithoutWriteLockException : AttemptedToRemoveWithoutWriteLockException
    {
        private const string TypeName = "Metric";
        public MetricAttemptedRemoveWithoutWriteLockException()
            : base(TypeName)
        { }
    }
}
