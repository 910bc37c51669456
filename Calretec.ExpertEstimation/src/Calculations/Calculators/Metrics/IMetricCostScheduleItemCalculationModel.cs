/*
 * Settable description of a cost schedule item for metric calculations. Quantity is nullable, so
 * an item can have no quantity, and UserColumnValues maps a column Guid to its text value.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Calculations.Calculators.Metrics
{
    public interface IMetricCostScheduleItemCalculationModel
    {
        Guid Id { get; set; }
        CostScheduleType CostScheduleType { get; set; }
        bool IsRoot { get; set; }
        decimal? Quantity { get; set; }
        string Unit { get; set; }
        Dictionary<Guid, string> UserColumnValues { get; set; }
    }
}
