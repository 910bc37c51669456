/*
 * Maps a resource calculation template's calendar result to and from a protobuf surrogate:
 * per-line results, the total, equivalent ordinary hours and ordinary hours, and the day and week
 * counts for working time and the cycle. Line results go through
 * TemplateCalendarLineCalculationResultSurrogate, and the totals are copied unchanged in both
 * directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class TemplateCalendarCalculationResultSurrogate
    {
        [ProtoMember(1)]
        public Guid TemplateId { get; }

        [ProtoMember(2)]
        public List<TemplateCalendarLineCalculationResultSurrogate> LineResults { get; }

        /// <summary>
        /// Tags 3 to 9 are all decimals, so swapping two tags would read old data into the wrong
        /// total without any error.
        /// </summary>
        [ProtoMember(3)]
        public decimal Total { get; }

        [ProtoMember(4)]
        public decimal TotalEquivalentOrdinaryHours { get; }

        [ProtoMember(5)]
        public decimal TotalOrdinaryHours { get; }

        [ProtoMember(6)]
        public decimal WorkingDays { get; }

        [ProtoMember(7)]
        public decimal CycleDays { get; }

        [ProtoMember(8)]
        public decimal CycleWeeks { get; }

        [ProtoMember(9)]
        public decimal WorkingWeeks { get; }

        /// <summary>
        /// Line results start empty, and the decimal totals stay zero when absent from the stream.
        /// </summary>
        public TemplateCalendarCalculationResultSurrogate()
        {
            LineResults = new List<TemplateCalendarLineCalculationResultSurrogate>();
        }

        public TemplateCalendarCalculationResultSurrogate(Guid templateId, List<TemplateCalendarLineCalculationResultSurrogate> lineResults,
            decimal total, decimal totalEquivalentOrdinaryHours, decimal totalOrdinaryHours, decimal workingDays,
            decimal cycleDays, decimal cycleWeeks, decimal workingWeeks)
        {
            TemplateId = templateId;
            LineResults = lineResults;
            Total = total;
            TotalEquivalentOrdinaryHours = totalEquivalentOrdinaryHours;
            TotalOrdinaryHours = totalOrdinaryHours;
            WorkingDays = workingDays;
            CycleDays = cycleDays;
            CycleWeeks = cycleWeeks;
            WorkingWeeks = workingWeeks;
        }

        public static implicit operator TemplateCalendarCalculationResultSurrogate(TemplateCalendarCalculationResult value)
        {
            // The line results list must be non-null here. Each result is cast to the concrete
            // TemplateCalendarLineCalculationResult before conversion, and any other
            // implementation throws.
            return value == null ? null : new TemplateCalendarCalculationResultSurrogate(
                value.TemplateId,
                value.LineResults.Select(i => (TemplateCalendarLineCalculationResultSurrogate)(TemplateCalendarLineCalculationResult)i).ToList(),
                value.Total,
                value.TotalEquivalentOrdinaryHours,
                value.TotalOrdinaryHours,
                value.WorkingDays,
                value.CycleDays,
                value.CycleWeeks,
                value.WorkingWeeks);
        }

        public static implicit operator TemplateCalendarCalculationResult(TemplateCalendarCalculationResultSurrogate value)
        {
            // A null list becomes empty. The Select type arguments make the list hold
            // ITemplateCalendarLineCalculationResult rather than the concrete class.
            return value == null ? null : new TemplateCalendarCalculationResult(
                value.TemplateId,
                (value.LineResults ?? new List<TemplateCalendarLineCalculationResultSurrogate>())
                    .Select<TemplateCalendarLineCalculationResultSurrogate, ITemplateCalendarLineCalculationResult>(i => (TemplateCalendarLineCalculationResult)i)
                    .ToList(),
                value.Total,
                value.TotalEquivalentOrdinaryHours,
                value.TotalOrdinaryHours,
                value.WorkingDays,
                value.CycleDays,
                value.CycleWeeks,
                value.WorkingWeeks);
        }
    }
}
