using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.GroupResources
{
    public partial class UnfinishedGroupResourceProjectMessage
    {
        /// <summary>
        /// A new message; its text is the message resource filled in with the given values, which
        /// are kept so that a copy can rebuild it.
        /// </summary>
        public UnfinishedGroupResourceProjectMessage(Guid[] unfinishedGroupResourceIds, Guid entityId)
            : base(ProjectMessageSource.GroupResources, ProjectMessageViewAction.None, ProjectMessageTypeResources.UnfinishedGroupResourceFormattedMessage.FormatWith(unfinishedGroupResourceIds?.Length ?? 0), null, entityId)
        {
            UnfinishedGroupResourceIds = unfinishedGroupResourceIds;
        }
    }
}
