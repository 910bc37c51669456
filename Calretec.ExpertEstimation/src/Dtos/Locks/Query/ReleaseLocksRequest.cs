using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Locks.Query
{
    /// <summary>
    /// Request object for the ReleaseLocks query.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public sealed class ReleaseLocksRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Private parameterless constructor exists only for deserialization; callers go through
        /// the constructor taking lock ids.
        /// </summary>
        private ReleaseLocksRequest()
        {}

        /// <summary>
        /// Constructs a ReleaseLocks request to release the specified list of locks.
        /// </summary>
        /// <param name="lockIds"></param>
        public ReleaseLocksRequest(Guid[] lockIds)
        {
            // Passing null overwrites the empty default array.
            LockIds = lockIds;
        }

        /// <summary>
        /// A list of lock ids to release.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid[] LockIds { get; private set; } = Array.Empty<Guid>();
    }
}
