/*
 * Combines the calendar totals with the template id and a mutable list of results, one for each
 * calendar line.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface ITemplateCalendarCalculationResult : ITemplateCalendarCalculatedTotals, ICalculationResult<ITemplateCalendar>, IGetPersisted
    {
        Guid TemplateId { get; }
        List<ITemplateCalendarLineCalculationResult> LineResults { get; }
    }
}
