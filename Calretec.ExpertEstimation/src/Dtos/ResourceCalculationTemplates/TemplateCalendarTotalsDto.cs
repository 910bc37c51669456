/*
 * Holds seven decimal totals for a template calendar. Unlike the other template DTOs here it has
 * no EntityDto base, so it carries only these values, each 0 until set.
 */
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ResourceCalculationTemplates
{
    [ProtoContract, DataContract]
    public class TemplateCalendarTotalsDto
    {
        /// <summary>
        /// Tags 1 to 7 follow declaration order, and WCF keys each total by its property name.
        /// </summary>
        [ProtoMember(1), DataMember]
        public decimal WorkingDays { get; set; }

        [ProtoMember(2), DataMember]
        public decimal Total { get; set; }

        [ProtoMember(3), DataMember]
        public decimal TotalEquivalentOrdinaryHours { get; set; }

        [ProtoMember(4), DataMember]
        public decimal TotalOrdinaryHours { get; set; }

        [ProtoMember(5), DataMember]
        public decimal CycleDays { get; set; }

        [ProtoMember(6), DataMember]
        public decimal WorkingWeeks { get; set; }

        [ProtoMember(7), DataMember]
        public decimal CycleWeeks { get; set; }
    }
}
