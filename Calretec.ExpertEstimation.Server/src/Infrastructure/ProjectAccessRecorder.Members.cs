/*
 * Declares ProjectAccessRecorder as a service started with the application and gives it a project
 * interest subscription manager.
 */
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services;
using StartOrder = Calretec.ExpertEstimation.Domain.StartOrder;

namespace Calretec.ExpertEstimation.Server.Infrastructure
{
    partial class ProjectAccessRecorder : IStartWhenAppStarts
    {
        private readonly IInterestSubscriptionManager _interestSubscriptionManager;
    }
}
