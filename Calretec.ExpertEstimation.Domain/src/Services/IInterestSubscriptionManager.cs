/*
 * Declares per-project interest tracking. Subscribing returns a subscriber Guid, and that Guid
 * must be passed back with the same project id to unsubscribe. Events signal an added subscriber,
 * a removed subscriber and subscriptions becoming empty.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public interface IInterestSubscriptionManager
    {
        HashSet<Guid> GetProjectsWithActiveSubscriptions();

        Guid SubscribeToProject(Guid projectId);

        void UnsubscribeFromProject(Guid subscriberId, Guid projectId);

        bool DoesInterestExistForProject(Guid projectId);

        event EventHandler<InterestSubscriptionManagerEventArgs> SubscriberAdded;

        event EventHandler<InterestSubscriptionManagerEventArgs> SubscriberRemoved;

        event EventHandler<InterestSubscriptionManagerEventArgs> SubscriptionsEmptied;

    }
}
