/*
 * Calculates the figures for one direct cost schedule line in stages. Text-only lines return with
 * empty figures. Other lines calculate an attached cost estimate (except in Formula mode), then
 * run a Standard-mode formula, then derive a rate and total from a matrix item or a resource, then
 * carbon usage, warnings and anticipated values. The cancellation token in the parent context is
 * checked between stages, and a cancelled run returns null rather than a partial result. Warnings
 * go into the caller's message list, and cost estimate results already held in the parent context
 * may be updated in place.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Calculations.ResultComparers;
using Calretec.ExpertEstimation.Domain.CalculationContexts;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Resource;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.DirectCostSchedule;
using Calretec.ExpertEstimation.Utils;

namespace Calretec.ExpertEstimation.Domain.Calculators
{
    public class DirectCostScheduleItemCalculator : IDirectCostScheduleItemCalculator
    {
        private readonly ICostEstimateCalculator _costEstimateCalculator;
        private readonly IScheduleItemResourceUsageCalculator _resourceUsageCalculatorDomainService;
        private readonly IResultComparer<ICostEstimateCalculationResult> _costEstimateResultComparer;
        private readonly IAnticipatedValueCalculator _anticipatedValueCalculator;
        private readonly ICarbonFactorCalculator _carbonFactorCalculator;

        public DirectCostScheduleItemCalculator(ICostEstimateCalculator costEstimateCalculator,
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

        public IDirectCostScheduleItemCalculationResult Calculate(IDirectCostScheduleCalculationContext parentContext, IDirectCostScheduleItem item, 
            ICostEstimate costEstimate, List<ProjectMessage> projectMessages,
            IFormula<DirectCostScheduleItemCalculationContext> formula = null)
        {
            // The token is re-read and rechecked after each costly stage below, so callers must
            // expect a null result whenever the project calculation has been cancelled.
            var token = parentContext.ProjectScheduledCalculationContext.CancellationToken;
            if (token.IsCancellationRequested)
            {
                return null;
            }
            
            // The result is created before any early return, so even a text-only line carries its
            // id, estimate id, type, state, quantity and hidden flag.
            var itemResult = new DirectCostScheduleItemCalculationResult(item.Id, item.CostEstimateId, item.ItemType, item.ItemState, 
                item.Quantity, item.IsHidden);
            
            // This running total is set by the cost estimate, then either overwritten by the
            // matrix item path or increased by the resource path.
            var itemEstimatedTotal = 0.0m;
            // Text-only lines get null rate and total. No estimate, message or usage is computed
            // for them.
            if (item.Mode == CostScheduleItemMode.TextOnly)
            {
                itemResult.EstimatedTotal = null;
                itemResult.EstimatedRate = null;
                return itemResult;
            }

            // A type that differs from the effective parent's type only adds a message, and
            // calculation continues. A parent id not found in ItemsById is silently ignored.
            if (item.EffectiveParentId != Guid.Empty)
            {
                var parent = parentContext.ItemsById.GetValueOrDefault(item.EffectiveParentId);
                if (parent != null && parent.ItemType != item.ItemType)
                {
                    projectMessages.Add(new DirectCostScheduleItemTypeDoesNotMatchParentProjectMessage(item.ItemType,
                        parent.ItemType, item.LineNumber, item.Id));
                }
            }

            // Inclusion is decided once and reused below to gate usage accumulation, the rate and
            // the total.
            var isIncludedInCalculations = item.IsIncludedInCalculations(parentContext.CalculateUnfinishedItems);

            ICostEstimateCalculationResult costEstimateCalculationResult = null;
            if (costEstimate != null && item.Mode != CostScheduleItemMode.Formula)
            {
                costEstimateCalculationResult = CalculateCostEstimate(parentContext, item, costEstimate, projectMessages, itemResult);
                token = parentContext.ProjectScheduledCalculationContext.CancellationToken;
                if (token.IsCancellationRequested)
                {
                    return null;
                }
                
                // CalculateCostEstimate returns null only when cancelled, and the recheck just
                // above returns first in that case, so this dereference is reached only with a
                // real result. The link is reset only when the id changes.
                if (itemResult.CostEstimateCalculationResultId != costEstimateCalculationResult.Id)
                {
                    itemResult.SetCostEstimateCalculationResult(parentContext.ProjectId, costEstimateCalculationResult.Id);
                }

                // When the estimate represents a rate, its figures are scaled by the line quantity;
                // otherwise they are taken once. Example: estimate total 50, quantity 4, Rate
                // gives 200; any other representation gives 50. A missing quantity scales to zero.
                var calculationMultiplier = costEstimate.EstimateRepresents == EstimateRepresents.Rate ? item.Quantity ?? decimal.Zero : decimal.One;
                // This assigns the scaled estimate total as the starting value of the running
                // total rather than adding to it.
                itemEstimatedTotal = costEstimateCalculationResult.Total * calculationMultiplier;
                if (isIncludedInCalculations)
                {
                    // Usage is merged only for included lines and uses the same multiplier. For
                    // example, a Rate estimate with quantity 4 contributes four times its matrix
                    // item and resource quantities.
                    itemResult.MatrixItemUsage.AddQuantities(new [] { costEstimateCalculationResult.MatrixItemUsage }, calculationMultiplier, decimal.One);
                    itemResult.ResourceUsage.AddQuantities(new [] { costEstimateCalculationResult.ResourceUsage }, calculationMultiplier, false);
                }
            }
            
            token = parentContext.ProjectScheduledCalculationContext.CancellationToken;
            if (token.IsCancellationRequested)
            {
                return null;
            }
            
            // Formulas run only for Standard-mode lines. If the formula already carries a
            // calculation error, it is not executed and only its message is copied onto the
            // result.
            if (item.Mode == CostScheduleItemMode.Standard && formula != null)
            {
                if (formula.CalculationError == null)
                {
                    ExecuteFormula(parentContext, item, itemResult, formula, projectMessages, ProjectMessageSource.DirectCostSchedule);
                }
                else
                {
                    itemResult.FormulaError = formula.CalculationError.Message;
                }
            }
            
            token = parentContext.ProjectScheduledCalculationContext.CancellationToken;
            if (token.IsCancellationRequested)
            {
                return null;
            }
            
            // Without a quantity, the line keeps a null rate and total, gets no carbon usage,
            // raises none of the warnings below and skips anticipated values. Formula-mode lines
            // skip this block as well.
            if (item.Quantity.HasValue && item.Mode != CostScheduleItemMode.Formula)
            {
                // Totals below use this calculation quantity, while rates divide by the raw
                // item.Quantity.
                var quantity = item.GetQuantityForCalculations();
                if (item.MatrixItemIdentifier != null)
                {
                    // The dictionary indexer throws if the matrix name is absent, and Single
                    // throws unless exactly one result has the matrix item name.
                    var matrixItemResult = parentContext.MatrixItemResultsByMatrixName[item.MatrixItemIdentifier.MatrixName]
                        .Results.Single(r => r.MatrixItemName.Equals(item.MatrixItemIdentifier.MatrixItemName));

                    // Matrix usage replaces any usage taken from the cost estimate, even for
                    // excluded lines. Only the rate and total depend on inclusion.
                    CalculateUsageBasedOnMatrixItem(matrixItemResult, item, itemResult);
                    if (isIncludedInCalculations)
                    {
                        // The estimate total is overwritten here, not added to. Example:
                        // calculated rate 12.5 and quantity 8 give a total of 100 and a rate of
                        // 100 / 8 = 12.5. A null calculated rate counts as zero.
                        itemEstimatedTotal = matrixItemResult.CalculatedRate.GetValueOrDefault() * quantity;
                        itemResult.EstimatedRate = item.Quantity == decimal.Zero
                            ? decimal.Zero
                            : itemEstimatedTotal / item.Quantity;
                    }
                }
                else
                {
                    // A resource id that is absent from the calculated resources raises a message,
                    // and the line is then treated as having no resource.
                    var resourceIdMatchesExistingResource = item.ResourceId.IsNotNullOrEmpty() &&
                                                            parentContext.CalculatedResourcesById.ContainsKey(item.ResourceId.Value);
                    if (item.ResourceId.IsNotNullOrEmpty() && !resourceIdMatchesExistingResource)
                    {
                        projectMessages.Add(new DirectCostScheduleItemResourceDoesNotExistProjectMessage(
                            ProjectMessageSource.DirectCostSchedule, item.ResourceId.Value.ToString(), item.LineNumber,
                            item.Id));
                    }
                    
                    token = parentContext.ProjectScheduledCalculationContext.CancellationToken;
                    if (token.IsCancellationRequested)
                    {
                        return null;
                    }
                    
                    // When unfinished items are being calculated, any line not excluded from the
                    // project gets a rate even if it is not otherwise included.
                    if ((parentContext.CalculateUnfinishedItems && !item.ExcludedFromProject) || isIncludedInCalculations)
                    {
                        if (resourceIdMatchesExistingResource)
                        {
                            _resourceUsageCalculatorDomainService.Calculate(parentContext, item, itemResult);
                            var resourceRate = parentContext.CalculatedResourcesById[item.ResourceId.Value].CalculatedRate;
                            // The resource adds to the estimate's figure. Example: estimate total
                            // 200, resource rate 10 and quantity 5 give 200 + 50 = 250.
                            itemEstimatedTotal = itemEstimatedTotal + resourceRate * quantity;

                            if (costEstimateCalculationResult != null)
                            {
                                // Having both a resource and an estimate with resource outputs
                                // only produces a warning, and both amounts stay in the total.
                                var costEstimateHasOutputs = costEstimateCalculationResult.ResourceUsage.ResourceQuantities.Values.Any();
                                if (costEstimateHasOutputs)
                                {
                                    projectMessages.Add(new DirectCostScheduleItemHasItemResourceAndCostEstimateProjectMessage(item.LineNumber, item.Id));
                                }   
                            }
                        }
                        // A zero quantity yields a zero rate instead of a division by zero.
                        // Without a matching resource, the rate comes from the estimate total
                        // alone.
                        itemResult.EstimatedRate = item.Quantity == decimal.Zero
                            ? decimal.Zero
                            : itemEstimatedTotal / item.Quantity;
                    }
                }

                // Carbon usage is derived from whatever resource usage was accumulated above,
                // whether it came from the estimate, the matrix item or the resource service.
                itemResult.CarbonFactorUsage = _carbonFactorCalculator.CalculateItemUsage(
                    itemResult.ResourceUsage, 
                    parentContext.CalculatedResourcesById);

                // The combined usage starts as a separate dictionary with the same entries, so
                // later additions to it leave the item's own carbon usage unchanged.
                itemResult.CombinedCarbonFactorUsage = itemResult.CarbonFactorUsage.ToDictionaryWithCapacity(
                    x => x.Key, x => x.Value);

                // Only Contributing lines receive EstimatedTotal. Other types keep it null even
                // when their rate has been set.
                if (((parentContext.CalculateUnfinishedItems && !item.ExcludedFromProject) ||
                    isIncludedInCalculations) && item.ItemType == CostScheduleItemType.Contributing)
                {
                    itemResult.EstimatedTotal = itemEstimatedTotal;
                }

                // A time-mode estimate without a duration only raises a warning. When there is no
                // estimate, the null-conditional comparison is false.
                if (item.Duration == null && costEstimate?.Mode == CostEstimateCalculationMode.Time) 
                {
                    projectMessages.Add(new DirectCostScheduleMissingDurationProjectMessage(item.LineNumber, item.Id));
                }

                // The zero-rate warning is raised only for included lines that are not top-level
                // parents. The indexer throws if the item id is missing from
                // IsTopLevelParentByItemId.
                if (itemResult.EstimatedRate.HasValue && itemResult.EstimatedRate.Value.IsApproxZero() && isIncludedInCalculations && !parentContext.IsTopLevelParentByItemId[item.Id]) 
                {
                    projectMessages.Add(new DirectCostScheduleEstimatedRateOfZeroProjectMessage(item.LineNumber, item.Id));
                }
                
                // Anticipated values run last, after the rate and total have been settled.
                _anticipatedValueCalculator.Calculate(item, itemResult);
            }

            return itemResult;
        }

        /// <summary>
        /// Calculates the estimate into a fresh zeroed result, then reconciles it with any result
        /// stored in the parent context under the same estimate id. A stored result is updated in
        /// place only when the comparer reports a difference, and that stored instance is returned,
        /// so lines sharing an estimate share one result object. Returns null when cancelled.
        /// </summary>
        private ICostEstimateCalculationResult CalculateCostEstimate(
            IDirectCostScheduleCalculationContext parentContext,
            IDirectCostScheduleItem item,
            ICostEstimate costEstimate,
            List<ProjectMessage> projectMessages,
            DirectCostScheduleItemCalculationResult itemResult)
        {
            var costEstimateCalculationResult = new CostEstimateCalculationResult(new ResourceUsage(), new MatrixItemUsage(), null, decimal.Zero, decimal.Zero);
            
            var variables = RebuildVariablesWithQuestionAndManagedDefines(parentContext.Variables, 
                costEstimate.QuestionDefines.Defines, 
                costEstimate.ManagedDefines.Defines);

            var calculationContext = new CostEstimateCalculationContext(item.Id, variables,
                parentContext.CalculatedResourcesById, item.LineNumber.ToString(CultureInfo.InvariantCulture),
                itemResult.Quantity.HasValue ? itemResult.Quantity : item.Quantity,
                item.EstimatedQuantity, item.Duration, costEstimate.Lines.ToDictionary(l => l.LineNumber), 
                costEstimateCalculationResult.LineResults, 
                ProjectMessageSource.DirectCostEstimate, 
                new CostEstimateLineFormulaExecutor(), 
                costEstimate.Mode, costEstimate.EstimateRepresents, 
                projectMessages, parentContext.MatrixItemResultsByMatrixName);

            var existingResultForCostEstimate = parentContext.CostEstimateCalculationResultsById.GetValueOrDefault(costEstimate.Id);
            
            var token = parentContext.ProjectScheduledCalculationContext.CancellationToken;
            if (token.IsCancellationRequested)
            {
                return null;
            }
            
            // Without a quantity, the estimate is not calculated, and the fresh zero-total result
            // is what gets compared and returned.
            if (item.Quantity.HasValue)
            {
                _costEstimateCalculator.Calculate(calculationContext, costEstimate, costEstimateCalculationResult, item.ExcludedFromProject);
            }

            token = parentContext.ProjectScheduledCalculationContext.CancellationToken;
            if (token.IsCancellationRequested)
            {
                return null;
            }
            
            // When nothing is stored for this estimate, the fresh result is returned without being
            // added to the context's dictionary here.
            if (existingResultForCostEstimate == null)
            {
                existingResultForCostEstimate = costEstimateCalculationResult;
            }
            else if (_costEstimateResultComparer.AreResultsDifferent(existingResultForCostEstimate, costEstimateCalculationResult))
            {
                existingResultForCostEstimate.UpdateResult(costEstimateCalculationResult);
            }

            return existingResultForCostEstimate;
        }

        /// <summary>
        /// We have a prebuilt variables for each schedule item calculation context which **DOESN'T** include the question/managed defines
        /// as it's the same for each item context. Then recreate the variables instance replacing the question/managed defines with current
        /// question/managed defines for cost estimate.
        /// </summary>
        private Variables RebuildVariablesWithQuestionAndManagedDefines(Variables contextVariables, IEnumerable<IQuestionDefine> questionDefines, IEnumerable<IManagedDefine> managedDefines)
        {
            var questionDefineVariables = new GlobalVariables();
            foreach (var questionDefine in questionDefines)
            {
                // An unanswered question falls back to its default value.
                questionDefineVariables.SetValue(questionDefine.Name, questionDefine.Value ?? questionDefine.DefaultValue, questionDefine.Question);
            }

            var managedDefineVariables = new GlobalVariables();
            foreach (var managedDefine in managedDefines)
            {
                managedDefineVariables.SetValue(managedDefine.Name, managedDefine.Value, managedDefine.Reference);
            }

            // Global, matrix, attribute and take-off variables are reused from the context; only
            // the question and managed define sets are new.
            return new Variables(contextVariables.GlobalVariables, contextVariables.MatrixVariables, contextVariables.MatrixAttributes,
                contextVariables.TakeOffVariables, questionDefineVariables, managedDefineVariables);
        }
        
        /// <summary>
        /// Calculate usage by the matrix item result. Note that item.Quantity cannot be null at this point.
        /// </summary>
        private void CalculateUsageBasedOnMatrixItem(IMatrixItemCalculationResult matrixItemResult, IDirectCostScheduleItem item,
            ICostScheduleItemCalculationResult itemResult)
        {
            // Clearing first discards any usage merged from the cost estimate, so the matrix item
            // becomes the only source of usage for this line.
            itemResult.MatrixItemUsage.Clear();
            itemResult.ResourceUsage.Clear();
            
            itemResult.MatrixItemUsage.AddQuantity(item.MatrixItemIdentifier, item.GetQuantityForCalculations());
            // Matrix item usage is always recorded at the calculation quantity. A zero matrix
            // quantity stops before AddFactoredQuantities and leaves resource usage empty.
            if (matrixItemResult.Quantity == decimal.Zero)
            {
                return;
            }

            itemResult.ResourceUsage.AddFactoredQuantities(new [] { matrixItemResult.ResourceUsage }, item.GetQuantityForCalculations(), matrixItemResult.Quantity, false);
        }
        
        /// <summary>
        /// Runs the formula against a context wrapping the parent context and this result, then
        /// copies the formula's state onto the result. Only ParserException is caught: it becomes
        /// both the result's formula error and a project message, and other exceptions propagate to
        /// the caller.
        /// </summary>
        private void ExecuteFormula(IDirectCostScheduleCalculationContext parentContext, IDirectCostScheduleItem item,
            IDirectCostScheduleItemCalculationResult itemResult, IFormula<DirectCostScheduleItemCalculationContext> formula, ICollection<ProjectMessage> projectMessages, ProjectMessageSource messageSource)
        {
            try
            {
                var calculationContext = new DirectCostScheduleItemCalculationContext(parentContext, itemResult);
                formula.Compiled(calculationContext);
                // A relative summation formula learns its referenced lines from the context during
                // execution, so they must be set before ReferencedLineNumbers is copied below.
                if (formula.IsRelativeSummationFormula)
                {
                    formula.SetReferencedLineNumbers(calculationContext.ReferencedLineNumbers);
                }

                itemResult.CompiledFormula = formula;
                itemResult.ReferencedLines = formula.ReferencedLineNumbers.ToArray();
                itemResult.IsSummation = formula.IsSummationFormula;
                // A summation formula is never flagged IsFormula, and an invalid formula is not
                // flagged either.
                itemResult.IsFormula = formula.IsValid && !formula.IsSummationFormula;
                // The error is read after execution, so a successful run leaves FormulaError null.
                itemResult.FormulaError = formula.CalculationError?.Message;
            }
            catch (ParserException pe)
            {
                var message = new DirectCostScheduleExceptionProjectMessage(messageSource, ExceptionExtensions.Format(pe, false), 
                    pe.InnermostExceptionMessage(), item.Id, item.LineNumber);
                itemResult.FormulaError = message.Details;
                projectMessages.Add(message);
            }
        }
    }
}
