/*
 * Response pairing a MarginDto with a decimal MarginTotal and the error and info message lists.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects.Query
{
    [ProtoContract]
    [DataContract(IsReference = true)]
    public class GetProjectMarginsResponse : ResponseBase
    {
        [ProtoMember(1)]
        [DataMember]
        public MarginDto Margins { get; set; }

        /// <summary>
        /// Attribute order differs from the other members but has no effect; the field is protobuf
        /// tag 2 either way, and the decimal is 0 when unset.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public decimal MarginTotal { get; set; }

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();

    }
}
