using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationTemplateCalendars
{
    /// <summary>
    /// One line of a template calendar: its hours per penalty rate classification, keyed by the
    /// classification id (the grid binds PenaltyRateClassifications[id].Value), and its totals.
    /// </summary>
    public class TemplateCalendarLineViewModel : ValidatedModelBase, IIdentifiable
    {
        public TemplateCalendarLineViewModel(TemplateCalendarLineRequestDto dto)
        {
            Id = dto.Id;
            LineNumber = dto.LineNumber;
            Total = dto.Total;
            EquivalentOrdinaryHours = dto.EquivalentOrdinaryHours;
            PenaltyRateClassifications = dto.PenaltyRateClassifications.ToDictionary(c => c.Id, c => c);
        }

        public Guid Id { get; }

        public int LineNumber { get; set; }

        public decimal Total { get; set; }

        public decimal EquivalentOrdinaryHours { get; set; }

        public Dictionary<Guid, TemplateCalendarLinePenaltyRateClassificationRequestDto> PenaltyRateClassifications { get; }
    }
}
