/*
 * Carries a resource calculation template with its penalty rate classifications, two lock ids and
 * an optional template calendar. It serializes through protobuf-net tags and WCF DataMember names.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ResourceCalculationTemplates
{
    [ProtoContract, DataContract]
    public class ResourceCalculationTemplateDto : EntityDto
    {
        [ProtoMember(1), DataMember]
        public string Name { get; set; }

        [ProtoMember(2), DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Declared third but tagged 5. protobuf-net matches members by tag and not by position, so
        /// these numbers must stay fixed for existing payloads to read back.
        /// </summary>
        [ProtoMember(5, OverwriteList = true), DataMember]
        public List<PenaltyRateClassificationMetadataDto> Classifications { get; set; } = new List<PenaltyRateClassificationMetadataDto>();

        [ProtoMember(3), DataMember]
        public System.Guid PenaltyRateClassificationsLockId { get; set; }

        [ProtoMember(4), DataMember]
        public System.Guid TemplateCalendarLockId { get; set; }

        /// <summary>
        /// Has no initializer, so it is null unless set; the calendar carries its own Lines.
        /// </summary>
        [ProtoMember(6), DataMember]
        public TemplateCalendarDto TemplateCalendar { get; set; }
    }
}
