/*
 * Copies three overhead figures from one resource type's estimated costs into a read-only context
 * for the code-allocation calculators. Only these three values are read from the source.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    public class CodeSetResourceTypeEstimatedCostsContextBuilder : ICodeSetResourceTypeEstimatedCostsContextBuilder
    {
        public ICodeSetResourceTypeEstimatedCostsContext Build(IResourceTypeEstimatedCosts resourceTypeEstimatedCosts)
        {
            return new CodeSetResourceTypeEstimatedCostsContext(resourceTypeEstimatedCosts);
        }

        /// <summary>
        /// The values are kept as nullable decimals, so a missing figure stays null instead of
        /// turning into zero.
        /// </summary>
        private class CodeSetResourceTypeEstimatedCostsContext : ICodeSetResourceTypeEstimatedCostsContext
        {
            /// <summary>
            /// The values are read once here. Later reads of the context always return these
            /// copies, not fresh values from the source.
            /// </summary>
            public CodeSetResourceTypeEstimatedCostsContext(IResourceTypeEstimatedCosts resourceTypeEstimatedCosts)
            {
                OverheadTotal = resourceTypeEstimatedCosts.OverheadTotal;
                OverheadEscalationTotal = resourceTypeEstimatedCosts.OverheadEscalationTotal;
                OverheadTotalWithoutSellRates = resourceTypeEstimatedCosts.OverheadTotalWithoutSellRates;
            }

            /// <summary>
            /// Callers need to handle null for each of these three properties.
            /// </summary>
            public decimal? OverheadTotal { get; }
            public decimal? OverheadEscalationTotal { get; }
            public decimal? OverheadTotalWithoutSellRates { get; }
        }
    }
}
