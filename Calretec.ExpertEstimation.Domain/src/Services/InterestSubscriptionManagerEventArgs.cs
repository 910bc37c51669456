/*
 * Carries the subscriber and project identifiers of an interest subscription event; both are set
 * once in the constructor and are read-only afterwards.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public class InterestSubscriptionManagerEventArgs : EventArgs
    {
        public InterestSubscriptionManagerEventArgs(Guid subscriberId, Guid projectId)
        {
            SubscriberId = subscriberId;
            ProjectId = projectId;
        }
        
        public Guid SubscriberId { get; }
        public Guid ProjectId { get; }
    }
}
