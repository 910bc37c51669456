/*
 * Maps a resource calculation template to and from a protobuf-net contract that holds its
 * identity, its two text fields and three nested parts. The nested sheet, calendar and penalty
 * rate list each pass through their own surrogate conversion, so converting one template converts
 * its whole graph. Each nested value is first cast to its concrete domain class, and that cast
 * selects which implicit operator runs.
 */
using ProtoBuf;
using System;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate.PenaltyRateClassifications;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class ResourceCalculationTemplateSurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }
        
        [ProtoMember(2)]
        public string Name { get; }
        
        [ProtoMember(3)]
        public string Description { get; }
        
        [ProtoMember(4)]
        public ResourceCalculationSheetSurrogate CalculationSheet { get; }

        [ProtoMember(5)]
        public TemplateCalendarSurrogate TemplateCalendar { get; }

        [ProtoMember(6)]
        public PenaltyRateClassificationListSurrogate PenaltyRateClassificationList { get; }

        /// <summary>
        /// Leaves all properties at their defaults, so the nested parts stay null until something
        /// sets them.
        /// </summary>
        public ResourceCalculationTemplateSurrogate()
        {
        }

        public ResourceCalculationTemplateSurrogate(Guid id, string name, string description,
            ResourceCalculationSheetSurrogate calculationSheet, TemplateCalendarSurrogate templateCalendar,
            PenaltyRateClassificationListSurrogate penaltyRateClassificationList)
        {
            this.Id = id;
            this.Name = name;
            this.Description = description;
            this.CalculationSheet = calculationSheet;
            this.TemplateCalendar = templateCalendar;
            this.PenaltyRateClassificationList = penaltyRateClassificationList;
        }

        public static implicit operator ResourceCalculationTemplateSurrogate(ResourceCalculationTemplate value)
        {
            // The double casts choose the operators. Each domain property is cast to its concrete
            // class first, and that class then converts implicitly to the surrogate type. A null
            // template gives null.
            return value == null
                ? (ResourceCalculationTemplateSurrogate)null
                : new ResourceCalculationTemplateSurrogate(value.Id, value.Name, value.Description, (ResourceCalculationSheetSurrogate)(ResourceCalculationSheet)value.CalculationSheet, (TemplateCalendarSurrogate)(TemplateCalendar)value.TemplateCalendar, (PenaltyRateClassificationListSurrogate)(PenaltyRateClassificationList)value.PenaltyRateClassificationList);
        }

        public static implicit operator ResourceCalculationTemplate(ResourceCalculationTemplateSurrogate value)
        {
            // The constructor call takes no Id, so the object initializer assigns it after
            // construction. This carries the stored identity back onto the rebuilt template.
            return value == null
                ? (ResourceCalculationTemplate)null
                : new ResourceCalculationTemplate(value.Name, value.Description, (ResourceCalculationSheet)value.CalculationSheet, (TemplateCalendar)value.TemplateCalendar, (PenaltyRateClassificationList)value.PenaltyRateClassificationList)
                       {
                           Id = value.Id
                       };
        }
    }
}
