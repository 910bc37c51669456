/*
 * Implements the "%" formula function, which marks up earlier estimate lines by a percentage. It
 * picks the referenced lines that qualify and scales their matrix item usage by the percentage. It
 * also scales their resource usage, either in full or only for resources of the given types. The
 * context Total is set from the scaled quantities priced at their calculated rates, with Labour
 * left out. When the current line is not excluded, the scaled usage is added to that line. Each
 * marked-up line's scaled usage is stored in ReferencedLinesResourceUsage by line id.
 */
using Calretec.ExpertEstimation.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Summation
{
    /// <summary>
    /// The alias lets formulas call this function as "%".
    /// </summary>
    [FunctionAlias("%")]
    public static class PercentFunction
    {
        [MutuallyExclusiveWithResource]
        [FunctionAvailableInCostEstimate]
        [Description("Adds a nominated percent to specified resource types which are on selected lines, the total of this equation will be added to the Cost Estimate value")]
        public static void Function(CostEstimateLineCalculationContext context, [Description("The line numbers to add the percentage to")] LineReference[] references, [Description("The percentage to mark up the values by")] decimal? percentage, [Description("The resource types to include (e.g. LMPSO)")] ResourceTypeReference resourceTypes = null)
        {
            if (references.Max(r => r.End) > context.LineNumber)
            {
                throw new CalculationException(Resources.InvalidFunctionLineReferenceMessage);
            }

            // A percentage of 15 becomes the factor 0.15. A missing percentage becomes 0, which
            // scales everything to zero. The query after this keeps lines inside any referenced
            // range, except the current line, excluded lines and lines whose formula excludes them
            // from other formulas. Distinct stops overlapping ranges such as 1..3 and 2..4 from
            // adding a line twice, which would make Dictionary.Add throw below.
            var perc = percentage.GetValueOrDefault() / 100;

            // gets the line to apply % to
            var lines = references.SelectMany(lineReference => context.ParentContext.Results.Where(line => line.LineNumber >= lineReference.Start && line.LineNumber <= lineReference.End && line.LineNumber != context.LineNumber && !line.IsExcluded && (line.CompiledFormula.IsNull() || !line.CompiledFormula.ExcludesLineFromOtherFormulas))).Distinct().ToArray();
            var resourcesById = context.ParentContext.CalculatedResourcesById;
            Dictionary<Guid, ResourceUsage> resourceQuantities = new Dictionary<Guid, ResourceUsage>();
            Dictionary<Guid, MatrixItemUsage> matrixItemQuantities = new Dictionary<Guid, MatrixItemUsage>();

            // Without a type filter, each line's whole matrix item and resource usage is scaled by
            // the factor.
            if (resourceTypes == null)
            {
                foreach (var line in lines)
                {
                    matrixItemQuantities.Add(line.Id, new MatrixItemUsage(new[] { line.MatrixItemUsage }, perc));
                    resourceQuantities.Add(line.Id, new ResourceUsage(new[] { line.ResourceUsage }, perc, false));
                }
            }
            else
            {
                //get set of thicknesses
                foreach (var line in lines)
                {
                    // Matrix item usage is scaled for every selected line even when resources are
                    // filtered by type.
                    matrixItemQuantities.Add(line.Id, new MatrixItemUsage(new[] { line.MatrixItemUsage }, perc));
                }

                //get references to resources in the filtered resource types
                var filteredResourcesBasedOnType = resourcesById.Values.Where(resource => resourceTypes.Contains(resource.ResourceType)).Select(r => r.Id).ToHashSet();

                //update resource quantity source and target dictionaries
                foreach (var line in lines.Where(l => l.ResourceUsage.Resources.Any(filteredResourcesBasedOnType.Contains)).ToDictionaryWithCapacity(k => k.Id, v => v.ResourceUsage))
                {
                    // Only lines that use at least one resource of the filtered types reach this
                    // point. Each matching resource becomes its own scaled usage.
                    List<ResourceUsage> calculatedUsages = new List<ResourceUsage>();

                    foreach (var resQty in line.Value.ResourceQuantities.Where(rq => filteredResourcesBasedOnType.Contains(rq.Key)))
                    {
                        var calculatedQuantities = new Dictionary<Guid, decimal> { { resQty.Key, resQty.Value * perc } };
                        // Unit quantities are scaled by the line quantity too. A quantity of 10 at
                        // 0.15 gives 1.5, and a unit quantity of 2 gives 2*10*0.15=3.
                        var calculatedThicknesses = resourcesById[resQty.Key].ResourceUsage.UnitQuantities.ToDictionaryWithCapacity(uq => uq.Key, uq => uq.Value * resQty.Value * perc);

                        calculatedUsages.Add(new ResourceUsage(calculatedQuantities, calculatedThicknesses));
                    }

                    // The factor is 1 here because each usage is already scaled.
                    resourceQuantities.Add(line.Key, new ResourceUsage(calculatedUsages, 1, false));
                }
            }

            // All lines' scaled usages are merged so that a resource used on several lines is
            // totalled once.
            var finalResourceUsage = new ResourceUsage(resourceQuantities.Values, 1, false);

            // Resources missing from the lookup are skipped. A scaled quantity of 1.5 at rate 20
            // adds 30, and Labour adds nothing.
            context.Total = finalResourceUsage.ResourceQuantities.Where(rq => resourcesById.ContainsKey(rq.Key) && resourcesById[rq.Key].ResourceType != ResourceType.Labour).Sum(rq => rq.Value * resourcesById[rq.Key].CalculatedRate);

            if (!context.CurrentLine.IsExcluded)
            {
                //Only adds a finish to the current line if this line is not currently excluded
                context.MatrixItemUsage.AddQuantities(matrixItemQuantities.Values, 1, 1);
                // The usage is already scaled, so it is added with a factor of 1.
                context.ResourceUsage.AddQuantities(new[] { finalResourceUsage }, 1, false);
            }

            // Any entry already stored for a line id is removed first, so this call's scaled usage
            // replaces it and Add does not throw on the duplicate key.
            foreach (var referencedUsage in resourceQuantities)
            {
                if (context.ReferencedLinesResourceUsage.ContainsKey(referencedUsage.Key))
                {
                    context.ReferencedLinesResourceUsage.Remove(referencedUsage.Key);
                }
                context.ReferencedLinesResourceUsage.Add(referencedUsage.Key, referencedUsage.Value);
            }
        }
    }
}
