/*
 * A response type that protobuf-net and DataContract serializers can both carry, holding two Guid
 * lookups and the error and info message lists it overrides from ResponseBase.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.CodeSet
{

    [ProtoContract]
    [DataContract]
    public class CodeSetsPasteResponse : ResponseBase
    {
        /// <summary>
        /// Protobuf tag numbers identify fields on the wire, so they must stay fixed once clients
        /// use them.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Dictionary<Guid, Guid> PastedCodeSetLookup { get; set; } = new Dictionary<Guid, Guid>();
        /// <summary>
        /// Each outer Guid key selects its own inner Guid-to-Guid map.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public Dictionary<Guid, Dictionary<Guid, Guid>> PastedCodesByCodeSetIdLookup { get; set; } = new Dictionary<Guid, Dictionary<Guid, Guid>>();
        /// <summary>
        /// Tags 1000 and 1001 are kept apart from payload tags 1 and 2.
        /// </summary>
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();

        /// <summary>
        /// Every new instance starts with empty, non-null lookups.
        /// </summary>
        public CodeSetsPasteResponse()
        {
            PastedCodeSetLookup = new Dictionary<Guid, Guid>();
            PastedCodesByCodeSetIdLookup = new Dictionary<Guid, Dictionary<Guid, Guid>>();
        }
    }
}
