/*
 * A single calendar line holding its number and a dictionary of decimal values keyed by penalty
 * rate classification id. The constructors chain from the JSON one, which adds the Id, down to the
 * one that sets the line number.
 */
using System;
using System.Collections;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate.PenaltyRateClassifications;
using Calretec.ExpertEstimation.Domain.Surrogates;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate
{
    [ProtoContract(Surrogate = typeof(TemplateCalendarLineSurrogate))]
    public class TemplateCalendarLine : Entity, ITemplateCalendarLine
    {
        public TemplateCalendarLine()
        {
            PenaltyRateClassificationValues = new Dictionary<Guid, decimal>();
        }

        public TemplateCalendarLine(int lineNumber)
        {
            LineNumber = lineNumber;
            PenaltyRateClassificationValues = new Dictionary<Guid, decimal>();
        }

        public TemplateCalendarLine(int lineNumber,
            IDictionary<Guid, decimal> penaltyRateClassificationValues) : this(lineNumber)
        {
            // A passed dictionary is kept by reference, not copied, so edits made through
            // TemplateCalendar also show in the caller's dictionary. Null gets a new empty one.
            PenaltyRateClassificationValues = penaltyRateClassificationValues ?? new Dictionary<Guid, decimal>();
        }

        [JsonConstructor]
        public TemplateCalendarLine(Guid id,
            int lineNumber,
            IDictionary<Guid, decimal> penaltyRateClassificationValues) : this(lineNumber, penaltyRateClassificationValues)
        {
            // Only this constructor sets Id.
            Id = id;
        }

        public int LineNumber { get;  protected set; }

        public IDictionary<Guid, decimal> PenaltyRateClassificationValues { get; private set; }
    }
}
