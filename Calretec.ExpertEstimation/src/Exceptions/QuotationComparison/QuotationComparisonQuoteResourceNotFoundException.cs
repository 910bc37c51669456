/*
 * Exception for a quotation comparison quote resource that cannot be found by Guid. The resource
 * id fills {0}, and no comparison is named.
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonQuoteResourceNotFoundException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "Quotation Comparison Quote Resource with Id of {0} not found.";
        public QuotationComparisonQuoteResourceNotFoundException(Guid resourceId)
            : base(MessageTemplate.FormatWith(resourceId)) { }
    }
}
