/*
 * Response carrying the calendar totals of a template, plus the error and info message lists
 * overridden from ResponseBase.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.ResourceCalculationTemplates.Query
{
    [DataContract]
    [ProtoContract]
    public class GetTemplateCalendarTotalsResponse : ResponseBase
    {
        [DataMember]
        [ProtoMember(1)]
        public TemplateCalendarTotalsDto TemplateCalendarTotal { get; set; }
        /// <summary>
        /// Message tags 1000 and 1001 leave the low range free for payload fields.
        /// </summary>
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
