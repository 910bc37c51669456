/*
 * Response carrying a nullable decimal ProjectTotal with the error and info message lists.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects.Query
{
    [ProtoContract]
    [DataContract(IsReference = true)]
    public class GetProjectTotalResponse : ResponseBase
    {
        /// <summary>
        /// Nullable so the response can say no total exists, which differs from a total of 0; null
        /// is simply left out of the protobuf stream.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public decimal? ProjectTotal { get; set; }

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
