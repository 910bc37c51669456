using System;
using System.Collections.Generic;
using System.Linq;
using Serilog;
using Calretec.ExpertEstimation.Domain;
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Concurrent;

namespace Calretec.ExpertEstimation.Infrastructure.Services
{
    /// <summary>
    /// Maps each project id to the set of subscriber ids interested in it; the inner dictionary is
    /// used as a concurrent set and its bool values carry no meaning.
    /// </summary>
    public class InterestSubscriptionManager : IInterestSubscriptionManager
    {
        public event EventHandler<InterestSubscriptionManagerEventArgs> SubscriberAdded;
        public event EventHandler<InterestSubscriptionManagerEventArgs> SubscriberRemoved;
        public event EventHandler<InterestSubscriptionManagerEventArgs> SubscriptionsEmptied;
        /// <summary>
        /// Entries are never removed, only emptied, so a project key stays with an empty set after
        /// its last subscriber leaves.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, bool>> _projectInterest = new();

        /// <summary>
        ///     Gets a hash set of project IDs who have at least one subscriber to the project.
        /// </summary>
        public HashSet<Guid> GetProjectsWithActiveSubscriptions()
        {
            // Keys are copied first because entries with empty sets remain in the map and must be
            // filtered out.
            return _projectInterest
                .Keys
                .ToArray()
                .Where(DoesInterestExistForProject)
                .ToHashSet();
        }

        /// <summary>
        /// Identifies connections (subscribers) as interested in a project.
        /// </summary>
        /// <returns>Guid of the subscriber.</returns>
        public Guid SubscribeToProject(Guid projectId)
        {
            // Each call makes a fresh subscriber id, so the same connection subscribing twice
            // holds two separate subscriptions and must unsubscribe each.
            Guid subscriberId = Guid.NewGuid();

            // AddOrUpdate may run the delegates more than once under contention; TryAdd keeps a
            // repeat from adding a duplicate.
            _projectInterest.AddOrUpdate(
                projectId,
                _ =>
                {
                    ConcurrentDictionary<Guid, bool> subscriptions = new();
                    subscriptions.TryAdd(subscriberId, true);
                    return subscriptions;
                },
                (_, existingSubscriberIds) =>
                {
                    existingSubscriberIds.TryAdd(subscriberId, true);
                    return existingSubscriberIds;
                }
            );

            Log.Debug(
                "[ISM] [Project Id: {projectId}] [Subscriber Id:{subscriberId}] [Project Subscribers: {subscribers}]- SubscribeToProject",
                projectId, subscriberId, _projectInterest[projectId].Count
            );

            // Raise the event
            OnSubscriberAdded(subscriberId, projectId);

            // Update the Calretec Performance Counters
            PerformanceCounters.UpdateCounter(
                ExpertEstimationPerformanceCounterType.OpenProjectCount,
                _projectInterest.Count(
                    pi => !pi.Value.IsEmpty
                )
            );

            return subscriberId;
        }

        /// <summary>
        /// Removes connections (subscribers) as interested in a project.
        /// </summary>
        public void UnsubscribeFromProject(Guid subscriberId, Guid projectId)
        {
            // Using AddOrUpdate rather than TryGetValue means an unknown project gets an empty
            // entry, which keeps the indexer in the log call below from throwing.
            _projectInterest.AddOrUpdate(
                projectId,
                _ => new ConcurrentDictionary<Guid, bool>(),   // Add (should not happen).
                (Guid id, ConcurrentDictionary<Guid, bool> existingSubscriberIds) =>
                {
                    existingSubscriberIds.TryRemove(subscriberId, out _);

                    // The emptied event fires from inside the update delegate, so it may fire more
                    // than once under contention, and it fires again for every later unsubscribe
                    // of an unknown subscriber.
                    if (existingSubscriberIds.None())
                    {
                        // Raise the subscriptions emptied event.
                        RaiseSubscriptionsEmptiedEvent(projectId);
                    }

                    return existingSubscriberIds;
                }
            );

            Log.Debug(
                "[ISM] [Project Id: {projectId}] [Subscriber Id:{subscriberId}] [Project Subscribers: {subscribers}]- UnsubcsribeFromProject",
                projectId, subscriberId, _projectInterest[projectId].Count
            );

            // Raise the event
            OnSubscriberRemoved(subscriberId, projectId);
        }

        /// <summary>
        /// Returns true when someone is interested in a project.
        /// </summary>
        /// <returns>True if someone is interested in a project; false otherwise.</returns>
        public bool DoesInterestExistForProject(Guid projectId)
        {
            // A project with an empty subscriber set reports no interest, just like an absent one.
            return
                _projectInterest.TryGetValue(projectId, out var subscribers) &&
                subscribers.Any();
        }

        /// <summary>
        /// Raises the subscriber added event.
        /// </summary>
        /// <param name="subscriberId">The subscriber id.</param>
        /// <param name="projectId">The project id.</param>
        private void OnSubscriberAdded(Guid subscriberId, Guid projectId)
        {
            if (SubscriberAdded == null)
                return;

            Log.Debug(
                "[ISM] [Project Id: {projectId}] [Subscriber Id:{subscriberId}] - OnSubscriberAdded-RaiseEvent",
                projectId, subscriberId
            );

            SubscriberAdded.Invoke(this, new InterestSubscriptionManagerEventArgs(subscriberId, projectId));
        }

        /// <summary>
        /// Raises the subscriber removed event.
        /// </summary>
        /// <param name="subscriberId">The subscriber id.</param>
        /// <param name="projectId">The project id.</param>
        private void OnSubscriberRemoved(Guid subscriberId, Guid projectId)
        {
            if (SubscriberRemoved == null)
                return;

            Log.Debug(
                "[ISM] [Project Id: {projectId}] [Subscriber Id:{subscriberId}] - OnSubscriberRemoved-RaiseEvent",
                projectId, subscriberId
            );

            SubscriberRemoved.Invoke(this, new InterestSubscriptionManagerEventArgs(subscriberId, projectId));
        }

        /// <summary>
        /// Raises the subscriptions emptied event.
        /// </summary>
        private void RaiseSubscriptionsEmptiedEvent(Guid projectId)
        {
            // Update the Calretec Performance Counters
            PerformanceCounters.UpdateCounter(
                ExpertEstimationPerformanceCounterType.OpenProjectCount,
                _projectInterest.Count(
                    pi => !pi.Value.IsEmpty
                )
            );

            // Guid.Empty stands in for the subscriber because this event concerns the project as a
            // whole.
            SubscriptionsEmptied?.Invoke(this, new InterestSubscriptionManagerEventArgs(Guid.Empty, projectId));
        }
    }
}
