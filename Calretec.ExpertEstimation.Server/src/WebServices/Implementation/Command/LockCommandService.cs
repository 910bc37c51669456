/*
 * Acquires and releases record locks through the lock manager. On acquire it takes project and
 * client from the current context and copies the manager's result into a transfer object.
 */
using Calretec.ExpertEstimation.Dtos.Locks;
using Calretec.ExpertEstimation.Dtos.Locks.Query;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    public partial class LockCommandService : ILockCommandService
    {
        private readonly ICurrentContext _currentContext;

        public LockCommandService(ILockManager lockManager, ICurrentContext currentContext)
        {
            _lockManager = lockManager;
            _currentContext = currentContext;
        }

        public AcquireLocksResponse Acquire(AcquireLocksRequest request)
        {
            // The scope comes from the request. The result is split into newly acquired locks and
            // existing out-of-scope locks, and both are copied unchanged into the DTO.
            var result = _lockManager.Acquire(request.RecordIds, _currentContext.ProjectId, _currentContext.ClientId, request.LockScope);
            var dto = new AcquireLockResultDto
            {
                ExistingOutOfScopeLocks = result.ExistingOutOfScopeLocks,
                NewlyAcquiredLocks = result.NewlyAcquiredLocks
            };

            return new AcquireLocksResponse { LockResult = dto };
        }

        public ReleaseLocksResponse Release(ReleaseLocksRequest request)
        {
            // Release works by lock id alone, with no project or client, and the response is
            // always empty.
            _lockManager.Release(request.LockIds);
            return new ReleaseLocksResponse { };
        }
    }
}
