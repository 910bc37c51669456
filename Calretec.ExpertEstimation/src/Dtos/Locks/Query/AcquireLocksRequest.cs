using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Locks.Query
{
    /// <summary>
    /// Request object for the AcquireLocks query.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class AcquireLocksRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Parameterless constructor kept private so serializers can build the object while callers
        /// must supply record ids and a lock scope.
        /// </summary>
        private AcquireLocksRequest()
        {}

        /// <summary>
        /// Constructs an AcquireLocks request to lock the specified list of recordIds within
        /// the given lock scope.
        /// </summary>
        /// <param name="recordIds"></param>
        /// <param name="lockScope"></param>
        public AcquireLocksRequest(Guid[] recordIds, Guid lockScope)
        {
            // A null array here replaces the empty default, so callers should pass an empty array
            // rather than null.
            RecordIds = recordIds;
            LockScope = lockScope;
        }

        /// <summary>
        /// List of records to be locked.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid[] RecordIds { get; private set; } = Array.Empty<Guid>();

        /// <summary>
        /// Identifier for all requests associated with a single action, such as a project.
        /// The purpose of locks is to prevent users from modifying the same project simultaneously.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public Guid LockScope { get; private set; }
    }
}
