/*
 * Lock record Guid, readable, and set only through SetLockRecordId.
 */
using System;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IHaveALockRecordId
    {
        Guid LockRecordId { get; }
        void SetLockRecordId(Guid lockRecordId);
    }
}
