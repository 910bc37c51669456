/*
 * The result for one calendar line: its id, number, classification values keyed by id, a total and
 * equivalent ordinary hours, all settable.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface ITemplateCalendarLineCalculationResult : ICalculationResult<ITemplateCalendarLine>, IGetPersisted
    {
        Guid Id { get; set; }
        int LineNumber { get; set; }
        IDictionary<Guid, decimal> PenaltyRateClassificationValues { get; set; }
        decimal Total { get; set; }
        decimal EquivalentOrdinaryHours { get; set; }
    }
}
