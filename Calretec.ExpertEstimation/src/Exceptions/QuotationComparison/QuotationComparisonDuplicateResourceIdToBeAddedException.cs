/*
 * Exception for a batch of resources to be added that repeats a resource Id. Only the comparison
 * name appears in the message, not the repeated Id.
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonDuplicateResourceIdToBeAddedException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "A duplicate Id in the Resources to added to Quotation Comparison '{0}'";
        public QuotationComparisonDuplicateResourceIdToBeAddedException(string comparisonName)
            : base(MessageTemplate.FormatWith(comparisonName)) { }
    }
}
