/*
 * Bundles the inputs for costing one resource into a context object. These are the resource, its
 * quantity, the line escalation value, the per-code accumulator dictionary, markups and a group
 * accumulation level. The dictionaries are stored as references, not copied. Accumulators reached
 * through CodeAllocationValuesByCodeId are therefore the caller's own objects. A flag passed in at
 * build time controls whether the resource's units-per-unit are exposed.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    public class CodeSetResourceCalculatorContextBuilder : ICodeSetResourceCalculatorContextBuilder
    {
        /// <summary>
        /// If currentGroupResourceAccumulationLevel is left out, it is 0.
        /// </summary>
        public ICodeSetResourceCalculatorContext Build(IUpdatableResource resource, decimal resourceQuantity, decimal lineEscalationValue, Dictionary<Guid, ICodeAllocationValueAccumulator> codeAllocationValuesByCodeId, IDictionary<Guid, decimal> markups, bool calcResourceUnitsPerUnit, int currentGroupResourceAccumulationLevel = 0)
        {
            return new CodeSetResourceCalculatorContext(resource, resourceQuantity, lineEscalationValue, codeAllocationValuesByCodeId, markups, calcResourceUnitsPerUnit, currentGroupResourceAccumulationLevel);
        }

        private class CodeSetResourceCalculatorContext : ICodeSetResourceCalculatorContext
        {
            /// <summary>
            /// This flag is kept so that UnitsPerUnit can check it each time the property is read.
            /// </summary>
            private readonly bool _calcResourceUnitsPerUnit;

            public CodeSetResourceCalculatorContext(IUpdatableResource resource, decimal resourceQuantity, decimal lineEscalationValue, Dictionary<Guid, ICodeAllocationValueAccumulator> codeAllocationValuesByCodeId, IDictionary<Guid, decimal> markups, bool calcResourceUnitsPerUnit, int currentGroupResourceAccumulationLevel = 0)
            {
                _calcResourceUnitsPerUnit = calcResourceUnitsPerUnit;
                Resource = resource;
                ResourceQuantity = resourceQuantity;
                LineEscalationValue = lineEscalationValue;
                CodeAllocationValuesByCodeId = codeAllocationValuesByCodeId;
                Markups = markups;
                CurrentGroupResourceAccumulationLevel = currentGroupResourceAccumulationLevel;
            }

            public IUpdatableResource Resource { get; }
            /// <summary>
            /// This is the only input with a public setter, so a calculator can change the quantity
            /// after the context is built.
            /// </summary>
            public decimal ResourceQuantity { get; set; }
            public decimal LineEscalationValue { get; }
            public int CurrentGroupResourceAccumulationLevel { get; }
            public Dictionary<Guid, ICodeAllocationValueAccumulator> CodeAllocationValuesByCodeId { get; }
            public IDictionary<Guid, decimal> Markups { get; }
            /// <summary>
            /// The value is worked out again on every read. It is null when the flag is false, when
            /// Resource is null, or when Resource is not an IBaseResource. If the flag is true and
            /// Resource is an IBaseResource, its UnitsPerUnit collection is returned.
            /// </summary>
            public IEnumerable<IResourceUnitPerUnit> UnitsPerUnit => _calcResourceUnitsPerUnit ? (Resource as IBaseResource)?.UnitsPerUnit : null;
        }
    }
}
