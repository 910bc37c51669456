/*
 * Holds the outcome of a cost estimate calculation: the resource and matrix item usage, the
 * overall total, a second total that leaves out resources priced by sell rate, and the results for
 * each line. All values come in through the constructor, and the totals and usages can still be
 * reassigned afterwards.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;

namespace Calretec.ExpertEstimation.Domain.Models.CostEstimates
{
    public class CostEstimateCalculationResultDomainModel : ICostEstimateCalculationResultDomainModel
    {
        public CostEstimateCalculationResultDomainModel(ResourceUsage resourceUsage, MatrixItemUsage matrixItemUsage,
            decimal total,
            decimal totalExcludingResourcesWithSellRates,
            IEnumerable<ICostEstimateLineCalculationResultDomainModel> lineResults)
        {
            ResourceUsage = resourceUsage;
            MatrixItemUsage = matrixItemUsage;
            Total = total;
            TotalExcludingResourcesWithSellRates = totalExcludingResourcesWithSellRates;
            // A null line list becomes an empty array, so LineResults can always be enumerated
            // without a null check.
            LineResults = lineResults ?? Array.Empty<ICostEstimateLineCalculationResultDomainModel>();
        }

        public ResourceUsage ResourceUsage { get; set; }

        public MatrixItemUsage MatrixItemUsage { get; set; }

        public decimal Total { get; set; }

        public decimal TotalExcludingResourcesWithSellRates { get; set; }

        public IEnumerable<ICostEstimateLineCalculationResultDomainModel> LineResults { get; }
    }
}
