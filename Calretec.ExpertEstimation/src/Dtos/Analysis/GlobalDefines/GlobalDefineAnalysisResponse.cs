/*
 * Response that pairs one global-define analysis result with the error and info message lists that
 * override those declared on ResponseBase.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Analysis.GlobalDefines
{
    [ProtoContract]
    [DataContract]
    public class GlobalDefineAnalysisResponse : ResponseBase
    {
        [ProtoMember(1)]
        [DataMember]
        public GlobalDefineAnalysisDto GlobalDefineAnalysisResult { get; set; }

        /// <summary>
        /// The message lists use tags 1000 and 1001, apart from the payload's tag 1. New payload
        /// members must avoid all three.
        /// </summary>
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
