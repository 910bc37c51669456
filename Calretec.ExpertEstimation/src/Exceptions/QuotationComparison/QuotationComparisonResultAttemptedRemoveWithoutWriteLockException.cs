/*
 * Write-lock error for removing a quotation comparison calculated result. It passes that label to
 * its base class, which builds the message.
 */
namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonResultAttemptedRemoveWithoutWriteLockException : AttemptedToRemoveWithoutWriteLockException, IAmAnExpertEstimationException
    {
        private const string TypeName = "Quotation Comparison Calculated Result";
        public QuotationComparisonResultAttemptedRemoveWithoutWriteLockException()
            : base(TypeName)
        { }
    }
}
