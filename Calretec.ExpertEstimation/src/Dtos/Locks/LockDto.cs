using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Locks
{
    /// <summary>
    /// A lock a client holds on one record of a project. Id names the lock itself, so it can be
    /// released without knowing the record; LockScope groups the locks taken by one operation.
    /// </summary>
    [ProtoContract]
    [DataContract]
    [Serializable]
    public class LockDto
    {
        // ReSharper disable once UnusedMember.Local
        private LockDto()
        {
        }

        /// <summary>
        /// Creates a new lock with a new unique Id.
        /// </summary>
        public LockDto(Guid recordId, Guid projectId, int clientId, Guid lockScope)
        {
            Id = Guid.NewGuid();
            RecordId = recordId;
            ProjectId = projectId;
            ClientId = clientId;
            LockScope = lockScope;
        }

        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; private set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid RecordId { get; private set; }

        [ProtoMember(3)]
        [DataMember]
        public Guid ProjectId { get; private set; }

        [ProtoMember(4)]
        [DataMember]
        public int ClientId { get; private set; }

        [ProtoMember(5)]
        [DataMember]
        public Guid LockScope { get; private set; }
    }
}
