using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.BaseResource
{
    public partial class BaseResourceBaseRateValueOutOfSyncProjectMessage
    {
        /// <summary>
        /// A new message; its text is the message resource filled in with the given values, which
        /// are kept so that a copy can rebuild it.
        /// </summary>
        public BaseResourceBaseRateValueOutOfSyncProjectMessage(string resourceName, decimal currentBaseRate, string namedCellDisplayName, decimal? spreadsheetValue, Guid entityId)
            : base(ProjectMessageSource.SpreadsheetValuesTypes, ProjectMessageViewAction.Highlight, ProjectMessageTypeResources.BaseResourceBaseRateValueOutOfSync.FormatWith(resourceName, currentBaseRate, namedCellDisplayName, spreadsheetValue), null, entityId, entityName: resourceName)
        {
            ResourceName = resourceName;
            CurrentBaseRate = currentBaseRate;
            NamedCellDisplayName = namedCellDisplayName;
            SpreadsheetValue = spreadsheetValue;
        }
    }
}
