/*
 * Returns the per-define referenced flags, together with error and info messages.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.GlobalDefines.Query
{
    [ProtoContract]
    [DataContract]
    public class DefineReferenceStatesResponse : ResponseBase
    {
        /// <summary>
        /// Not initialized, so it stays null until something assigns it, unlike the two message
        /// lists, which start empty.
        /// </summary>
        [DataMember, ProtoMember(1)]
        public GlobalDefineReferenceCheckDto GlobalDefineReferenceCheck { get; set; }

        [DataMember, ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [DataMember, ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
