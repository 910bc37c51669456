/*
 * Reports removing a Quotation Comparison without a write lock; the base template yields the
 * message "Cannot remove Quotation Comparison without GetForWrite."
 */
namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonAttemptedRemoveWithoutWriteLockException : AttemptedToRemoveWithoutWriteLockException, IAmAnExpertEstimationException
    {
        private const string TypeName = "Quotation Comparison";

        public QuotationComparisonAttemptedRemoveWithoutWriteLockException() : base(TypeName)
        {
        }
    }
}
