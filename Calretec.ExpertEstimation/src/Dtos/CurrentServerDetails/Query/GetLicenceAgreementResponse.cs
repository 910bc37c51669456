/*
 * Returns the licence agreement as a single string at protobuf field 1, alongside the error and
 * info message lists shared with other responses.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.CurrentServerDetails.Query
{
    [ProtoContract]
    [DataContract]
    public class GetLicenceAgreementResponse : ResponseBase
    {
        /// <summary>
        /// No default is assigned, so this stays null until set.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public string LicenceAgreement { get; set; }

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
