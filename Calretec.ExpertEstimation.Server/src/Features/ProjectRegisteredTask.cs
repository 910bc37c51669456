/*
 * Tracks interest in a project through the subscription manager in two ways. In the first, a
 * caller subscribes, keeps the returned subscriber id and later passes it back with the project id
 * to unsubscribe. In the second, a single piece of work runs between a subscribe and a matching
 * unsubscribe.
 */
using System;
using Calretec.ExpertEstimation.Domain.Services;

namespace Calretec.ExpertEstimation.Server.Features
{
    public partial class ProjectRegisteredTask : IProjectRegisteredTask
    {
        public ProjectRegisteredTask(IInterestSubscriptionManager interestSubscriptionManager)
        {
            _interestSubscriptionManager = interestSubscriptionManager;
        }
        
        /// <summary>
        /// Returns the subscriber id that the caller must pass to UnregisterProjectInterest later.
        /// </summary>
        public Guid RegisterProjectInterest(Guid projectId)
        {
            return _interestSubscriptionManager.SubscribeToProject(projectId);
        }
        
        /// <summary>
        /// Unsubscribing needs the same project id and the subscriber id that
        /// RegisterProjectInterest returned.
        /// </summary>
        public void UnregisterProjectInterest(Guid subscriberId, Guid projectId)
        {
            _interestSubscriptionManager.UnsubscribeFromProject(subscriberId, projectId);
        }

        /// <summary>
        /// The subscription is released whether work completes or throws.
        /// </summary>
        public TResult ExecuteRegisteredTask<TResult>(Func<TResult> work, Guid projectId)
        {
            // If subscribing throws, the try is never entered, so no unsubscribe is attempted.
            var subscriberId = _interestSubscriptionManager.SubscribeToProject(projectId);
            try
            {
                return work();
            }
            finally
            {
                // The release uses the id returned above, so it removes only this call's
                // subscription.
                _interestSubscriptionManager.UnsubscribeFromProject(subscriberId, projectId);
            }
        }
    }
}
