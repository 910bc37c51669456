/*
 * Response that pairs one currency analysis result with the error and info message lists that
 * override those declared on ResponseBase.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Analysis.CurrencyAnalysis
{
    [ProtoContract]
    [DataContract]
    public class GetCurrencyAnalysisResponse : ResponseBase
    {
        [ProtoMember(1)]
        [DataMember]
        public CurrencyAnalysisDto CurrencyAnalysisResult { get; set; }

        /// <summary>
        /// The message lists use tags 1000 and 1001, apart from the payload's tag 1. A new payload
        /// member needs a tag that avoids all three.
        /// </summary>
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
