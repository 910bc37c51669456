/*
 * Reports adding a Quotation Comparison without a write lock; the base template yields "Cannot add
 * Quotation Comparison without GetForWrite."
 */
namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonAttemptedAddWithoutWriteLockException : AttemptedToAddWithoutWriteLockException, IAmAnExpertEstimationException
    {
        private const string TypeName = "Quotation Comparison";

        public QuotationComparisonAttemptedAddWithoutWriteLockException() : base(TypeName)
        {
        }
    }
}
