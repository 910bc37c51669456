/*
 * Sums the quantities of every resource whose name matches a pattern, across the referenced
 * cost-estimate lines, and returns that sum as the current line's quantity. Function checks the
 * references and collects the lines through SummationHelper.GetLines. GetTotalResourceUsage then
 * looks up each resource id on those lines in the parent context's calculated resources, and adds
 * the quantity when that resource's name matches.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Shared;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Properties;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Summation
{
    public static class SmResFunction
    {
        [FunctionOutput(FunctionOutputs.Quantity)]
        [FunctionAvailableInCostEstimate]
        [Description("Calculates the total resource usage for a specified resource which are on selected lines")]
        public static decimal? Function(CostEstimateLineCalculationContext context,
            [Description("Lines to reference")] LineReference[] references,
            [Description("The resource to include, (with or without a wild card of *), in double inverted commas")] StringConstantReference resource)
        {
            if (references.Max(r => r.End) > context.LineNumber)
            {
                throw new CalculationException(Resources.InvalidFunctionLineReferenceMessage);
            }

            // ToArray materialises the lines so GetTotalResourceUsage can test Count without
            // enumerating the query twice.
            var lines = SummationHelper.GetLines(context, references).ToArray();
            return GetTotalResourceUsage(context, lines, resource.StringConstant);
        }

        private static decimal GetTotalResourceUsage(ICostEstimateLineCalculationContext context, IReadOnlyCollection<ICostEstimateLineCalculationResult> lines, string resourceName)
        {
            // With no lines the result is 0, and the project message step at the end is never
            // reached.
            if (lines.Count == 0)
            {
                return 0;
            }

            var matcher = WildcardMatch.CreateCaseSensitiveProjectMessageMatcher(resourceName);
            var resourceDictionary = context.ParentContext.CalculatedResourcesById;
            decimal total = 0m;
            foreach (var line in lines)
            {
                var resourceUsage = line.ResourceUsage.ResourceQuantities;
                foreach (var r in resourceUsage)
                {
                    var resourceId = r.Key;
                    // Resource ids with no entry in CalculatedResourcesById are skipped. The match
                    // is on the resolved resource name, case-sensitive, with * as a wildcard.
                    if (resourceDictionary.TryGetValue(resourceId, out IResourceCalculationResultSummary resolvedResource) &&
                        matcher.IsMatch(resolvedResource.Name))
                    {
                        total += r.Value;
                    }
                }
            }

            // Called only after every resolved name has been tested against the matcher.
            WildcardMatch.RaiseProjectMessageIfRequired(matcher, resourceName, context);

            return total;
        }
    }
}
