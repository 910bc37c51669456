/*
 * Takes a snapshot of project-level estimated cost totals for the code-allocation calculators.
 * Every total is copied from the source IProjectEstimatedCosts into a private context object when
 * it is built. Each per-resource-type cost entry is turned into a resource-type context by the
 * injected resource-type builder, and the results are kept in a new dictionary under the same
 * resource-type keys. The nested class gets the builder's Build method as a plain delegate, so it
 * has no dependency on the builder interface.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    public class CodeSetProjectEstimatedCostsContextBuilder : ICodeSetProjectEstimatedCostsContextBuilder
    {
        /// <summary>
        /// Converts one resource-type cost entry into its context. Build calls it once for every
        /// entry in ResourceTypeCosts.
        /// </summary>
        private readonly ICodeSetResourceTypeEstimatedCostsContextBuilder _codeSetResourceTypeEstimatedCostsContextBuilder;
        
        public CodeSetProjectEstimatedCostsContextBuilder(ICodeSetResourceTypeEstimatedCostsContextBuilder codeSetResourceTypeEstimatedCostsContextBuilder)
        {
            _codeSetResourceTypeEstimatedCostsContextBuilder = codeSetResourceTypeEstimatedCostsContextBuilder;
        }

        /// <summary>
        /// Each call creates a new, independent context. All resource-type conversions run during
        /// this call, before it returns.
        /// </summary>
        public ICodeSetProjectEstimatedCostsContext Build(IProjectEstimatedCosts projectEstimatedCosts)
        {
            // The method group is converted to a Func, so the nested constructor calls the
            // injected builder without holding a reference to it.
            return new CodeSetProjectEstimatedCostsContext(projectEstimatedCosts, _codeSetResourceTypeEstimatedCostsContextBuilder.Build);
        }

        private class CodeSetProjectEstimatedCostsContext : ICodeSetProjectEstimatedCostsContext
        {
            /// <summary>
            /// A null projectEstimatedCosts throws a NullReferenceException on the first property
            /// read. The totals are decimals, so the snapshot keeps their values as they were at
            /// this moment.
            /// </summary>
            public CodeSetProjectEstimatedCostsContext(IProjectEstimatedCosts projectEstimatedCosts, System.Func<IResourceTypeEstimatedCosts, ICodeSetResourceTypeEstimatedCostsContext> resourceTypeEstimatedCostsContextBuilder)
            {
                DirectTotal = projectEstimatedCosts.DirectTotal;
                DirectTotalIncludingEscalation = projectEstimatedCosts.DirectTotalIncludingEscalation;
                OverheadTotal = projectEstimatedCosts.OverheadTotal;
                OverheadTotalIncludingEscalation = projectEstimatedCosts.OverheadTotalIncludingEscalation;
                RiskAndOpportunitiesTotal = projectEstimatedCosts.RiskAndOpportunitiesTotal;
                PremarginAdjustmentsTotal = projectEstimatedCosts.PremarginAdjustmentsTotal;
                DirectTotalFromResourcesWithSellRates = projectEstimatedCosts.DirectTotalFromResourcesWithSellRates;
                DirectTotalFromResourcesWithoutSellRates = projectEstimatedCosts.DirectTotalFromResourcesWithoutSellRates;
                OverheadTotalFromResourcesWithSellRates = projectEstimatedCosts.OverheadTotalFromResourcesWithSellRates;
                OverheadTotalFromResourcesWithoutSellRates = projectEstimatedCosts.OverheadTotalFromResourcesWithoutSellRates;
                DirectEscalationTotal = projectEstimatedCosts.DirectEscalationTotal;
                OverheadEscalationTotal = projectEstimatedCosts.OverheadEscalationTotal;
                TotalEscalation = projectEstimatedCosts.TotalEscalation;
                Subtotal = projectEstimatedCosts.Subtotal;
                Total = projectEstimatedCosts.Total;

                TotalWithSell = projectEstimatedCosts.TotalWithSell;
                TotalWithoutSell = projectEstimatedCosts.TotalWithoutSell;
                TotalIncludingEscalation = projectEstimatedCosts.TotalIncludingEscalation;
                // The keys come from the source entries and the values come from the delegate. For
                // example, two resource-type entries produce two delegate calls and a two-entry
                // dictionary.
                ResourceTypeEstimatedCosts = projectEstimatedCosts.ResourceTypeCosts.ToDictionaryWithCapacity(i => i.Key,
                    i => resourceTypeEstimatedCostsContextBuilder(i.Value));
            }

            /// <summary>
            /// Only this property and the next five have setters. Code holding the concrete type
            /// can overwrite them without touching the source costs.
            /// </summary>
            public decimal DirectTotal { get; set; }
            public decimal DirectTotalIncludingEscalation { get; set; }
            public decimal OverheadTotal { get;set; }
            public decimal OverheadTotalIncludingEscalation { get; set; }
            public decimal RiskAndOpportunitiesTotal { get; set; }
            public decimal PremarginAdjustmentsTotal { get; set; }
            /// <summary>
            /// This property and the rest below are get-only and are fixed once the constructor
            /// finishes.
            /// </summary>
            public decimal DirectTotalFromResourcesWithSellRates { get; }
            public decimal DirectTotalFromResourcesWithoutSellRates { get; }
            public decimal OverheadTotalFromResourcesWithSellRates { get; }
            public decimal OverheadTotalFromResourcesWithoutSellRates { get; }
            public decimal DirectEscalationTotal { get; }
            public decimal OverheadEscalationTotal { get; }
            public decimal TotalEscalation { get; }
            public decimal Subtotal { get; }
            public decimal Total { get; }
            public decimal TotalWithSell { get; }
            public decimal TotalWithoutSell { get; }
            public decimal TotalIncludingEscalation { get; }
            public IDictionary<ResourceType, ICodeSetResourceTypeEstimatedCostsContext> ResourceTypeEstimatedCosts { get; }
        }
    }
}
