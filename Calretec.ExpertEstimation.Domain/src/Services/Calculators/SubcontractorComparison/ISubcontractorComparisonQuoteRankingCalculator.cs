/*
 * Defines a void ranking operation over a name, the selected subcontractor result, all results and
 * the subcontractors. It also inherits IAmAQuotationComparisonCalculatorDependency.
 */
using Calretec.ExpertEstimation.Interfaces;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.SubcontractorComparison
{
    public interface ISubcontractorComparisonQuoteRankingCalculator : IAmAQuotationComparisonCalculatorDependency
    {
        void Rank(string name, ISubcontractorCalculationResult selectedSubcontractor, IReadOnlyCollection<ISubcontractorCalculationResult> results, IReadOnlyCollection<ISubcontractor> subcontractors);
    }
}
