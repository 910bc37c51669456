/*
 * Read-only view of a resource for metric calculations: its Guid, its supplier text and its user
 * column values keyed by Guid.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Calculations.Calculators.Metrics
{
    public interface IMetricResourceCalculationModel
    {
        Guid Id { get; }
        string Supplier { get; }
        Dictionary<Guid, string> UserColumnValues { get; }
    }    
}
