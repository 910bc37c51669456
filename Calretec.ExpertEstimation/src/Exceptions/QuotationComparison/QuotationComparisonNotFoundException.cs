/*
 * Serializable exception for a quotation comparison that cannot be found. The comparison's Guid
 * fills {0} of the message, and it is the only detail reported.
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    [Serializable]
    public class QuotationComparisonNotFoundException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "Quotation Comparison with Id of {0} not found.";
        public QuotationComparisonNotFoundException(Guid quotationComparisonId)
            : base(MessageTemplate.FormatWith(quotationComparisonId)) { }
    }
}
