using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.Spreading
{
    public partial class SpreadCalcItemReceivingNoMarginWithResourcesWithSellRatesProjectMessage
    {
        /// <summary>
        /// A new message; its text is the message resource filled in with the given values, which
        /// are kept so that a copy can rebuild it.
        /// </summary>
        public SpreadCalcItemReceivingNoMarginWithResourcesWithSellRatesProjectMessage(int? lineNumber, string itemName, bool isSpreadGroup, Guid entityId)
            : base(ProjectMessageSource.Spread, ProjectMessageViewAction.Highlight, ProjectMessageTypeResources.SpreadCalcItemReceivingNoMarginWithResourcesWithSellRates.FormatWith(lineNumber, itemName), null, entityId, lineNumber: lineNumber, entityName: itemName)
        {
            ItemName = itemName;
            IsSpreadGroup = isSpreadGroup;
        }
    }
}
