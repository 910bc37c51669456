/*
 * Returns the currency list together with error and info message lists, which override
 * ResponseBase members so that each gets its own protobuf field number.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Currencies.Query
{
    [ProtoContract]
    [DataContract]
    public class GetCurrenciesResponse : ResponseBase
    {
        /// <summary>
        /// The payload is field 1 and the messages sit at 1000 and 1001, leaving numbers 2 to 999
        /// free for more payload fields.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<CurrencyEntryDto> CurrencyInfo { get; set; } = new List<CurrencyEntryDto>();

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
