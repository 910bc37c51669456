/*
 * Computes matrix spread results from a spread calculator context and returns them in a dictionary
 * keyed by Guid.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread
{
    public interface IMatrixItemSellRateCalculator
    {
        IDictionary<Guid, MatrixSpreadResults> Calculate(SpreadCalculatorContext context);
    }
}
