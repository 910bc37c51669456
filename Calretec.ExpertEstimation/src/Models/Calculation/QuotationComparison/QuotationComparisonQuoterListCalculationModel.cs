/*
 * Wraps the quoters of one comparison. The list passed in is stored as it is, so it may be null or
 * shared with the caller.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Models.Calculation.QuotationComparison
{
    public class QuotationComparisonQuoterListCalculationModel
    {
        public QuotationComparisonQuoterListCalculationModel(List<IQuotationComparisonQuoterCalculationModel> quoters)
        {
            Quoters = quoters;
        }

        public List<IQuotationComparisonQuoterCalculationModel> Quoters { get; }
    }
}
