using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.CashFlow
{
    public partial class CashFlowActivityWithNoWorkingDaysProjectMessage
    {
        /// <summary>
        /// A new message; its text is the message resource filled in with the given values, which
        /// are kept so that a copy can rebuild it.
        /// </summary>
        public CashFlowActivityWithNoWorkingDaysProjectMessage(int activityNumber, string activityName, Guid entityId, Guid? childEntityId = null)
            : base(ProjectMessageSource.CashFlowResourceUsage, ProjectMessageViewAction.Highlight, ProjectMessageTypeResources.CashFlowActivityWithNoWorkingDays.FormatWith(activityNumber, activityName), null, entityId, childEntityId: childEntityId)
        {
            ActivityNumber = activityNumber;
            ActivityName = activityName;
        }
    }
}
