using System;
using System.Runtime.Serialization;

using Calretec.ExpertEstimation.Dtos.Locks;

using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    /// <summary>
    /// Announces newly acquired locks together with the full current lock set. A receiver can
    /// rebuild its lock state from CurrentLocks alone, whatever the order messages arrive in.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class LocksAcquiredMessage : ProjectScopedMessage
    {
        #region Properties

        /// <summary>
        /// Contains all the locks that are currently being acquired.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public LockDto[] NewlyAcquiredLocks { get; private set; } = Array.Empty<LockDto>();

        /// <summary>
        /// The complete set of current locks for the project. This is needed in order to prevent a race condition.
        /// </summary>
        [DataMember]
        [ProtoMember(2, OverwriteList = true)]
        public LockDto[] CurrentLocks { get; private set; } = Array.Empty<LockDto>();

        #endregion

        #region Constructors

        // For De-Serialization
        private LocksAcquiredMessage() : base(Guid.Empty) { }

        /// <summary>
        /// Arrays are stored as given. Passing null replaces the empty default.
        /// </summary>
        public LocksAcquiredMessage(Guid projectId, LockDto[] newlyAcquiredLocks, LockDto[] currentLocks) : base(projectId)
        {
            NewlyAcquiredLocks = newlyAcquiredLocks;
            CurrentLocks = currentLocks;
        }

        #endregion
    }
}
