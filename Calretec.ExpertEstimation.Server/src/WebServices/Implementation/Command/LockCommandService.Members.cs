/*
 * Gives LockCommandService its readonly lock manager field, which only a constructor can assign.
 */
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    partial class LockCommandService
    {
        private readonly ILockManager _lockManager;
    }
}
