/*
 * Creates the context used to calculate a code set's resource usage for a group resource. Build
 * only wraps the constructor, which takes everything from the usage-wide context and the parent
 * resource context. It narrows the resource and its result to their group types, uses the
 * accumulation level to decide whether code allocation values are wrapped or passed through, and
 * raises that level by one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    public class CodeSetGroupResourceCalculatorContextBuilder : ICodeSetGroupResourceCalculatorContextBuilder
    {
        public ICodeSetGroupResourceCalculatorContext Build(
            ICodeSetResourceUsageCalculatorContext context,
            ICodeSetResourceCalculatorContext resourceContext)
        {
            return new CodeSetGroupResourceCalculatorContext(context, resourceContext);
        }

        #region Inner Types

        private class CodeSetGroupResourceCalculatorContext : ICodeSetGroupResourceCalculatorContext
        {
            public CodeSetGroupResourceCalculatorContext(
                ICodeSetResourceUsageCalculatorContext context,
                ICodeSetResourceCalculatorContext resourceContext)
            {
                // Both casts throw InvalidCastException if the resource or its stored result is
                // not the group kind. The result is looked up by the resource's name.
                Resource = (IGroupResource)resourceContext.Resource;
                ResourceResult = (IGroupResourceCalculationResult)context.ResourceResultsByName[Resource.Name];

                // Up to the maximum level, each code's value is wrapped in a new
                // GroupResourceCodeAllocationValue that holds this resource and the parent's
                // value. Past it, the parent's dictionary object itself is reused. With a maximum
                // of 2, levels 0 to 2 wrap and level 3 shares.
                var codeAllocationValuesByCodeId = (resourceContext.CurrentGroupResourceAccumulationLevel <= context.MaxGroupResourceUsageAccumulationLevel)
                    ? resourceContext.CodeAllocationValuesByCodeId
                        .AsEnumerable()
                        .ToDictionaryWithCapacity(
                            kvp => kvp.Key,
                            kvp => new GroupResourceCodeAllocationValue(Resource, (IGroupResourceCodeAllocationValueParent)kvp.Value) as ICodeAllocationValueAccumulator)
                    : resourceContext.CodeAllocationValuesByCodeId;
                
                CodeAllocationValuesByCodeId = codeAllocationValuesByCodeId;

                // Cost estimate values exist only where wrapping happened, so above the maximum
                // level this property stays null. The dynamic cast picks the
                // CostEstimateCodeAllocationValue constructor from each value's runtime type.
                if (resourceContext.CurrentGroupResourceAccumulationLevel <= context.MaxGroupResourceUsageAccumulationLevel)
                    CostEstimateCodeAllocationValues = codeAllocationValuesByCodeId
                        .AsEnumerable()
                        .ToDictionaryWithCapacity(
                            kvp => kvp.Key,
                            kvp => new CostEstimateCodeAllocationValue(Resource.CostEstimate, (dynamic)kvp.Value) as ICostEstimateCodeAllocationValue);
                
                // This is the parent's dictionary reference, so changes through either context are
                // seen by both.
                Markups = resourceContext.Markups;

                ResourceQuantity = resourceContext.ResourceQuantity;
                
                // checked makes a level at int.MaxValue throw OverflowException instead of
                // wrapping to a negative level.
                CurrentGroupResourceAccumulationLevel = checked(resourceContext.CurrentGroupResourceAccumulationLevel + 1);
            }

            #region ICodeSetGroupResourceCalculatorContext

            public IGroupResource Resource { get; }

            public IGroupResourceCalculationResult ResourceResult { get; }

            public decimal ResourceQuantity { get; set; }

            public int CurrentGroupResourceAccumulationLevel { get; }

            public Dictionary<Guid, ICodeAllocationValueAccumulator> CodeAllocationValuesByCodeId { get; }

            public IDictionary<Guid, decimal> Markups { get; }

            public IDictionary<Guid, ICostEstimateCodeAllocationValue> CostEstimateCodeAllocationValues { get; }

            #endregion
        }

        #endregion
    }
}
