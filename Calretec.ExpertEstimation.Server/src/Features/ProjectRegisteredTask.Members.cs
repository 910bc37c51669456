/*
 * Holds the subscription manager through which ProjectRegisteredTask subscribes to and
 * unsubscribes from projects.
 */
using Calretec.ExpertEstimation.Domain.Services;

namespace Calretec.ExpertEstimation.Server.Features
{
    partial class ProjectRegisteredTask
    {
        private readonly IInterestSubscriptionManager _interestSubscriptionManager;
    }
}
