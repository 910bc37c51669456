/*
 * Maps resources of a project to nullable comparison ids, reporting which quotation comparison
 * each resource is used in.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
    [DataContract, ProtoBuf.ProtoContract]
    public sealed class ResourceUsedInQuoteUpdatedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Values are Guid?, so an entry's value may be null. The private setter limits assignment
        /// to the constructor or a serializer.
        /// </summary>
        [DataMember, ProtoBuf.ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, Guid?> ResourceComparisonIds { get; private set; } = new Dictionary<Guid, Guid?>();

        public ResourceUsedInQuoteUpdatedMessage() : base(Guid.Empty)
        { }

        /// <summary>
        /// Stores the caller's dictionary by reference.
        /// </summary>
        public ResourceUsedInQuoteUpdatedMessage(Guid projectId, Dictionary<Guid, Guid?> resourceComparisonIds ) : base(projectId)
        {
            ResourceComparisonIds = resourceComparisonIds;
        }

        
    }
}
