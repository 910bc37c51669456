/*
 * Defines the single builder step that produces the quotation comparison context, and its base
 * interface marks it as a dependency of the quotation comparison calculator.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.Context;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.ContextBuilders
{
    /// <summary>
    /// Builds the run context from the scheduled project calculation context.
    /// </summary>
    public interface IQuotationComparisonCalculationContextBuilder : IAmAQuotationComparisonCalculatorDependency
    {
        /// <summary>
        /// Implementations decide how the scheduled context maps to the comparison context, because
        /// the interface fixes only the input and result types.
        /// </summary>
        IQuotationComparisonCalculationContext Build(ProjectScheduledCalculationContext scheduledCalculationContext);
    }
}
