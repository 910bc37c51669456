/*
 * Builds the context for one comparison from the run-wide context and that comparison's
 * calculation model. This is the step between the run context and the quoter contexts built from
 * it.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.Context;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Models.Calculation.QuotationComparison;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.ContextBuilders
{
    public interface IQuotationComparisonComparisonCalculatorContextBuilder : IAmAQuotationComparisonCalculatorDependency
    {
        IQuotationComparisonComparisonCalculatorContext Build(IQuotationComparisonCalculationContext quotationComparisonCalculationContext, QuotationComparisonCalculationModel quotationComparisonCalculationModel);
    }
}
