/*
 * Project-scoped message carrying the managed defines list of a single group resource, identified
 * by its Guid.
 */
using Calretec.ExpertEstimation.Dtos.CostEstimates;

using ProtoBuf;

using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
    [DataContract, ProtoContract]
    public sealed class GroupResourceManagedDefinesUpdatedMessage : ProjectScopedMessage
    {
        public GroupResourceManagedDefinesUpdatedMessage()
            : base(Guid.Empty)
        {
        }

        public GroupResourceManagedDefinesUpdatedMessage(Guid projectId, Guid resourceId, ManagedDefineListDto managedDefines)
            : base(projectId)
        {
            ResourceId = resourceId;
            ManagedDefines = managedDefines;
        }

        /// <summary>
        /// Tags 1 and 2 fix the protobuf-net field numbers; they, not the declaration or
        /// constructor order, decide the wire layout.
        /// </summary>
        [DataMember, ProtoMember(1)]
        public ManagedDefineListDto ManagedDefines { get; set; }

        [DataMember, ProtoMember(2)]
        public Guid ResourceId { get; set; }
    }
}
