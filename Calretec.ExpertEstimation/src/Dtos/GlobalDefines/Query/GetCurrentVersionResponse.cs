/*
 * Returns the current global define version number, together with error and info messages.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.GlobalDefines.Query
{
    [ProtoContract]
    [DataContract]
    public class GetCurrentVersionResponse : ResponseBase
    {
        /// <summary>
        /// An int that defaults to 0 when it is never set.
        /// </summary>
        [DataMember, ProtoMember(1)]
        public int CurrentVersion { get; set; }

        [DataMember, ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [DataMember, ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
