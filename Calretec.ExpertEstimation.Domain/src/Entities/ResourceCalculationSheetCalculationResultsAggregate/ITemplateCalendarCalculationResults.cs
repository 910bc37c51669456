/*
 * Persistable holder of a settable list of template calendar calculation results.
 */
using Calretec.ExpertEstimation.Interfaces;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationSheetCalculationResultsAggregate
{
    public interface ITemplateCalendarCalculationResults : IGetPersisted
    {
        List<ITemplateCalendarCalculationResult> Items { get; set; }
    }
}
