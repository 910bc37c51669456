/*
 * Exposes the penalty rate classification view models attached to a calendar template as an
 * enumerable.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationSheetPenaltyRates;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationTemplateCalendars
{
    public interface IHaveCalendarTemplatePenaltyRateClassifications
    {
        IEnumerable<IPenaltyRateClassificationViewModel> PenaltyRateClassifications { get; }
    }
}
