/*
 * Write-lock error for replacing a quotation comparison calculated result. It passes the same
 * label to its replace-specific base class.
 */
namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonResultAttemptedReplaceWithoutWriteLockException : AttemptedToReplaceWithoutWriteLockException, IAmAnExpertEstimationException
    {
        private const string TypeName = "Quotation Comparison Calculated Result";
        public QuotationComparisonResultAttemptedReplaceWithoutWriteLockException() : base(TypeName) { }
    }
}
