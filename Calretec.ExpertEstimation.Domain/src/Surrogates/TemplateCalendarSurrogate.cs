/*
 * Converts a template calendar and its lines to and from protobuf contract form, handing each line
 * to the line surrogate's implicit operators; null converts to null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class TemplateCalendarSurrogate
    {
        /// <summary>
        /// Starts with an empty list so Lines is non-null before deserialization fills it.
        /// </summary>
        public TemplateCalendarSurrogate() => Lines = new List<TemplateCalendarLineSurrogate>();

        public TemplateCalendarSurrogate(Guid lockId, List<TemplateCalendarLineSurrogate> lines)
        {
            LockId = lockId;
            Lines = lines;
        }

        [ProtoMember(1)]
        public Guid LockId { get; }

        [ProtoMember(2)]
        public List<TemplateCalendarLineSurrogate> Lines { get; }

        public static implicit operator TemplateCalendarSurrogate(TemplateCalendar value)
        {
            // The inner cast gives each line the static type TemplateCalendarLine, which the line
            // surrogate's implicit operator needs.
            return value == null
                ? (TemplateCalendarSurrogate)null
                : new TemplateCalendarSurrogate(value.LockId,
                    value.Lines.Select(i => (TemplateCalendarLineSurrogate)(TemplateCalendarLine)i).ToList());
        }

        public static implicit operator TemplateCalendar(TemplateCalendarSurrogate value)
        {
            return value == null
                ? null
                : new TemplateCalendar(value.LockId,
                    value.Lines.Select(i => (TemplateCalendarLine)i).ToList());
        }
    }
}
