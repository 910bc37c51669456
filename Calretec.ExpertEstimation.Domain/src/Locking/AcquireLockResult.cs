/*
 * Result of a lock request: locks newly acquired and existing out-of-scope locks, each defaulting
 * to empty.
 */
using Calretec.ExpertEstimation.Dtos.Locks;

namespace Calretec.ExpertEstimation.Domain.Locking
{
   public class AcquireLockResult
   {
      public LockDto[] ExistingOutOfScopeLocks { get; set; } = System.Array.Empty<LockDto>();
      public LockDto[] NewlyAcquiredLocks { get; set; } = System.Array.Empty<LockDto>();
   }
}
