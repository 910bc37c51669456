/*
 * Holds a cost estimate's calculated result: resource and matrix item usage, a total, a total that
 * excludes resources with sell rates, and the results for each line.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;

namespace Calretec.ExpertEstimation.Domain.Models.CostEstimates
{
    public interface ICostEstimateCalculationResultDomainModel
    {
        ResourceUsage ResourceUsage { get; set; }

        MatrixItemUsage MatrixItemUsage { get; set; }

        decimal Total { get; set; }

        decimal TotalExcludingResourcesWithSellRates { get; set; }

        IEnumerable<ICostEstimateLineCalculationResultDomainModel> LineResults { get; }
    }
}
