/*
 * Write-lock error for adding a metric. It only hands the label "Metric" to its shared base class,
 * which builds the message.
 */
namespace Calretec.ExpertEstimation.Exceptions.Metrics
{
    public class MetricAttemptedAddWithoutWriteLockException : AttemptedToAddWithoutWriteLockException
    {
        private const string TypeName = "Metric";
        public MetricAttemptedAddWithoutWriteLockException()
            : base(TypeName)
        { }
    }
}
