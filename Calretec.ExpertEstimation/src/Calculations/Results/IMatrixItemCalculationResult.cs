/*
 * Persisted result for one matrix item: its name, a settable quantity and a nullable calculated
 * rate, its resource usage, the cost estimate result behind it, and output attribute values keyed
 * by Guid. Quantity cannot be null, but the rate may be unset.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.Results
{
    public interface IMatrixItemCalculationResult : IGetPersisted, IEntity, IIdentifiable
    {
        string MatrixItemName { get; }
        decimal Quantity { get; set; }
        decimal? CalculatedRate { get; set; }
        ResourceUsage ResourceUsage { get; }
        ICostEstimateCalculationResult CostEstimateCalculationResult { get; }
        IDictionary<Guid, decimal> OutputAttributeValues { get; set; }
    }
}
