/*
 * Returns the global define list, if there is one, together with error and info messages.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.GlobalDefines.Query
{
    [ProtoContract]
    [DataContract]
    public class GetGlobalDefinesResponse : ResponseBase
    {
        /// <summary>
        /// Nullable and unset by default, so callers have to handle a response whose list is null.
        /// </summary>
        [DataMember, ProtoMember(1)]
        public GlobalDefineListDto? GlobalDefineList { get; set; }

        [DataMember, ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [DataMember, ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
