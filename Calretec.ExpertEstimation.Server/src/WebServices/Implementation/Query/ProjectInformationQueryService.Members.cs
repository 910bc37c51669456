/*
 * Declares the three readonly collaborators of ProjectInformationQueryService: a calculation
 * scheduler, the connected-client manager and the lock manager. Only a constructor can assign
 * them.
 */
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Massaging;
using Calretec.ExpertEstimation.Dtos.MessageSubscription;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    partial class ProjectInformationQueryService
    {
        private readonly Domain.Interfaces.ICalculationScheduler _calculationScheduler;
        private readonly IConnectedClientManager _connectedClientManager;
        private readonly ILockManager _lockManager;
    }
}
