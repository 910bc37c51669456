/*
 * Carries a template calendar's name, description and lines, and derives from EntityDto like the
 * other template DTOs here.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ResourceCalculationTemplates
{
    [ProtoContract, DataContract]
    public class TemplateCalendarDto : EntityDto
    {
        [ProtoMember(1), DataMember]
        public string Name { get; set; }

        [ProtoMember(2), DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Starts empty, and OverwriteList makes a received list replace it rather than add to it.
        /// </summary>
        [ProtoMember(3, OverwriteList = true), DataMember]
        public List<TemplateCalendarLineRequestDto> Lines { get; set; } = new List<TemplateCalendarLineRequestDto>();
    }
}
