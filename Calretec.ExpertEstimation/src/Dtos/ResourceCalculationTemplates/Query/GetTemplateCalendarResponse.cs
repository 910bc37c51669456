/*
 * Response carrying a template calendar, plus the error and info message lists overridden from
 * ResponseBase.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.ResourceCalculationTemplates.Query
{
    [DataContract]
    [ProtoContract]
    public class GetTemplateCalendarResponse : ResponseBase
    {
        [DataMember]
        [ProtoMember(1)]
        public TemplateCalendarDto TemplateCalendar { get; set; }
        /// <summary>
        /// The message lists use tags 1000 and 1001, far from the payload tag, so the two never
        /// collide.
        /// </summary>
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
