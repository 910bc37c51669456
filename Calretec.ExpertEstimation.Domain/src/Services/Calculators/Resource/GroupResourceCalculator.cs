/*
 * Builds a cost-estimate context from a group resource and the current schedule run, runs the
 * estimate calculator, then scales the estimate's total and resource usage down to one unit of the
 * group. The result object passed in by the caller can be refilled in place, so its usage is
 * cleared before new quantities are added. The estimate's managed defines are layered on top of
 * the project variables just for this calculation.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Resource
{
    /// <summary>
    /// Prices a group resource from its cost estimate: the estimate is calculated against the
    /// resources already calculated in this run (ResourceCalculator calculates the children first),
    /// and the rate is the estimate total per base quantity.
    /// </summary>
    public class GroupResourceCalculator : IGroupResourceCalculator
    {
        private readonly ICostEstimateCalculator _costEstimateCalculator;
        private readonly ICostEstimateLineFormulaExecutor _lineFormulaExecutor;
        /// <summary>
        /// Supplies the rate's modified date when the caller passes no custom date.
        /// </summary>
        private readonly Func<DateTimeOffset> _systemTime;

        public GroupResourceCalculator(ICostEstimateCalculator costEstimateCalculator,
            ICostEstimateLineFormulaExecutor lineFormulaExecutor, Func<DateTimeOffset> systemTime)
        {
            _costEstimateCalculator = costEstimateCalculator;
            _lineFormulaExecutor = lineFormulaExecutor;
            _systemTime = systemTime;
        }

        public IGroupResourceCalculationResult CalculateGroupResource(IGroupResource resource,
            IResourceScheduleCalculationContext resourceScheduleCalculationContext,
            IGroupResourceCalculationResult existingResult = null, DateTimeOffset? customLastModifiedDate = null)
        {
            var context = resourceScheduleCalculationContext;
            // An existing result is reused only if it is the concrete
            // GroupResourceCalculationResult; null or any other implementation gets a fresh result
            // built from the resource's id, name, unit and folder.
            var result = existingResult as GroupResourceCalculationResult
                         ?? new GroupResourceCalculationResult(resource.Id, resource.Name, resource.Unit, resource.FolderId);

            // Starts with empty usage and zero totals; its LineResults collection is handed to the
            // context below, so the estimate calculator fills it.
            var estimateResult = new CostEstimateCalculationResult(new ResourceUsage(), new MatrixItemUsage(), null, 0m, 0m);
            var estimate = resource.CostEstimate;

            // Child rates come from the summaries of results added earlier in this run, not from
            // old results, so a child not yet calculated is not visible here.
            var estimateContext = new CostEstimateCalculationContext(
                resource.Id,
                GetVariables(context.ProjectVariables, estimate.ManagedDefines),
                context.NewResourceCalculationResultSummaryById,
                resource.Name,
                resource.BaseQuantity,
                resource.Duration,
                estimate.Lines.ToDictionaryWithCapacity(l => l.LineNumber),
                estimateResult.LineResults,
                ProjectMessageSource.Resources,
                _lineFormulaExecutor,
                estimate.Mode,
                estimate.EstimateRepresents,
                context.ResourceResultProjectMessages);

            _costEstimateCalculator.Calculate(estimateContext, estimate, estimateResult, false);

            result.BaseQuantity = resource.BaseQuantity;
            result.CostEstimateCalculationResult = estimateResult;

            // The rate and the usage are per unit of the group: a base quantity of zero has no rate.
            var perUnit = resource.BaseQuantity != 0m ? 1m / resource.BaseQuantity : 0m;
            // Clearing first stops a reused result from adding this run's usage on top of the
            // previous run's usage.
            result.ResourceUsage.Clear();
            // With a base quantity of 4, perUnit is 0.25, so each estimate quantity is scaled to a
            // quarter.
            result.ResourceUsage.AddQuantities(new[] { estimateResult.ResourceUsage }, perUnit, false);
            // Worked example: an estimate total of 100 with a base quantity of 4 gives a rate of
            // 25; with a base quantity of 0 the rate is 0.
            result.SetCalculatedRate(estimateResult.Total * perUnit, customLastModifiedDate ?? _systemTime(),
                context.ModifyRateChangedDate);

            return result;
        }

        /// <summary>
        /// The estimate's own defines are added to the project variables as managed variables.
        /// </summary>
        private static Variables GetVariables(Variables projectVariables, IManagedDefines managedDefines)
        {
            var estimateDefines = new GlobalVariables();
            // Null managed defines add nothing to the estimate defines.
            foreach (var managedDefine in managedDefines?.Defines ?? Enumerable.Empty<IManagedDefine>())
            {
                estimateDefines.SetValue(managedDefine.Name, managedDefine.Value, managedDefine.Description, managedDefine.Reference);
            }

            // Null project variables give empty global variables and null for every other variable
            // set.
            return new Variables(projectVariables?.GlobalVariables ?? new GlobalVariables(), projectVariables?.MatrixVariables,
                projectVariables?.MatrixAttributes, projectVariables?.TakeOffVariables, projectVariables?.QuestionVariables, estimateDefines);
        }
    }
}
