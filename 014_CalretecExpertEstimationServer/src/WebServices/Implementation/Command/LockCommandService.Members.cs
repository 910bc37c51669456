using Calretec.ExpertEstimation.Dtos.Locks;
using Calretec.ExpertEstimation.Dtos.Locks.Query;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    partial class LockCommandService
    {
        private readonly ILockManager _lockManager;
    }
}
