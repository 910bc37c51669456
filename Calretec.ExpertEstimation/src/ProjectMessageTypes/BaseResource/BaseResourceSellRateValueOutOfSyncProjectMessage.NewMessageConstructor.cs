using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.BaseResource
{
    public partial class BaseResourceSellRateValueOutOfSyncProjectMessage
    {
        /// <summary>
        /// A new message; its text is the message resource filled in with the given values, which
        /// are kept so that a copy can rebuild it.
        /// </summary>
        public BaseResourceSellRateValueOutOfSyncProjectMessage(string resourceName, decimal? currentSellRate, string namedCellDisplayName, decimal? spreadsheetValue, Guid entityId)
            : base(ProjectMessageSource.SpreadsheetValuesTypes, ProjectMessageViewAction.Highlight, ProjectMessageTypeResources.BaseResourceSellRateValueOutOfSync.FormatWith(resourceName, currentSellRate, namedCellDisplayName, spreadsheetValue), null, entityId, entityName: resourceName)
        {
            ResourceName = resourceName;
            CurrentSellRate = currentSellRate;
            NamedCellDisplayName = namedCellDisplayName;
            SpreadsheetValue = spreadsheetValue;
        }
    }
}
