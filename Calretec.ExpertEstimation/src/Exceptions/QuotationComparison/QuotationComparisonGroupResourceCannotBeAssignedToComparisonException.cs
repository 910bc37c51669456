/*
 * Exception for group resources that cannot join a quotation comparison. It takes the names as one
 * string that the caller has already formatted, and inserts it unchanged into {0}.
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonGroupResourceCannotBeAssignedToComparisonException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "The Group Resource(s) {0} cannot be assigned to a Quotation Comparison.";
        public QuotationComparisonGroupResourceCannotBeAssignedToComparisonException(string groupResourceNames)
            : base(MessageTemplate.FormatWith(groupResourceNames))
        { }
    }
}
