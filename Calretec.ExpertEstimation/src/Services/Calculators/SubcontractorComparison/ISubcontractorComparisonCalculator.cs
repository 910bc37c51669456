/*
 * Calculates one subcontractor item from a request and returns a response, as a quotation
 * comparison calculator dependency.
 */
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Services.Calculators.SubcontractorComparison
{
    public interface ISubcontractorComparisonCalculator : IAmAQuotationComparisonCalculatorDependency
    {
        SubcontractorItemCalculationResponse CalculateSubcontractorItem(SubcontractorItemCalculationRequest request);
    }
}
