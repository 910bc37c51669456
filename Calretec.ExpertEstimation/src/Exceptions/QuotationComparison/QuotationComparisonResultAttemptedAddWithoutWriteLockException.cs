/*
 * Write-lock error for adding a quotation comparison calculated result. It passes that label to
 * its base class, which builds the message.
 */
namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonResultAttemptedAddWithoutWriteLockException : AttemptedToAddWithoutWriteLockException, IAmAnExpertEstimationException
    {
        private const string TypeName = "Quotation Comparison Calculated Result";
        public QuotationComparisonResultAttemptedAddWithoutWriteLockException()
            : base(TypeName)
        { }
    }
}
