/*
 * Calculates one overhead cost schedule item into a new result. Text-only rows return at once. Any
 * attached cost estimate is calculated and scaled, a formula may run against the item context, and
 * a resource rate is added to the total. After that the rate, total, anticipated value and carbon
 * usage are set. The cancellation token on the project scheduled context is checked between
 * stages, and a null return from Calculate only ever means the run was cancelled. Problems are
 * appended to the caller's projectMessages list rather than thrown; the only exceptions caught are
 * parser errors from the formula.
 */
using System;
using System.Collections.Generic; using System.Linq;
using System.Globalization;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.ResultComparers;
using Calretec.ExpertEstimation.Domain.CalculationContexts;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Domain.Calculators;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.OverheadCostSchedule;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Utils;
using System.Threading;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Resource;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Calculators
{
    public class OverheadCostScheduleItemCalculator : IOverheadCostScheduleItemCalculator
    {
        private readonly ICostEstimateCalculator _costEstimateCalculator;
        private readonly IScheduleItemResourceUsageCalculator _resourceUsageCalculatorDomainService;
        /// <summary>
        /// Decides whether a cost estimate result already stored in the parent context is
        /// overwritten with a freshly calculated one.
        /// </summary>
        private readonly IResultComparer<ICostEstimateCalculationResult> _costEstimateResultComparer;
        private readonly IAnticipatedValueCalculator _anticipatedValueCalculator;
        private readonly ICarbonFactorCalculator _carbonFactorCalculator;

        public OverheadCostScheduleItemCalculator(ICostEstimateCalculator costEstimateCalculator,
            IScheduleItemResourceUsageCalculator resourceUsageCalculatorDomainService,
            IResultComparer<ICostEstimateCalculationResult> costEstimateResultComparer,
            IAnticipatedValueCalculator anticipatedValueCalculator,
            ICarbonFactorCalculator carbonFactorCalculator)
        {
            _costEstimateCalculator = costEstimateCalculator;
            _resourceUsageCalculatorDomainService = resourceUsageCalculatorDomainService;
            _costEstimateResultComparer = costEstimateResultComparer;
            _anticipatedValueCalculator = anticipatedValueCalculator;
            _carbonFactorCalculator = carbonFactorCalculator;
        }

        /// <summary>
        /// The formula is optional and is only used when the item is in Formula mode; other modes
        /// ignore it.
        /// </summary>
        public IOverheadCostScheduleItemCalculationResult Calculate(IOverheadCostScheduleCalculationContext parentContext,
            IOverheadCostScheduleItem item, ICostEstimate costEstimate, List<ProjectMessage> projectMessages,
            IFormula<OverheadCostScheduleItemCalculationContext> formula = null)
        {
            // Checking before any work means a cancelled run allocates no result and adds no
            // messages.
            CancellationToken cancellationToken = parentContext.ProjectScheduledCalculationContext.CancellationToken;
            if (cancellationToken.IsCancellationRequested)
            {
                return null;
            }
            // Seeded from the item's id, estimate id, type, state and quantity; later stages add
            // usage, totals and formula data to this same object.
            var result = new OverheadCostScheduleItemCalculationResult(item.Id, item.CostEstimateId, item.ItemType, item.ItemState, item.Quantity);

            // Determine if the item is a free text row, if so we don't calculate anything and just return the empty result.
            var total = 0.0M;
            if (item.Mode == CostScheduleItemMode.TextOnly)
            {
                // Both values are set to null rather than zero, so a free text row can be told
                // apart from a priced row whose total is zero.
                result.EstimatedTotal = result.EstimatedRate = null;
                return result;
            }

            if (item.EffectiveParentId != Guid.Empty)
            {
                var itemParent = parentContext.ItemsById.GetValueOrDefault(item.EffectiveParentId);
                // A parent missing from ItemsById is passed over silently, and a type mismatch
                // only adds a warning; calculation carries on either way.
                if (itemParent != null && itemParent.ItemType != item.ItemType)
                {
                    projectMessages.Add(new OverheadCostScheduleItemTypeDoesNotMatchParentProjectMessage(item.ItemType,
                        itemParent.ItemType, item.LineNumber, item.Id));
                }
            }

            // Worked out once and reused to decide whether estimate usage is merged and whether
            // the zero-rate warning can fire.
            bool includedInCalculations = item.IsIncludedInCalculations(parentContext.CalculateUnfinishedItems);

            ICostEstimateCalculationResult costEstimateCalcResult = null;
            if (costEstimate != null)
            {
                costEstimateCalcResult = CalculateCostEstimate(
                    parentContext,
                    item,
                    costEstimate,
                    projectMessages,
                    result);

                // This check must come before costEstimateCalcResult.Id is read, because
                // CalculateCostEstimate returns null when cancelled.
                cancellationToken = parentContext.ProjectScheduledCalculationContext.CancellationToken;
                if (cancellationToken.IsCancellationRequested)
                {
                    return null;
                }

                // The link is only rewritten when the id differs. A reused stored result keeps its
                // id, so an unchanged estimate leaves the link alone.
                if (result.CostEstimateCalculationResultId != costEstimateCalcResult.Id)
                {
                    result.SetCostEstimateCalculationResult(parentContext.ProjectId, costEstimateCalcResult.Id);
                }

                // When the estimate represents a rate, its total is multiplied by the item
                // quantity, with a null quantity counting as 0. Otherwise the estimate total is
                // taken once: a total of 50 with quantity 4 gives 200 as a rate but 50 otherwise.
                var quantity = costEstimate.EstimateRepresents == EstimateRepresents.Rate
                    ? item.Quantity.GetValueOrDefault()
                    : Decimal.One;
                total = costEstimateCalcResult.Total * quantity;

                if (includedInCalculations) // Include estimate results
                {
                    // Estimate usage is scaled by the same quantity as the total, so usage and
                    // money stay in step.
                    result.MatrixItemUsage.AddQuantities(new[] { costEstimateCalcResult.MatrixItemUsage }, quantity, Decimal.One);
                    result.ResourceUsage.AddQuantities(new[] { costEstimateCalcResult.ResourceUsage }, quantity);
                }
            }

            cancellationToken = parentContext.ProjectScheduledCalculationContext.CancellationToken;
            if (cancellationToken.IsCancellationRequested)
            {
                return null;
            }
            // Calculate Direct copy estimates
            if (item.Mode == CostScheduleItemMode.Formula && formula != null)
            {
                // A formula that already carries a calculation error is not run; its message is
                // copied onto the result instead.
                if (formula.CalculationError == null)
                {
                    ExecuteFormula(parentContext, item, result, formula, projectMessages, ProjectMessageSource.OverheadCostSchedule_Exception);
                }
                else
                {
                    result.FormulaError = formula.CalculationError.Message;
                }
            }

            cancellationToken = parentContext.ProjectScheduledCalculationContext.CancellationToken;
            if (cancellationToken.IsCancellationRequested)
            {
                return null;
            }

            // With no quantity, everything from here down to the anticipated value is skipped, so
            // this method assigns no rate or total and no resource rate is added.
            if (item.Quantity != null)
            {
                bool hasResource = item.ResourceId.IsNotNullOrEmpty();

                // A resource id that is not among the calculated resources only raises a message
                // and contributes nothing to the total.
                bool resourceExists = hasResource && parentContext.CalculatedResourcesById.ContainsKey(item.ResourceId.Value);
                if (hasResource && !resourceExists)
                {
                    projectMessages.Add(new OverheadCostScheduleItemResourceDoesNotExistProjectMessage(ProjectMessageSource.OverheadCostSchedule, item.ResourceId.Value.ToString(), item.Id, item.LineNumber));
                }

                cancellationToken = parentContext.ProjectScheduledCalculationContext.CancellationToken;
                if (cancellationToken.IsCancellationRequested)
                {
                    return null;
                }

                // In unfinished-items mode any item not excluded from the project is priced here,
                // even when includedInCalculations is false.
                if ((parentContext.CalculateUnfinishedItems && !item.ExcludedFromProject) || includedInCalculations)
                {
                    if (resourceExists) //If resource exists, and we are calculating unfinished items, we can calculate the resource usage as potential usage.
                    {
                        var quantityForCalculation = item.GetQuantityForCalculations();
                        // The usage calculator applies its own inclusion check, so in
                        // unfinished-items mode the usage can be skipped while the rate below is
                        // still added to the total.
                        _resourceUsageCalculatorDomainService.Calculate(parentContext, item, result);
                        var resourceData = parentContext.CalculatedResourcesById[item.ResourceId.Value];
                        // Adds to the estimate total already in total: an estimate total of 200
                        // plus a rate of 10 for a quantity of 5 gives 250.
                        total += (resourceData.CalculatedRate * quantityForCalculation);

                        // Both sources stay counted; the message only flags that the item has its
                        // own resource and an estimate that uses resources too.
                        if (costEstimateCalcResult != null && costEstimateCalcResult.ResourceUsage.ResourceQuantities.Values.Any())
                        {
                            projectMessages.Add(new OverheadCostScheduleItemHasItemResourceAndCostEstimateProjectMessage(item.LineNumber, item.Id));
                        }
                    }

                    // A zero quantity gives a rate of 0 rather than dividing by zero; a total of
                    // 250 over quantity 5 gives 50. Only Contributing items get EstimatedTotal set
                    // here.
                    result.EstimatedRate = item.Quantity == Decimal.Zero ? Decimal.Zero : total / item.Quantity;
                    if (item.ItemType == CostScheduleItemType.Contributing)
                    {
                        result.EstimatedTotal = total;
                    }
                }

                // Runs whenever a quantity exists, whether or not the item was priced above.
                _anticipatedValueCalculator.Calculate(item, result);
            }

            // Carbon usage is derived from all the resource usage gathered so far, and the
            // combined usage starts as a separate copy of it.
            result.CarbonFactorUsage = _carbonFactorCalculator.CalculateItemUsage(result.ResourceUsage, parentContext.CalculatedResourcesById);
            result.CombinedCarbonFactorUsage = result.CarbonFactorUsage.ToDictionaryWithCapacity(x => x.Key, x => x.Value);

            // A time-based estimate needs the item's duration, so a missing duration raises a
            // warning while the result is still returned.
            if (item.Duration == null && costEstimate != null && costEstimate.Mode == CostEstimateCalculationMode.Time)
            {
                projectMessages.Add(new OverheadCostScheduleMissingDurationProjectMessage(item.LineNumber, item.Id));
            }

            // The zero-rate warning is limited to included items that are not top-level parents.
            if (result.EstimatedRate.HasValue && result.EstimatedRate.Value.IsApproxZero() && includedInCalculations && !parentContext.IsTopLevelParentByItemId[item.Id])
            {
                projectMessages.Add(new OverheadCostScheduleEstimatedRateOfZeroProjectMessage(item.LineNumber, item.Id));
            }

            return result;
        }

        /// <summary>
        /// Calculates the estimate into a new result and returns either that new result or the
        /// stored result for the same estimate, updated in place. Returns null when cancelled.
        /// </summary>
        private ICostEstimateCalculationResult CalculateCostEstimate(IOverheadCostScheduleCalculationContext parentContext,
            IOverheadCostScheduleItem item,
            ICostEstimate costEstimate,
            List<ProjectMessage> projectMessages,
            OverheadCostScheduleItemCalculationResult itemResult)
        {
            // Starts empty with zero totals; its LineResults are handed to the context below, so
            // line calculations write into this object.
            var result = new CostEstimateCalculationResult(new ResourceUsage(), new MatrixItemUsage(), null, decimal.Zero, decimal.Zero);

            // Get all question defines and create a new Global Variables item with them
            var contextVariables = RebuildVariablesWithQuestionAndManagedDefines(parentContext.Variables, costEstimate.QuestionDefines.Defines, costEstimate.ManagedDefines.Defines);

            var costEstimateCalculationContext = new OverheadScheduleCostEstimateCalculationContext(
                item.Id,
                contextVariables,
                parentContext.CalculatedResourcesById,
                item.LineNumber.ToString(CultureInfo.InvariantCulture),
                itemResult.Quantity.HasValue ? itemResult.Quantity : item.Quantity,
                item.EstimatedQuantity,
                item.Duration,
                costEstimate.Lines.ToDictionary(l => l.LineNumber),
                result.LineResults,
                ProjectMessageSource.OverheadCostSchedule,
                new CostEstimateLineFormulaExecutor(),
                costEstimate.Mode,
                costEstimate.EstimateRepresents,
                projectMessages,
                parentContext.MatrixItemResultsByMatrixName,
                parentContext.DirectCostResourceUsage,
                parentContext.DirectCostScheduleResourceTypeTotals,
                parentContext.DirectCostScheduleTotal,
                parentContext.DirectCostItemData);

            var costEstimateCalcResult = parentContext.CostEstimateCalculationResultsById.GetValueOrDefault(costEstimate.Id);

            CancellationToken cancellationToken = parentContext.ProjectScheduledCalculationContext.CancellationToken;
            if (cancellationToken.IsCancellationRequested)
            {
                return null;
            }

            // Without a quantity the calculator is not run, so the empty zero-total result is what
            // gets compared or returned.
            if (item.Quantity.HasValue)
            {
                _costEstimateCalculator.Calculate(costEstimateCalculationContext, costEstimate, result, item.ExcludedFromProject);
            }

            cancellationToken = parentContext.ProjectScheduledCalculationContext.CancellationToken;
            if (cancellationToken.IsCancellationRequested)
            {
                return null;
            }

            if (costEstimateCalcResult == null)
            {
                // With no stored result the new result is returned as is; it is not added to the
                // parent context's dictionary here.
                costEstimateCalcResult = result;
            }
            else if (_costEstimateResultComparer.AreResultsDifferent(costEstimateCalcResult, result))
            {
                // Updating in place rather than replacing keeps the stored result's id, which the
                // caller compares when deciding whether to relink.
                costEstimateCalcResult.UpdateResult(result);
            }

            return costEstimateCalcResult;
        }

        /// <summary>
        /// Carries over the global, matrix, matrix attribute and take-off variables from the
        /// context, and builds new question and managed variable sets from the given defines.
        /// </summary>
        private Variables RebuildVariablesWithQuestionAndManagedDefines(
            Variables contextVariables, 
            IEnumerable<IQuestionDefine> questionDefines,
            IEnumerable<IManagedDefine> managedDefines)
        {
            GlobalVariables questionVariables = new GlobalVariables();
            foreach (var questionDefine in questionDefines)
            {
                // A question define with no value falls back to its default value.
                questionVariables.SetValue(questionDefine.Name, questionDefine.Value ?? questionDefine.DefaultValue, questionDefine.Question);
            }

            GlobalVariables managedVariables = new GlobalVariables();
            foreach (var managedDefine in managedDefines)
            {
                managedVariables.SetValue(managedDefine.Name, managedDefine.Value, managedDefine.Description, managedDefine.Reference);
            }

            return new Variables(
                contextVariables.GlobalVariables,
                contextVariables.MatrixVariables,
                contextVariables.MatrixAttributes,
                contextVariables.TakeOffVariables,
                questionVariables,
                managedVariables);
        }

        private void ExecuteFormula(
            IOverheadCostScheduleCalculationContext parentContext,
            IOverheadCostScheduleItem item,
            IOverheadCostScheduleItemCalculationResult itemResult,
            IFormula<OverheadCostScheduleItemCalculationContext> formula,
            ICollection<ProjectMessage> projectMessages,
            ProjectMessageSource messageSource)
        {
            try
            {
                // The context wraps the item result, so the compiled formula writes its values
                // straight into itemResult.
                OverheadCostScheduleItemCalculationContext context = new OverheadCostScheduleItemCalculationContext(parentContext, itemResult);

                formula.Compiled.Invoke(context);
                // For relative summations the referenced lines are only known after execution, so
                // they are taken from the context that recorded them.
                if (formula.IsRelativeSummationFormula)
                {
                    formula.SetReferencedLineNumbers(context.ReferencedLineNumbers);
                }

                itemResult.CompiledFormula = formula;
                itemResult.ReferencedLines = formula.ReferencedLineNumbers.ToArray();
                itemResult.IsSummation = formula.IsSummationFormula;
                // IsFormula is true only for a valid formula that is not a summation, and
                // FormulaError is set to null when no calculation error remains.
                itemResult.IsFormula = formula.IsValid && !formula.IsSummationFormula;
                itemResult.FormulaError = formula.CalculationError?.Message;
            }
            catch (ParserException ex)
            {
                // A parse failure becomes a project message, and its details are also stored on
                // the result so the row shows the error.
                var description = ex.Format();
                var details = ex.InnermostExceptionMessage();

                var message = new OverheadCostScheduleExceptionProjectMessage(messageSource, description, details, item.Id, item.LineNumber);

                itemResult.FormulaError = message.Details;
                projectMessages.Add(message);
            }
        }
    }
}
