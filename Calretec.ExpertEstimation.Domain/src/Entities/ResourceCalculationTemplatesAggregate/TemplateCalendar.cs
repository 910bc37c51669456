/*
 * Holds a template's calendar lines, each a line number with decimal values keyed by penalty rate
 * classification id. InsertLine appends lines and RemoveAllLines clears them. The classification
 * value methods edit the dictionaries of matching lines in place. No method here raises a domain
 * fact.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Surrogates;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate
{
    [ProtoContract(Surrogate = typeof(TemplateCalendarSurrogate))]
    public class TemplateCalendar : IUpdateableTemplateCalendar
    {
        private List<ITemplateCalendarLine> _lines;

        public TemplateCalendar()
        {
            LockId = Guid.NewGuid();
            Lines = Enumerable.Empty<ITemplateCalendarLine>();
        }

        [JsonConstructor]
        public TemplateCalendar(
            Guid lockId,
            IEnumerable<ITemplateCalendarLine> lines) : this()
        {
            LockId = lockId;
            // this() already created a new LockId and an empty list. Both are replaced here, by
            // the loaded lock id and a fresh list into which non-null lines are copied.
            Lines = Enumerable.Empty<ITemplateCalendarLine>();

            if (lines != null)
            {
                _lines.AddRange(lines);
            }
        }

        public Guid LockId { get; private set; }

        public IEnumerable<ITemplateCalendarLine> Lines
        {
            get => _lines;
            // The setter copies the sequence into a new list, so _lines is never the caller's
            // collection.
            private set => _lines = new List<ITemplateCalendarLine>(value);
        }

        public ITemplateCalendarLine InsertLine(Guid lineId, int lineNumber, IDictionary<Guid, decimal> penaltyRateClassificationValues)
        {
            // Line numbers start at 1, and zero or a negative number throws. Duplicate ids or line
            // numbers are not checked, and the line is appended at the end rather than placed by
            // its number.
            if (lineNumber < 1)
            {
                throw new ArgumentException(string.Format(Properties.Resources.LineNumberMustBeLargerThanFormattedMessage, 0), nameof(lineNumber));
            }

            var newLine = new TemplateCalendarLine(lineId, lineNumber, penaltyRateClassificationValues);

            _lines.Add(newLine);

            return newLine;
        }

        public void RemoveAllLines()
        {
            _lines.Clear();
        }

        /// <summary>
        /// Removes the classification from the line with the given id.
        /// </summary>
        public void RemoveClassificationValue(Guid lineId, Guid classificationId)
        {
            // An unknown lineId or classificationId leaves everything unchanged.
            foreach (var line in Lines.Where(l => l.Id == lineId))
            {
                if (line.PenaltyRateClassificationValues.ContainsKey(classificationId))
                    line.PenaltyRateClassificationValues.Remove(classificationId);
            }
        }

        /// <summary>
        /// Sets the value on the line with the given id, adding the key where it is missing;
        /// projectId is not used.
        /// </summary>
        public void SetClassificationValue(Guid projectId, Guid lineId, Guid classificationId, decimal value)
        {
            foreach (var line in Lines.Where(l => l.Id == lineId))
            {
                // This writes into the line's own dictionary, which TemplateCalendarLine keeps by
                // reference when InsertLine passed a non-null one.
                line.PenaltyRateClassificationValues[classificationId] = value;
            }
        }
    }
}
