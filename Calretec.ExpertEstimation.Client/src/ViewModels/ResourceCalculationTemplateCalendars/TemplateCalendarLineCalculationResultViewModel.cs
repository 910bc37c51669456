using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationTemplateCalendars
{
    /// <summary>
    /// Result of one template calendar line's calculation: its hours per penalty rate
    /// classification and its totals.
    /// </summary>
    public class TemplateCalendarLineCalculationResultViewModel : ITemplateCalendarLineCalculationResult
    {
        public Guid Id { get; set; }

        public int LineNumber { get; set; }

        public IDictionary<Guid, decimal> PenaltyRateClassificationValues { get; set; } = new Dictionary<Guid, decimal>();

        public decimal Total { get; set; }

        public decimal EquivalentOrdinaryHours { get; set; }
    }
}
