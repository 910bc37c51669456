/*
 * Exception for a quoter Guid that cannot be found in any quotation comparison. Only the id fills
 * {0}, so no comparison name is reported.
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonQuoterNotFoundInAnyComparisonException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "Quotation Comparison Quoter with Id {0} was not found in any Quotation Comparison.";
        public QuotationComparisonQuoterNotFoundInAnyComparisonException(Guid quoterId)
            : base(MessageTemplate.FormatWith(quoterId)) { }
    }
}
