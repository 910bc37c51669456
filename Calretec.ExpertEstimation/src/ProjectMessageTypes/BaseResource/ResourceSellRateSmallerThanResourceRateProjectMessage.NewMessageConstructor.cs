using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.BaseResource
{
    public partial class ResourceSellRateSmallerThanResourceRateProjectMessage
    {
        /// <summary>
        /// A new message; its text is the message resource filled in with the given values, which
        /// are kept so that a copy can rebuild it.
        /// </summary>
        public ResourceSellRateSmallerThanResourceRateProjectMessage(string resourceName, Guid entityId)
            : base(ProjectMessageSource.Spread, ProjectMessageViewAction.None, ProjectMessageTypeResources.ResourceSellRateSmallerThanResourceRateMessage.FormatWith(resourceName), null, entityId, entityName: resourceName)
        {
            ResourceName = resourceName;
        }
    }
}
