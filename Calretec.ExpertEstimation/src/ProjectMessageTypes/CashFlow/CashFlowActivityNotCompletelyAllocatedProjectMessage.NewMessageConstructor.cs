using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.CashFlow
{
    public partial class CashFlowActivityNotCompletelyAllocatedProjectMessage
    {
        /// <summary>
        /// A new message; its text is the message resource filled in with the given values, which
        /// are kept so that a copy can rebuild it.
        /// </summary>
        public CashFlowActivityNotCompletelyAllocatedProjectMessage(int activityNumber, string activityName, Guid entityId, decimal? quantity, decimal allocatedQuantity, Guid? childEntityId = null)
            : base(ProjectMessageSource.CashFlowResourceUsage, ProjectMessageViewAction.Highlight, ProjectMessageTypeResources.CashFlowActivityNotCompletelyAllocated.FormatWith(activityNumber, activityName, quantity, allocatedQuantity), null, entityId, childEntityId: childEntityId)
        {
            ActivityNumber = activityNumber;
            ActivityName = activityName;
            Quantity = quantity;
            AllocatedQuantity = allocatedQuantity;
        }
    }
}
