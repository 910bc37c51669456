
/*
 * Carries updated tax imposts for one project as a Guid-to-decimal map, serializable with either
 * DataContractSerializer or protobuf-net.
 */
using ProtoBuf;

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
    [DataContract, ProtoContract]
    public sealed class BaseResourceTaxImpostUpdatedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Tag 1 is the protobuf-net field number; changing it stops this field being read from
        /// messages serialized with tag 1.
        /// </summary>
        [DataMember, ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, decimal> UpdatedTaxImpostsById { get; set; } = new Dictionary<Guid, decimal>();

        public BaseResourceTaxImpostUpdatedMessage()
            : base(Guid.Empty)
        { }

        public BaseResourceTaxImpostUpdatedMessage(Guid projectId, Dictionary<Guid, decimal> updatedTaxImpostsById)
            : base(projectId)
        {
            UpdatedTaxImpostsById = updatedTaxImpostsById;
        }
    }
}
