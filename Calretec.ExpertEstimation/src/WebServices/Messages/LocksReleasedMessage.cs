using System;
using System.Runtime.Serialization;

using Calretec.ExpertEstimation.Dtos.Locks;

using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    /// <summary>
    /// Announces released lock ids together with the full current lock set, so a receiver can
    /// resync from CurrentLocks without relying on message order.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class LocksReleasedMessage : ProjectScopedMessage
    {
        #region Properties

        /// <summary>
        /// The Ids of the <see cref="Dtos.Locks.LockDto"/> that were removed.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Guid[] ReleasedLockIds { get; private set; } = Array.Empty<Guid>();

        /// <summary>
        /// The complete set of current locks for the project. This is needed in order to prevent a race condition.
        /// </summary>
        [DataMember]
        [ProtoMember(2, OverwriteList = true)]
        public LockDto[] CurrentLocks { get; private set; } = Array.Empty<LockDto>();

        #endregion

        #region Constructors

        // For De-Serialization
        private LocksReleasedMessage() : base(Guid.Empty) { }

        /// <summary>
        /// Arrays are stored as given. Passing null replaces the empty default.
        /// </summary>
        public LocksReleasedMessage(Guid projectId, Guid[] releasedLockIds, LockDto[] currentLocks) : base(projectId)
        {
            ReleasedLockIds = releasedLockIds;
            CurrentLocks = currentLocks;
        }

        #endregion
    }
}
