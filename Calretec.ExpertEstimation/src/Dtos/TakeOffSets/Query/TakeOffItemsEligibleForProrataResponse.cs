using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TakeOffSets.Query
{
    /// <summary>
    ///  Response For TakeOffItemsEligibleForProrata
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class TakeOffItemsEligibleForProrataResponse : ResponseBase
    {
        /// <summary>
        ///  Items of type ProrataEligibleItemDto.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public List<ProrataEligibleItemDto> Items { get; set; } = new List<ProrataEligibleItemDto>();

        /// <summary>
        /// ErrorMessages
        /// </summary>
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        /// <summary>
        /// InfoMessages
        /// </summary>
        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
