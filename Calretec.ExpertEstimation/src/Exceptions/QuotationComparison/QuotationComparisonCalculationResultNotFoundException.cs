/*
 * Exception for a quotation comparison whose calculated result is missing. The message identifies
 * the comparison only by its Guid, which fills {0} of the template.
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonCalculationResultNotFoundException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "Quotation Comparison Calculation Result with Id of {0} not found.";
        public QuotationComparisonCalculationResultNotFoundException(Guid quotationComparisonId)
           : base(MessageTemplate.FormatWith(quotationComparisonId)) { }
    }
}
