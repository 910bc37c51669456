/*
 * Response returning a list of CodeSetDto items, empty rather than null on a new instance, plus
 * error and info lists. The lists override ResponseBase members under tags 1000 and 1001, clear of
 * payload tag 1.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.CodeSets.Query
{
    [ProtoContract]
    [DataContract]
    public class GetCodeSetsResponse : ResponseBase
    {
        [ProtoMember(1)]
        [DataMember]
        public List<CodeSetDto> CodeSets { get; set; } = new List<CodeSetDto>();

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
