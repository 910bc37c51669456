/*
 * Converts calendar template lines to and from a protobuf contract type through implicit
 * operators, so serialized data never holds the domain entity itself; null converts to null in
 * both directions.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class TemplateCalendarLineSurrogate
    {
        /// <summary>
        /// The parameterless constructor sets an empty dictionary rather than null before
        /// deserialization fills it.
        /// </summary>
        public TemplateCalendarLineSurrogate() => PenaltyRateClassificationValues = new Dictionary<Guid, decimal>();

        public TemplateCalendarLineSurrogate(Guid id, int lineNumber,
            Dictionary<Guid, decimal> penaltyRateClassificationValues)
        {
            Id = id;
            LineNumber = lineNumber;
            PenaltyRateClassificationValues = penaltyRateClassificationValues;
        }

        /// <summary>
        /// Tags 1 to 3 identify the fields in stored data; renumbering them would make earlier data
        /// read into the wrong members.
        /// </summary>
        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public int LineNumber { get; }

        [ProtoMember(3)]
        public Dictionary<Guid, decimal> PenaltyRateClassificationValues { get; }

        public static implicit operator TemplateCalendarLineSurrogate(TemplateCalendarLine value)
        {
            // The entity's values are cast to Dictionary<Guid, decimal>, so the conversion needs
            // that runtime type.
            return value == null
                ? null
                : new TemplateCalendarLineSurrogate(value.Id, value.LineNumber,
                    (Dictionary<Guid, decimal>)value.PenaltyRateClassificationValues);
        }

        public static implicit operator TemplateCalendarLine(TemplateCalendarLineSurrogate value)
        {
            return value == null
                ? null
                : new TemplateCalendarLine(value.Id, value.LineNumber, value.PenaltyRateClassificationValues);
        }
    }
}
