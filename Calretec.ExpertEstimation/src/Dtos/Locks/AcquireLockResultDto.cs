using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Locks
{
    /// <summary>
    /// Result object about the outcome of the attempt to acquire a lock.
    /// </summary>
    [ProtoContract]
    [DataContract]
    [Serializable]
    public class AcquireLockResultDto
    {
        /// <summary>
        /// A list of locks that exist outside of the current scope. A lock could exist outside
        /// of the lock scope due to a failure to release the locks previously. This allows that some of
        /// the locks the user requested were already acquired. In the event that some of the locks
        /// are acquired, it's expected that the client would handle this in an appropriate fashion.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public LockDto[] ExistingOutOfScopeLocks { get; set; } = Array.Empty<LockDto>();

        /// <summary>
        /// A list of locks that the requestor has been acquired. These locks are newly recorded in the
        /// database and represent the locks held by the current user.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public LockDto[] NewlyAcquiredLocks { get; set; } = Array.Empty<LockDto>();
    }
}
