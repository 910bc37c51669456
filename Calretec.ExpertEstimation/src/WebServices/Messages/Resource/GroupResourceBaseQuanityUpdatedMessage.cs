
/*
 * Project-scoped message carrying updated base quantities per group resource as a Guid-to-decimal
 * map.
 */
using ProtoBuf;

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
    [DataContract, ProtoContract]
    public sealed class GroupResourceBaseQuanityUpdatedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// The initialiser means a message built by the parameterless constructor starts with an
        /// empty map rather than null; OverwriteList makes protobuf-net replace that map when
        /// decoding.
        /// </summary>
        [DataMember, ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, decimal> UpdatedBaseQuantitiesById { get; set; } = new Dictionary<Guid, decimal>();

        public GroupResourceBaseQuanityUpdatedMessage()
            : base(Guid.Empty)
        { }

        public GroupResourceBaseQuanityUpdatedMessage(Guid projectId, Dictionary<Guid, decimal> updatedBaseQuantitiesById)
            : base(projectId)
        {
            UpdatedBaseQuantitiesById = updatedBaseQuantitiesById;
        }
    }
}
