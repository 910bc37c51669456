/*
 * Response carrying one boolean Result with the error and info message lists overridden from
 * ResponseBase.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects.Query
{
    [ProtoContract]
    [DataContract(IsReference = true)]
    public class HasScheduledCalculationResponse : ResponseBase
    {
        /// <summary>
        /// Unset and false both read back as false, as protobuf-net omits a false bool from the
        /// stream.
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
