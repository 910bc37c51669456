/*
 * Declares ProjectAggregateCacheCleanupAgent as a service started with the application and gives
 * it a project interest subscription manager.
 */
using Calretec.ExpertEstimation.Domain.Services;
using StartOrder = Calretec.ExpertEstimation.Domain.StartOrder;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Server.Infrastructure
{
    partial class ProjectAggregateCacheCleanupAgent : IStartWhenAppStarts
    {
        private readonly IInterestSubscriptionManager _interestSubscriptionManager;
    }
}
