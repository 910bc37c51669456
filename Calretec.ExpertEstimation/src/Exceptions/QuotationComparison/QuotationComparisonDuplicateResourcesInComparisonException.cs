/*
 * Exception for resources assigned more than once in a comparison. The comparison name fills {0};
 * the params resource names are comma-joined without quotes or spaces into {1}, so ("R1", "R2")
 * gives "R1,R2".
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.QuotationComparison
{
    public class QuotationComparisonDuplicateResourcesInComparisonException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "Cannot update Quotation Resources in Quotation Comparison '{0}' as duplicate assignment(s) have been made with resource(s) : {1}.";
        public QuotationComparisonDuplicateResourcesInComparisonException(string quotationComparisonName, params string[] duplicateResourceNames)
            : base(MessageTemplate.FormatWith(quotationComparisonName, string.Join(",", duplicateResourceNames))) { }
    }
}
