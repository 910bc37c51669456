/*
 * Response holding one boolean Result next to the error and info message lists it overrides from
 * ResponseBase, tagged for both protobuf-net and DataContractSerializer.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Projects.Query
{
    [ProtoContract]
    [DataContract(IsReference = true)]
    public class DoAllResourcesHaveSellRatesResponse : ResponseBase
    {
        /// <summary>
        /// A false Result is the protobuf default and is left out of the stream, so the reader
        /// cannot tell false from unset.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public bool Result { get; set; }

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
