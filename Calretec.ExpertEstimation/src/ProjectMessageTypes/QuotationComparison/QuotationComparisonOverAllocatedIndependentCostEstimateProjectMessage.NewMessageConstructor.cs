using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.QuotationComparison
{
    public partial class QuotationComparisonOverAllocatedIndependentCostEstimateProjectMessage
    {
        /// <summary>
        /// A new message; its text is the message resource filled in with the given values, which
        /// are kept so that a copy can rebuild it.
        /// </summary>
        public QuotationComparisonOverAllocatedIndependentCostEstimateProjectMessage(string quoterName, string quoteComparisonName, Guid entityId, Guid? childEntityId = null)
            : base(ProjectMessageSource.QuotationComparison, ProjectMessageViewAction.Highlight, ProjectMessageTypeResources.QuotationComparisonOverAllocatedIndependentCostEstimate.FormatWith(quoterName, quoteComparisonName), null, entityId, entityName: quoteComparisonName, childEntityName: quoterName, childEntityId: childEntityId)
        {
            QuoterName = quoterName;
            QuoteComparisonName = quoteComparisonName;
        }
    }
}
