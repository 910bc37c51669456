/*
 * Exception for updating a comparison resource whose Guid does not exist. Unlike most of these
 * exceptions, the comparison name comes first and fills {0}, and the resource id fills {1}.
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonResourceForResourceIdDoesNotExistException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "Cannot update Quotation Comparison Resource in Quotation Comparison '{0}'. Resource with Id {1} does not exist.";
        public QuotationComparisonResourceForResourceIdDoesNotExistException(string comparisonName, Guid resourceId)
            : base(MessageTemplate.FormatWith(comparisonName, resourceId)) { }
    }
}
