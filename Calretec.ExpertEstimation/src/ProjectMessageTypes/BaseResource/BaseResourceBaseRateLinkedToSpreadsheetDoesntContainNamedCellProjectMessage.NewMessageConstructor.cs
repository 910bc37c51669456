using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.BaseResource
{
    public partial class BaseResourceBaseRateLinkedToSpreadsheetDoesntContainNamedCellProjectMessage
    {
        /// <summary>
        /// A new message; its text is the message resource filled in with the given values, which
        /// are kept so that a copy can rebuild it.
        /// </summary>
        public BaseResourceBaseRateLinkedToSpreadsheetDoesntContainNamedCellProjectMessage(string resourceName, string namedCellDisplayName, Guid entityId)
            : base(ProjectMessageSource.SpreadsheetValuesTypes, ProjectMessageViewAction.Highlight, ProjectMessageTypeResources.BaseResourceBaseRateLinkedToSpreadsheetDoesntContainNamedCell.FormatWith(resourceName, namedCellDisplayName), null, entityId, entityName: resourceName)
        {
            ResourceName = resourceName;
            NamedCellDisplayName = namedCellDisplayName;
        }
    }
}
