/*
 * Response carrying one resource calculation sheet, plus the error and info message lists
 * overridden from ResponseBase.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.ResourceCalculationTemplates.Query
{
    [DataContract]
    [ProtoContract]
    public class GetCalculationSheetResponse : ResponseBase
    {
        [DataMember]
        [ProtoMember(1)]
        public ResourceCalculationSheetDto ResourceCalculationSheet { get; set; }
        /// <summary>
        /// Tags 1000 and 1001 stay clear of payload tag 1, which leaves low tags free for payload
        /// fields.
        /// </summary>
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
