/*
 * Declares a contract for listing and looking up formula function metadata, split by the kind of
 * sheet or schedule a formula is written in. Each context exposes an enumeration of its functions
 * and a resolver that maps a function name to a FunctionMetadata. Direct cost schedules also have
 * separate spread and escalation lookups, and overhead cost schedules have an escalation lookup.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.Calculators.Margin;
using Calretec.ExpertEstimation.Calculations.Calculators.ProjectSummary;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Metrics;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions
{
    /// <summary>
    /// Function lookup per formula context.
    /// </summary>
    public interface IFunctionProvider
    {
        /// <summary>
        /// Each property lists one context's functions and pairs by name with a Resolve method
        /// below, such as TakeOffFunctions with ResolveTakeOffFunction.
        /// </summary>
        IEnumerable<FunctionMetadata> CostEstimateFunctions { get; }
        IEnumerable<FunctionMetadata> DirectCostScheduleFunctions { get; }
        IEnumerable<FunctionMetadata> OverheadCostScheduleFunctions { get; }
        IEnumerable<FunctionMetadata> TakeOffFunctions { get; }
        IEnumerable<FunctionMetadata> ResourceCalculationSheetFunctions { get; }
        IEnumerable<FunctionMetadata> MetricCalculationSheetFunctions { get; }

        /// <summary>
        /// Each resolver searches only its own context's function set.
        /// </summary>
        FunctionMetadata ResolveCostEstimateFunction(string functionName);
        FunctionMetadata ResolveDirectCostScheduleFunction(string functionName);
        /// <summary>
        /// The spread and escalation resolvers have no matching enumeration property.
        /// </summary>
        FunctionMetadata ResolveDirectCostScheduleSpreadFunction(string functionName);
        FunctionMetadata ResolveOverheadCostScheduleFunction(string functionName);
        FunctionMetadata ResolveTakeOffFunction(string functionName);
        FunctionMetadata ResolveResourceCalculationSheetFunction(string functionName);
        FunctionMetadata ResolveMetricCalculationSheetFunction(string functionName);
        /// <summary>
        /// Escalation lookups exist for both direct and overhead cost schedules, while only direct
        /// cost schedules have a spread lookup.
        /// </summary>
        FunctionMetadata ResolveDirectCostScheduleEscalationFunction(string functionName);
        FunctionMetadata ResolveOverheadCostScheduleEscalationFunction(string functionName);
    }
}
