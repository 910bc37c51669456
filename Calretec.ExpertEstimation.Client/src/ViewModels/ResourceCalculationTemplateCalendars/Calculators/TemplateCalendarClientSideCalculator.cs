/*
 * Recalculates a template calendar screen's line totals on the client through the injected
 * calendar calculator, then copies each line's Total and EquivalentOrdinaryHours back onto the
 * screen's line view models. SetTemplateId must be called before Calculate. The penalty rate
 * classifications are read once, and two maps keyed by classification id are built from them: the
 * factors go to the calculation context and the names go to the calculator call. Calendar and
 * CalendarLine copy the screen's lines as input, and CalendarResult collects the per-line results
 * in a list it shares with the context. The calendar-wide totals that CalendarResult also holds
 * are not copied anywhere.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationTemplateCalendars.Calculators
{
    /// <summary>
    /// Works out a template calendar screen's line totals with the calendar calculator the server
    /// uses (factors and names from the template's penalty rate classifications), and writes each
    /// line's Total and EquivalentOrdinaryHours back to the screen's lines.
    /// </summary>
    public class TemplateCalendarClientSideCalculator : ITemplateCalendarClientSideCalculator
    {
        private readonly ITemplateCalendarCalculator _calendarCalculator;
        /// <summary>
        /// Null until SetTemplateId is called, and it stays set for later calls. Calculate throws
        /// while it is null.
        /// </summary>
        private Guid? _templateId;

        public TemplateCalendarClientSideCalculator(ITemplateCalendarCalculator calendarCalculator)
        {
            _calendarCalculator = calendarCalculator;
        }

        /// <summary>
        /// Passed to the context on every calculation. It defaults to resource templates and can be
        /// set before a call.
        /// </summary>
        public ProjectMessageSource ProjectMessageSource { get; set; } = ProjectMessageSource.ResourceTemplates;

        public void SetTemplateId(Guid templateId)
        {
            _templateId = templateId;
        }

        public void Calculate(TemplateCalendarViewModel calendarViewModel, Action onCompletion = null)
        {
            if (_templateId == null)
                throw new InvalidOperationException("Template Id must be set prior to calling calculate.");

            // The calculator needs at least one line (its cycle length is the highest line number).
            if (calendarViewModel.Items.Count > 0)
            {
                // Read into an array once so that both dictionaries come from a single
                // enumeration. Two classifications with the same Id make ToDictionary throw.
                var classifications = calendarViewModel.PenaltyRateClassifications.ToArray();
                var result = new CalendarResult(_templateId.Value);
                var context = new TemplateCalendarCalculationContext(_templateId.Value, calendarViewModel.DisplayName,
                    classifications.ToDictionary(c => c.Id, c => c.Factor), result.LineResults,
                    ProjectMessageSource, new List<ProjectMessage>());

                // The name map is a separate argument from the factor map, and both are built from
                // the same array, so they have the same keys.
                _calendarCalculator.Calculate(context, new Calendar(calendarViewModel), result,
                    classifications.ToDictionary(c => c.Id, c => c.Name));

                // ToDictionary throws if two screen lines share an Id. A result whose id matches
                // no line is skipped, and a line with no result keeps its previous totals.
                var lines = calendarViewModel.Items.ToDictionary(l => l.Id);
                foreach (var lineResult in result.LineResults)
                {
                    if (lines.TryGetValue(lineResult.Id, out var line))
                    {
                        line.Total = lineResult.Total;
                        line.EquivalentOrdinaryHours = lineResult.EquivalentOrdinaryHours;
                    }
                }
            }

            // The callback also runs when there are no lines, in which case no totals change.
            onCompletion?.Invoke();
        }

        private class Calendar : ITemplateCalendar
        {
            public Calendar(TemplateCalendarViewModel calendarViewModel)
            {
                Lines = calendarViewModel.Items.Select(l => (ITemplateCalendarLine)new CalendarLine(l)).ToArray();
            }

            public IEnumerable<ITemplateCalendarLine> Lines { get; }
        }

        private class CalendarLine : ITemplateCalendarLine
        {
            public CalendarLine(TemplateCalendarLineViewModel line)
            {
                Id = line.Id;
                LineNumber = line.LineNumber;
                // Copies each classification's hours into a new map keyed by the same
                // classification id. Grid edits made after this point don't reach the run.
                PenaltyRateClassificationValues = line.PenaltyRateClassifications.ToDictionary(c => c.Key, c => c.Value.Value);
            }

            public Guid Id { get; }

            public int LineNumber { get; }

            public IDictionary<Guid, decimal> PenaltyRateClassificationValues { get; }
        }

        private class CalendarResult : ITemplateCalendarCalculationResult
        {
            public CalendarResult(Guid templateId)
            {
                TemplateId = templateId;
            }

            /// <summary>
            /// Id reads TemplateId, so the result's Id is always the template's id.
            /// </summary>
            public Guid Id => TemplateId;

            public Guid TemplateId { get; }

            public List<ITemplateCalendarLineCalculationResult> LineResults { get; } = new List<ITemplateCalendarLineCalculationResult>();

            public decimal Total { get; set; }

            public decimal TotalEquivalentOrdinaryHours { get; set; }

            public decimal TotalOrdinaryHours { get; set; }

            public decimal WorkingDays { get; set; }

            public decimal CycleDays { get; set; }

            public decimal WorkingWeeks { get; set; }

            public decimal CycleWeeks { get; set; }
        }
    }
}
