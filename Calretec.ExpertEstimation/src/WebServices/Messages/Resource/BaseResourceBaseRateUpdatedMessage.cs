
/*
 * Project-scoped message that carries updated base rates as a map from Guid to decimal,
 * serializable by both DataContractSerializer and protobuf-net.
 */
using ProtoBuf;

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
    [DataContract, ProtoContract]
    public sealed class BaseResourceBaseRateUpdatedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// OverwriteList makes protobuf-net replace this initialised empty dictionary instead of
        /// adding decoded entries to it.
        /// </summary>
        [DataMember, ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, decimal> UpdatedResourceRatesById { get; set; } = new Dictionary<Guid, decimal>();

        public BaseResourceBaseRateUpdatedMessage()
            : base(Guid.Empty)
        { }

        public BaseResourceBaseRateUpdatedMessage(Guid projectId, Dictionary<Guid, decimal> updatedResourceRatesById)
            : base(projectId)
        {
            UpdatedResourceRatesById = updatedResourceRatesById;
        }
    }
}
