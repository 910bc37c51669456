using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.QuotationComparison
{
    public partial class QuotationComparisonQuotedQuantitiesDifferFromUseInProjectQuantitiesProjectMessage
    {
        /// <summary>
        /// A new message; its text is the message resource filled in with the given values, which
        /// are kept so that a copy can rebuild it.
        /// </summary>
        public QuotationComparisonQuotedQuantitiesDifferFromUseInProjectQuantitiesProjectMessage(string quoteComparisonName, string resourceNames, Guid entityId)
            : base(ProjectMessageSource.QuotationComparison, ProjectMessageViewAction.Highlight, ProjectMessageTypeResources.QuotationComparisonQuotedQuantitiesDifferFromUseInProjectQuantities.FormatWith(quoteComparisonName, resourceNames), null, entityId, entityName: quoteComparisonName)
        {
            QuoteComparisonName = quoteComparisonName;
            ResourceNames = resourceNames;
        }
    }
}
