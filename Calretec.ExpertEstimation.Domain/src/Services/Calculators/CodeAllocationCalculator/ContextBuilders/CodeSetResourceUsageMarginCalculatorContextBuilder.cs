/*
 * Turns a project's margin results into a calculator context. Each per-resource-type margin result
 * is converted by the injected result context builder and stored under the same resource type, and
 * the margin total is copied unchanged. The builder holds only that injected builder, so every
 * Build call yields an independent context.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    public class CodeSetResourceUsageMarginCalculatorContextBuilder
        : ICodeSetResourceUsageMarginCalculatorContextBuilder
    {
        private readonly ICodeSetResourceTypeMarginCalculationResultContextBuilder _codeSetResourceTypeMarginCalculationResultContextBuilder;

        public CodeSetResourceUsageMarginCalculatorContextBuilder(
            ICodeSetResourceTypeMarginCalculationResultContextBuilder codeSetResourceTypeMarginCalculationResultContextBuilder)
        {
            _codeSetResourceTypeMarginCalculationResultContextBuilder = codeSetResourceTypeMarginCalculationResultContextBuilder;
        }

        public ICodeSetResourceUsageMarginCalculatorContext Build(IProjectMarginResults marginResults)
        {
            // The injected builder's Build method is passed as a delegate, so the private context
            // converts each entry without referring to the builder interface.
            return new CodeSetResourceUsageMarginCalculatorContext(
                marginResults,
                _codeSetResourceTypeMarginCalculationResultContextBuilder.Build);
        }

        private class CodeSetResourceUsageMarginCalculatorContext : ICodeSetResourceUsageMarginCalculatorContext
        {
            public CodeSetResourceUsageMarginCalculatorContext(
                IProjectMarginResults marginResults,
                Func<IResourceTypeMarginCalculationResult, ICodeSetResourceTypeMarginCalculationResultContext>
                    resourceTypeMarginCalculationResultContextBuilder)
            {
                // The conversion runs eagerly, once per resource type, while the context is built.
                // Entries added to or removed from marginResults.ResourceTypeMarginResults
                // afterwards do not change this dictionary.
                ResourceTypeMarginResults =
                    marginResults.ResourceTypeMarginResults.ToDictionaryWithCapacity(r => r.Key, r => resourceTypeMarginCalculationResultContextBuilder.Invoke(r.Value));
                // The total is read once here and is not tracked afterwards.
                MarginTotal = marginResults.MarginTotal;
            }

            public Dictionary<ResourceType, ICodeSetResourceTypeMarginCalculationResultContext> ResourceTypeMarginResults { get; }

            public decimal MarginTotal { get; }
        }
    }
}
