using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.QuotationComparison
{
    public partial class QuotationComparisonQuoteLineFactoredQuantityZeroProjectMessage
    {
        /// <summary>
        /// A new message; its text is the message resource filled in with the given values, which
        /// are kept so that a copy can rebuild it.
        /// </summary>
        public QuotationComparisonQuoteLineFactoredQuantityZeroProjectMessage(int lineNumber, string resourceName, string quoterName, string quoteComparisonName, Guid entityId, Guid? childEntityId, Guid quoteLineId)
            : base(ProjectMessageSource.QuotationComparison, ProjectMessageViewAction.Highlight, ProjectMessageTypeResources.QuotationComparisonQuoteLineFactoredQuantityZero.FormatWith(lineNumber, resourceName, quoterName, quoteComparisonName), null, entityId, entityName: quoteComparisonName, childEntityName: quoterName, costEstimateLineNumber: lineNumber, childEntityId: childEntityId)
        {
            LineNumber = lineNumber;
            QuoteLineId = quoteLineId;
            QuoterName = quoterName;
            QuoteComparisonName = quoteComparisonName;
            ResourceName = resourceName;
        }
    }
}
