/*
 * Recalculates every subcontractor comparison in a project and stores the results, collecting
 * project messages along the way. For each comparison it builds a calculation context from global
 * defines, take-off defines, resource results and matrix results. For each subcontractor it runs
 * the independent cost estimate, then each item's own cost estimate, then the item calculator with
 * a quoted rate resolved through GetQuotedRate. Once all subcontractors are done, it ranks them
 * and builds the comparison result from the selected subcontractor. It compares that result with
 * the stored one to clear the confirmed flag, and finally writes all results, registers the
 * message replacement and raises a domain fact.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.CalculationContexts;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.GlobalDefinesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.TakeOffSets.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions.SubcontractorComparison;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Models.Calculation.Common;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.SubcontractorComparison;
using Calretec.ExpertEstimation.Services.Calculators.SubcontractorComparison;
using Calretec.ExpertEstimation.Services.Calculators.RateSource;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;
using CostEstimateCalculationResult =
    Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate.CostEstimateCalculationResult;
using SubcontractorCalculationResult =
    Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonCalculationResultsAggregate.SubcontractorCalculationResult;
using SubcontractorComparisonCalculationResult =
    Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonCalculationResultsAggregate.SubcontractorComparisonCalculationResult;
using SubcontractorItemCalculationResult =
    Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonCalculationResultsAggregate.SubcontractorItemCalculationResult;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.SubcontractorComparison;

/// <summary>
/// The attribute ties this service to the SubcontractorComparisons scheduled calculation type, and
/// IDoCalculations supplies the context-based Calculate entry point.
/// </summary>
[Calculates(ScheduledCalculationType.SubcontractorComparisons)]
public sealed class SubcontractorComparisonCalculationDomainService(
    IUnitOfWork unitOfWork,
    ISubcontractorComparisonRepository subcontractorComparisonRepository,
    ISubcontractorComparisonCalculationResultsRepository resultsRepository,
    IGlobalDefineListRepository globalDefineListRepository,
    ITakeOffDefinesQueryDomainService takeOffDefinesQueryDomainService,
    IMatricesCalculationResultsRepository matricesCalculationResultsRepository,
    IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository,
    IDirectCostScheduleRepository directCostScheduleRepository,
    ICostEstimateCalculator costEstimateCalculator,
    IProjectMessageManagementDomainService projectMessageManagementDomainService,
    ISubcontractorComparisonCalculator subcontractorComparisonCalculator,
    ISubcontractorComparisonQuoteRankingCalculator comparisonQuoteRankingCalculator)
    : DomainServiceThatWritesAggregates(unitOfWork), IDoCalculations
{
    /// <summary>
    /// Built once per service instance and reused for every comparison, so it keeps no
    /// per-comparison state between GetCalculatedRateSources calls.
    /// </summary>
    private readonly RateSourceCalculator _rateSourceCalculator = new(new RateSourceCalculatorOptions("Self Performing Subcontractor", "Subcontractor"));

    /// <summary>
    /// Scheduled entry point that unpacks the project id and cancellation token and delegates to
    /// the overload below.
    /// </summary>
    public void Calculate(ProjectScheduledCalculationContext scheduledCalculationContext)
    {
        Calculate(scheduledCalculationContext.ProjectId, scheduledCalculationContext.CancellationToken);
    }

    /// <summary>
    /// Each comparison is fully calculated before the next one starts, and results for every
    /// comparison are stored together only at the end. If cancellation is observed at any check,
    /// the method returns without calling SetResults, updating LastCalculated, registering the
    /// message callback or raising the fact.
    /// </summary>
    public void Calculate(Guid projectId, CancellationToken cancellationToken)
    {
        // Fetched for write because the loop may change comparisons, through SetIsConfirmed, and
        // subcontractor items, through SetQuotedRate on the self-performing subcontractor.
        SubcontractorComparisons comparisons = subcontractorComparisonRepository.GetForWrite(projectId, UnitOfWork);

        List<ISubcontractorComparisonCalculationResult> comparisonResults = new();

        List<ProjectMessage> projectMessages = new();

        // Used by GetQuotedRate only to build line numbers into exception messages.
        IDictionary<Guid, IDirectCostScheduleItem> costScheduleItemsById = directCostScheduleRepository.GetForRead(projectId).ItemsById;

        // Loaded for write so SetResults can replace its contents at the end of the run.
        SubcontractorComparisonCalculationResults calculationResults = resultsRepository.GetForWrite(projectId, UnitOfWork);
        // Captures the previously stored results keyed by comparison id before SetResults
        // overwrites them, so each new result can be compared with the old one.
        Dictionary<Guid, ISubcontractorComparisonCalculationResult> originalResultsByComparisonId =
            calculationResults.Results.ToDictionaryWithCapacity(r => r.Id);

        // Perform calculations against values in repositories.
        foreach (ISubcontractorComparison comparison in comparisons.Comparisons)
        {
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            // Sized to the subcontractor count because exactly one result is added per
            // subcontractor unless the loop exits early.
            List<ISubcontractorCalculationResult> subcontractorResults = new(comparison.Subcontractors.Count);

            // Passed to GetQuotedRate so an item can take its rate from another subcontractor in
            // the same comparison.
            Dictionary<Guid, ISubcontractor> subcontractorsById =
                comparison.Subcontractors.ToDictionaryWithCapacity(item => item.Id);
            Dictionary<Guid, ISubcontractorComparisonItem> comparisonItemsById =
                comparison.Items.ToDictionaryWithCapacity(i => i.Id);

            // The context is rebuilt for every comparison, so global defines, take-off defines,
            // resource results and matrix results are re-read from their repositories once per
            // comparison.
            ISubcontractorComparisonCalculationContext calculationContext = CreateCalculationContext(projectId);

            // Filled in the subcontractor loop when a subcontractor's id equals the comparison's
            // SelectedSubcontractorId; still null after the loop means no subcontractor matched.
            ISubcontractorCalculationResult? selectedSubcontractorCalculationResult = null;
            // Stays null when no subcontractor is flagged as self-performing; if several are
            // flagged, the last one in the list wins.
            ISubcontractorCalculationResult? selfPerformingSubcontractorCalculationResult = null;

            // Calculate all the rate sources for each item for each subcontractor.
            RateSourceCalculationModel calculatedRateSources =
                _rateSourceCalculator.GetCalculatedRateSources(comparison.Subcontractors);

            // Order matters for the two tracked results above and for the order of results handed
            // to the ranking calculator.
            foreach (ISubcontractor subcontractor in comparison.Subcontractors)
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }

                // The subcontractor-level estimate runs first because its Total is fed into every
                // item request as the amount shared out by IndependentCostEstimatePercent.
                CostEstimateCalculationResult subcontractorIndependentCostEstimateResult =
                    CalculateIndependentCostEstimate(calculationContext, subcontractor, projectMessages);

                SubcontractorCalculationResult subcontractorResult =
                    new(subcontractor.Id, subcontractorIndependentCostEstimateResult);

                CalculateSubcontractorItems(subcontractor, comparisonItemsById, subcontractorResult,
                    costScheduleItemsById, subcontractorsById, calculationContext, projectMessages,
                    calculatedRateSources, cancellationToken);

                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }

                if (subcontractor.IsSelfPerformingSubcontractor)
                {
                    selfPerformingSubcontractorCalculationResult = subcontractorResult;
                }

                if (subcontractor.Id == comparison.SelectedSubcontractorId)
                {
                    selectedSubcontractorCalculationResult = subcontractorResult;
                }

                // If the subcontractor's total independent cost estimate result is not 0, check that its percentage
                // total is 100%, otherwise the subcontractor's independent cost estimate calculation is wrong.
                if (!subcontractorResult.IndependentCostEstimateCalculationResult.Total.IsApproxZero())
                {
                    // Percentages are fractions where 1 means 100%. For example, items with 0.6
                    // and 0.3 sum to 0.9, which fails IsApprox(1m) and leads to an
                    // under-allocation message.
                    decimal? totalIndependentCostEstimatePercentage = subcontractor.Items.SumNonNullValues(i => i.IndependentCostEstimatePercent);

                    if (!totalIndependentCostEstimatePercentage.GetValueOrDefault().IsApprox(1m))
                    {
                        AddProjectMessagesIfRequired(totalIndependentCostEstimatePercentage, projectMessages,
                            subcontractor, comparison);
                    }
                }

                // Results are added only after the cancellation check above, so a cancelled
                // subcontractor never appears in the list.
                subcontractorResults.Add(subcontractorResult);
            }

            // Thrown only after every subcontractor has been calculated, so any messages collected
            // so far are discarded along with the run.
            if (selectedSubcontractorCalculationResult is null)
            {
                throw new SubcontractorComparisonNoSelectedSubcontractorException(comparison.Id, comparison.Name);
            }

            // Ranking runs before GetComparisonResult because that method reads Rank from the
            // selected subcontractor result.
            comparisonQuoteRankingCalculator.Rank(comparison.Name, selectedSubcontractorCalculationResult, subcontractorResults.ToArray(), comparison.Subcontractors);

            // If no subcontractor has IsSelfPerformingSubcontractor set, GetComparisonResult uses
            // the default value for the percentage difference.
            SubcontractorComparisonCalculationResult subcontractorComparisonCalculationResult = GetComparisonResult(
                selectedSubcontractorCalculationResult, selfPerformingSubcontractorCalculationResult,
                comparison, subcontractorResults, comparison.Items.Count);

            // Determine whether the calculated results have changed from the original read from the DB and if they
            // have - clear the comparison's "IsConfirmed" flag.
            SetConfirmedToFalseIfResultChanged(projectId, originalResultsByComparisonId, comparison,
                subcontractorComparisonCalculationResult);

            // If there is a single unconfirmed item then we need to raise a project message to inform the user.
            RaiseProjectMessageIfNotConfirmed(comparison, projectMessages);

            // Calls to SetConfirmedToFalseIfResultChanged and RaiseProjectMessageIfNotConfirmed
            // must stay in that order, so a comparison that has just been unconfirmed gets its
            // message in the same run.
            comparisonResults.Add(subcontractorComparisonCalculationResult);
        }

        // Replaces the stored results with this run's list, so any comparison no longer present in
        // the aggregate loses its stored result.
        calculationResults.SetResults(comparisonResults);

        calculationResults.LastCalculated = DateTimeOffset.Now;

        // The messages are registered as a callback on the unit of work rather than sent here. The
        // whole set for the SubcontractorComparison source is replaced with this run's list,
        // including when the list is empty.
        UnitOfWork.AddProjectMessageUpdateCallback(() => projectMessageManagementDomainService.ReplaceMessagesForProjectSource(projectId, ProjectMessageSource.SubcontractorComparison, projectMessages.ToArray()));

        // Raised only after a complete, uncancelled run, carrying the same result list that was
        // stored.
        DomainFacts.Raise(new SubcontractorComparisonResultsCalculated(projectId, comparisonResults));
    }

    /// <summary>
    /// Appends one item result per subcontractor item to subcontractorResult.Results, in the order
    /// of subcontractor.Items. On cancellation it returns with a partial list, and the caller
    /// checks the token again before using the result.
    /// </summary>
    private void CalculateSubcontractorItems(ISubcontractor subcontractor,
        IReadOnlyDictionary<Guid, ISubcontractorComparisonItem> comparisonItemsById,
        ISubcontractorCalculationResult subcontractorResult,
        IDictionary<Guid, IDirectCostScheduleItem> costScheduleItemsById,
        IDictionary<Guid, ISubcontractor> subcontractorsById,
        ISubcontractorComparisonCalculationContext calculationContext, IList<ProjectMessage> projectMessages,
        RateSourceCalculationModel calculatedRateSources, CancellationToken cancellationToken)
    {
        foreach (ISubcontractorItem subcontractorItem in subcontractor.Items)
        {
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }
            
            // The indexer throws KeyNotFoundException if an item refers to a comparison item that
            // is not in this comparison.
            ISubcontractorComparisonItem comparisonItem = comparisonItemsById[subcontractorItem.SubcontractorComparisonItemId];

            // Quantity overrides are applied inside CalculateItemCostEstimate, and this item-level
            // Total is passed into the request below.
            CostEstimateCalculationResult subcontractorItemQuoteResult =
                CalculateItemCostEstimate(calculationContext, subcontractorItem, comparisonItem, projectMessages);

            // The request combines the resolved quoted rate, the item's share of the
            // subcontractor's independent cost estimate total, both quantity pairs with their
            // overrides, both factors and the item flags. The calculator itself decides how these
            // combine.
            SubcontractorItemCalculationRequest subcontractorItemCalculationRequest = new(
                GetQuotedRate(subcontractor, subcontractorsById, subcontractorItem,
                    comparisonItem.CostScheduleItemId, costScheduleItemsById, calculatedRateSources),
                subcontractorItem.IndependentCostEstimatePercent,
                subcontractorResult.IndependentCostEstimateCalculationResult.Total,
                quantity: comparisonItem.Quantity,
                estimatedQuantity: comparisonItem.EstimatedQuantity,
                overrideQuantity: subcontractorItem.OverrideQuantity,
                overrideEstimatedQuantity: subcontractorItem.OverrideEstimatedQuantity,
                costEstimateCalculationResultTotal: subcontractorItemQuoteResult.Total,
                subcontractor.Factor, subcontractorItem.Factor,
                subcontractorItem.ResourceState, subcontractor.IsSelfPerformingSubcontractor, subcontractorItem.UseQuantityOnly);

            SubcontractorItemCalculationResponse subcontractorItemCalculationResult =
                subcontractorComparisonCalculator.CalculateSubcontractorItem(subcontractorItemCalculationRequest);

            // The stored result keeps the item id, resource state and the item cost estimate
            // result next to the calculator's response.
            ISubcontractorItemCalculationResult itemResult = SubcontractorItemCalculationResult
                .FromCalculation(subcontractorItem.Id, subcontractorItem.ResourceState, subcontractorItemQuoteResult,
                    subcontractorItemCalculationResult);

            // If this is the self performing subcontractor then update the subcontractor's quoted rate in the project database.
            if (subcontractor.IsSelfPerformingSubcontractor)
            {
                // For the self-performing subcontractor, the calculated rate is written back onto
                // the item, which is why the comparisons aggregate was fetched for write.
                subcontractorItem.SetQuotedRate(itemResult.Rate);
            }

            subcontractorResult.Results.Add(itemResult);
        }
    }

    /// <summary>
    /// Resolves the rate an item is priced at in one of three ways. If the rate source is its own
    /// subcontractor, it uses the item's own QuotedRate. If the id is a calculated slot, it uses
    /// the rate held in calculatedRateSources. Otherwise it uses the QuotedRate of the rate-source
    /// subcontractor's item on the same cost schedule line. A missing source subcontractor or item
    /// throws.
    /// </summary>
    public static decimal? GetQuotedRate(ISubcontractor subcontractor, IDictionary<Guid, ISubcontractor> subcontractorsById, ISubcontractorItem subcontractorItem, Guid costScheduleItemId, IDictionary<Guid, IDirectCostScheduleItem> costScheduleItemsById, RateSourceCalculationModel calculatedRateSources)
    {
        // Nothing to lookup if the subcontractor is its own rate source.
        if (subcontractorItem.RateSourceSubcontractorId == subcontractor.Id)
        {
            return subcontractorItem.QuotedRate;
        }

        // Handle getting the RateSource form a calculated slot.
        if (RateSourceCalculator.IsCalculatedRateSourceId(subcontractorItem.RateSourceSubcontractorId))
        {
            // Calculated slots are looked up by comparison item id and slot id, not by cost
            // schedule line.
            return calculatedRateSources.GetForItemAndTypeId(subcontractorItem.SubcontractorComparisonItemId, subcontractorItem.RateSourceSubcontractorId).Rate;
        }

        // Reached only when the rate source names another subcontractor; the id must belong to
        // this comparison.
        if (!subcontractorsById.TryGetValue(subcontractorItem.RateSourceSubcontractorId,
                out ISubcontractor? rateSourceSubcontractor))
        {
            throw new SubcontractorNotFoundException(subcontractorItem.RateSourceSubcontractorId, $"Unable to find RateSource for Subcontractor {subcontractor.Name} Direct Cost Schedule Line #: {costScheduleItemsById[costScheduleItemId].LineNumber}");
        }

        // Matches on CostScheduleItemId, so the source subcontractor must have an item for the
        // same direct cost schedule line; if several match, the first one is used.
        ISubcontractorItem? rateSource = rateSourceSubcontractor.Items.FirstOrDefault(item =>
            item.CostScheduleItemId == costScheduleItemId);

        if (rateSource is null)
        {
            throw new SubcontractorComparisonItemNotFoundException(subcontractorItem.Id,
                $"Unable to find RateSource for Subcontractor {subcontractor.Name} Direct Cost Schedule Line #: {costScheduleItemsById[costScheduleItemId].LineNumber} from Rate Source Subcontractor: {rateSourceSubcontractor.Name}");
        }

        return rateSource.QuotedRate;
    }

    /// <summary>
    /// Clears the comparison's confirmed flag when the new result differs from the stored one, or
    /// when the selected subcontractor's quantities no longer match the direct cost schedule. A
    /// comparison with no stored result, as on its first calculation, is left unchanged.
    /// </summary>
    private void SetConfirmedToFalseIfResultChanged(Guid projectId,
        Dictionary<Guid, ISubcontractorComparisonCalculationResult> originalResultsByComparisonId,
        ISubcontractorComparison comparison,
        SubcontractorComparisonCalculationResult comparisonResult)
    {
        if (!originalResultsByComparisonId.TryGetValue(comparison.Id,
                out ISubcontractorComparisonCalculationResult? originalComparisonResult))
        {
            return;
        }

        // Returns straight after clearing the flag because the quantity scan below can only clear
        // it again.
        if (HasComparisonResultChanged(comparisonResult, originalComparisonResult))
        {
            comparison.SetIsConfirmed(projectId, isConfirmed: false);
            return;
        }

        // There maybe a time when a user adds or removes an item to the cost schedule that doesn't impact the overall
        // calculations initially but might do in the future for ex: new item added on a matrix that has been optional
        // up until then. Even if there isn't an impact on calculations the user should be able to review/confirm these
        // additions/change/removals as it could also have significant impacts on the comparison.
        IDictionary<Guid, IDirectCostScheduleItem> costScheduleItemsById = directCostScheduleRepository.GetForRead(projectId).ItemsById;

        // The direct cost schedule is re-read here instead of being passed in from Calculate.
        Dictionary<Guid, ISubcontractorComparisonItem> comparisonItemsById = comparison.Items.ToDictionaryWithCapacity(i => i.Id);

        // First cannot fail here, because Calculate already threw when no subcontractor matched
        // SelectedSubcontractorId.
        ISubcontractor subcontractor = comparison.Subcontractors.First(subcontractor => subcontractor.Id == comparison.SelectedSubcontractorId);

        foreach (ISubcontractorItem subcontractorItem in subcontractor.Items)
        {
            ISubcontractorComparisonItem comparisonItem = comparisonItemsById[subcontractorItem.SubcontractorComparisonItemId];

            // Uses the same override-or-comparison rule as CalculateItemCostEstimate. For example,
            // OverrideQuantity 12 against a comparison quantity of 10 compares 12 with the cost
            // schedule quantity.
            decimal quantity = subcontractorItem.OverrideQuantity ?? comparisonItem.Quantity;
            decimal? estimatedQuantity = subcontractorItem.OverrideEstimatedQuantity ?? comparisonItem.EstimatedQuantity;

            // Items whose cost schedule line no longer exists are skipped by this check. A
            // mismatch on either quantity or estimated quantity stops the scan after the first
            // hit.
            if (costScheduleItemsById.TryGetValue(subcontractorItem.CostScheduleItemId, out IDirectCostScheduleItem? costScheduleItem)
                && (costScheduleItem.Quantity != quantity
                || costScheduleItem.EstimatedQuantity != estimatedQuantity))
            {
                comparison.SetIsConfirmed(projectId, isConfirmed: false);
                return;
            }
        }
    }

    /// <summary>
    /// Adds one message per unconfirmed comparison, whether it was unconfirmed in this run or
    /// earlier, naming the selected subcontractor.
    /// </summary>
    private static void RaiseProjectMessageIfNotConfirmed(
        ISubcontractorComparison comparison, List<ProjectMessage> projectMessages)
    {
        if (comparison.IsConfirmed)
        {
            return;
        }

        // The indexer below relies on the selected subcontractor being present, which Calculate
        // has already checked before this runs.
        Dictionary<Guid, ISubcontractor> subcontractorsById = comparison.Subcontractors.ToDictionaryWithCapacity(i => i.Id, i => i);

        projectMessages.Add(new SubcontractorComparisonChangedAndNeedsToBeConfirmedProjectMessage(
            subcontractorsById[comparison.SelectedSubcontractorId].Name,
            comparison.Name,
            comparison.Id,
            comparison.SelectedSubcontractorId));
    }

    /// <summary>
    /// Comparison-level totals and rank all come from the selected subcontractor. Only the
    /// percentage difference comes from the self-performing subcontractor, and it falls back to the
    /// type's default when there is none.
    /// </summary>
    private static SubcontractorComparisonCalculationResult GetComparisonResult(
        ISubcontractorCalculationResult selectedSubcontractorCalculationResult,
        ISubcontractorCalculationResult? selfPerformingSubcontractorCalculationResult,
        ISubcontractorComparison comparison, List<ISubcontractorCalculationResult> subcontractorCalculationResults,
        int noOfSubcontractorItems)
    {
        return new SubcontractorComparisonCalculationResult(
            comparison.Id,
            subcontractorCalculationResults,
            selectedSubcontractorCalculationResult.QuotedTotalFactored,
            selectedSubcontractorCalculationResult.SelfPerformingTotal,
            selectedSubcontractorCalculationResult.IndependentCostEstimateAllocatedTotal,
            selectedSubcontractorCalculationResult.Total,
            selectedSubcontractorCalculationResult.Rank,
            selfPerformingSubcontractorCalculationResult is null ? default : selfPerformingSubcontractorCalculationResult.PercentageDifference,
            noOfSubcontractorItems,
            comparison.SelectedSubcontractorId);
    }

    /// <summary>
    /// Runs the subcontractor's own cost estimate with a schedule quantity of 1 and no estimated
    /// quantity, so the estimate is evaluated as a lump sum rather than per unit. Messages go into
    /// the shared list with the subcontractor cost-estimate view target.
    /// </summary>
    private CostEstimateCalculationResult CalculateIndependentCostEstimate(
        ISubcontractorComparisonCalculationContext calculationContext, ISubcontractor subcontractor,
        IList<ProjectMessage> projectMessages)
    {
        CostEstimateCalculationResult subcontractorIndependentCostEstimateResult = CreateCostEstimateCalculationResult();

        ICostEstimateCalculationContext costEstimateCalculationContext =
            CreateCostEstimateCalculationContext(calculationContext, subcontractor.Id, subcontractor.CostEstimate,
                subcontractorIndependentCostEstimateResult, projectMessages, scheduleItemQuantity: 1,
                itemEstimatedQuantity: null,
                source: ProjectMessageSource.SubcontractorComparison,
                viewTarget: ProjectMessageSource.SubcontractorComparisonCostEstimate);

        // The calculator fills the empty result passed in, which is then returned.
        costEstimateCalculator.Calculate(costEstimateCalculationContext, subcontractor.CostEstimate,
            subcontractorIndependentCostEstimateResult, false);
        
        return subcontractorIndependentCostEstimateResult;
    }

    /// <summary>
    /// Runs the item's cost estimate scaled by its quantity. For example, with no override and a
    /// comparison quantity of 50, the estimate runs with quantity 50 and the comparison item's
    /// estimated quantity.
    /// </summary>
    private CostEstimateCalculationResult CalculateItemCostEstimate(
        ISubcontractorComparisonCalculationContext calculationContext,
        ISubcontractorItem subcontractorItem, ISubcontractorComparisonItem comparisonItem,
        IList<ProjectMessage> projectMessages)
    {
        CostEstimateCalculationResult subcontractorItemQuoteResult = CreateCostEstimateCalculationResult();

        decimal quantity = subcontractorItem.OverrideQuantity ?? comparisonItem.Quantity;
        decimal? estimatedQuantity = subcontractorItem.OverrideEstimatedQuantity ?? comparisonItem.EstimatedQuantity;

        ICostEstimateCalculationContext costEstimateCalculationContext =
            CreateCostEstimateCalculationContext(calculationContext, subcontractorItem.Id,
                subcontractorItem.CostEstimate, subcontractorItemQuoteResult, projectMessages, quantity, estimatedQuantity,
                source: ProjectMessageSource.SubcontractorComparison,
                viewTarget: ProjectMessageSource.SubcontractorComparisonItemCostEstimate);

        costEstimateCalculator.Calculate(costEstimateCalculationContext, subcontractorItem.CostEstimate,
            subcontractorItemQuoteResult, false);

        return subcontractorItemQuoteResult;
    }

    /// <summary>
    /// Starts each cost estimate from empty resource and matrix usage and zero totals, so results
    /// never carry over between subcontractors or items.
    /// </summary>
    private static CostEstimateCalculationResult CreateCostEstimateCalculationResult()
    {
        return new CostEstimateCalculationResult(new ResourceUsage(), new MatrixItemUsage(), null, 0, 0);
    }

    /// <summary>
    /// The checks, in order: a different selected subcontractor id returns false at once; a
    /// different Total or item count returns true; otherwise the selected subcontractor's per-item
    /// resource states decide.
    /// </summary>
    private static bool HasComparisonResultChanged(ISubcontractorComparisonCalculationResult? comparisonResult,
        ISubcontractorComparisonCalculationResult originalComparisonResult)
    {
        if (comparisonResult!.SelectedSubcontractorId != originalComparisonResult.SelectedSubcontractorId)
        {
            return false;
        }

        if (comparisonResult.Total != originalComparisonResult.Total)
        {
            return true;
        }

        if (comparisonResult.NoOfSubcontractorItems != originalComparisonResult.NoOfSubcontractorItems)
        {
            return true;
        }

        if (SelectedSubcontractorHasDifferentResourceStates(comparisonResult, originalComparisonResult))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Compares resource states only for item results present in both the new and stored selected
    /// subcontractor results, matched by item id; items found on only one side are ignored here.
    /// </summary>
    private static bool SelectedSubcontractorHasDifferentResourceStates(
        ISubcontractorComparisonCalculationResult comparisonResult,
        ISubcontractorComparisonCalculationResult originalComparisonResult)
    {
        ISubcontractorCalculationResult? subcontractorResult =
            comparisonResult.GetSelectedSubcontractorCalculationResult();

        ISubcontractorCalculationResult? originalSubcontractorResult =
            originalComparisonResult.GetSelectedSubcontractorCalculationResult();

        // Returns false when either side has no selected subcontractor result.
        if (subcontractorResult is null || originalSubcontractorResult is null)
        {
            return false;
        }

        if (subcontractorResult.Id != originalSubcontractorResult.Id)
        {
            return false;
        }

        Dictionary<Guid, ISubcontractorItemCalculationResult> originalItemResultsById =
            originalSubcontractorResult.Results.ToDictionaryWithCapacity(item => item.Id);
        foreach (ISubcontractorItemCalculationResult subcontractorItemResult in subcontractorResult.Results)
        {
            if (originalItemResultsById.TryGetValue(subcontractorItemResult.Id,
                    out ISubcontractorItemCalculationResult? originalSubcontractorItemResult))
            {
                if (subcontractorItemResult.ResourceState != originalSubcontractorItemResult.ResourceState)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Collects the project-wide inputs every cost estimate in a comparison shares: global and
    /// take-off variables, resource results keyed by id, and matrix results keyed by matrix name.
    /// </summary>
    private ISubcontractorComparisonCalculationContext CreateCalculationContext(Guid projectId)
    {
        GlobalVariables globalVariables = GetGlobalVariables(projectId);

        GlobalVariables takeOffVariables = GetTakeOffVariables(projectId);

        Dictionary<Guid, IResourceCalculationResultSummary> resourceResultsById =
            resourceScheduleCalculationResultsRepository.GetForRead(projectId).ItemsById.Values.ToDictionaryWithCapacity(k => k.Id, k => (IResourceCalculationResultSummary)k);

        Dictionary<string, IMatrixCalculationResult> matrixCalculationResultsByMatrixName =
            matricesCalculationResultsRepository.GetForRead(projectId).ItemsById.Values.ToDictionaryWithCapacity(
                r => r.MatrixName, r => (IMatrixCalculationResult)r);

        return
            new SubcontractorComparisonCalculationContext(globalVariables, takeOffVariables, resourceResultsById, matrixCalculationResultsByMatrixName);
    }

    /// <summary>
    /// Creates a context for one cost estimate that reuses the parent's resources and matrix
    /// results but adds the estimate's own managed defines to the variables. Lines are keyed by
    /// line number so formulas can refer to them, and line results are written into the supplied
    /// result object.
    /// </summary>
    private static ICostEstimateCalculationContext CreateCostEstimateCalculationContext(
        ISubcontractorComparisonCalculationContext parentContext, Guid id, ICostEstimate costEstimate,
        ICostEstimateCalculationResult costEstimateResult, IList<ProjectMessage> projectMessages,
        decimal? scheduleItemQuantity, decimal? itemEstimatedQuantity, ProjectMessageSource source, ProjectMessageSource viewTarget)
    {
        Variables variables = RebuildVariablesWithManagedDefines(parentContext.Variables, costEstimate.ManagedDefines.Defines);
        
        return new CostEstimateCalculationContext(id, variables, parentContext.CalculatedResourcesById, "Subcontractor Comparison",
            scheduleItemQuantity, itemEstimatedQuantity, null,
            costEstimate.Lines.ToDictionaryWithCapacity(l => l.LineNumber), costEstimateResult.LineResults, source,
            new CostEstimateLineFormulaExecutor(), costEstimate.Mode,
            costEstimate.EstimateRepresents, projectMessages, parentContext.MatrixItemResultsByMatrixName,
            viewTarget);
    }

    /// <summary>
    /// Called only when the total is not approximately 1, so exactly one message is added at most.
    /// A null total counts as 0 and is reported as under-allocated; for example, 1.2 is reported as
    /// over-allocated.
    /// </summary>
    private static void AddProjectMessagesIfRequired(decimal? totalIndependentCostEstimatePercentage,
        List<ProjectMessage> projectMessages, ISubcontractor subcontractor, ISubcontractorComparison comparison)
    {
        const decimal tolerance = 1m;

        if (totalIndependentCostEstimatePercentage.GetValueOrDefault() < tolerance)
        {
            projectMessages.Add(new SubcontractorComparisonUnderAllocatedIndependentCostEstimateProjectMessage(subcontractor.Name, comparison.Name, comparison.Id, subcontractor.Id));
        }

        // The raw nullable is compared here, so a null total never produces an over-allocation
        // message.
        if (totalIndependentCostEstimatePercentage > tolerance)
        {
            projectMessages.Add(new SubcontractorComparisonOverAllocatedIndependentCostEstimateProjectMessage(subcontractor.Name, comparison.Name, comparison.Id, subcontractor.Id));
        }
    }

    /// <summary>
    /// Keeps the parent's global, matrix, attribute, take-off and question variables, and adds a
    /// fresh GlobalVariables built from the managed defines as the last argument, so each cost
    /// estimate sees its own defines without changing the shared context.
    /// </summary>
    private static Variables RebuildVariablesWithManagedDefines(Variables parentContextVariables, IEnumerable<IManagedDefine> managedDefines)
    {
        GlobalVariables globalVariables = new();

        foreach (IManagedDefine managedDefine in managedDefines)
        {
            globalVariables.SetValue(managedDefine.Name, managedDefine.Value, managedDefine.Description, managedDefine.Reference);
        }

        return new Variables(parentContextVariables.GlobalVariables, parentContextVariables.MatrixVariables,
            parentContextVariables.MatrixAttributes, parentContextVariables.TakeOffVariables,
            parentContextVariables.QuestionVariables,
            globalVariables);
    }

    /// <summary>
    /// Take-off defines come through the query service as DTOs and are set without a reference,
    /// unlike global defines.
    /// </summary>
    private GlobalVariables GetTakeOffVariables(Guid projectId)
    {
        TakeOffDefineListResponse takeOffDefineListResponse =
            takeOffDefinesQueryDomainService.GetTakeOffDefines(projectId);

        GlobalVariables takeOffVariables = new();
        foreach (global::Calretec.ExpertEstimation.Dtos.GlobalDefines.GlobalDefineDto item in takeOffDefineListResponse.TakeOffDefineList.TakeOffDefines)
        {
            takeOffVariables.SetValue(item.Name, item.Value, item.Description);
        }

        return takeOffVariables;
    }

    /// <summary>
    /// Copies each stored global define, with its reference, into a new GlobalVariables, so each
    /// context gets its own copy of the define values.
    /// </summary>
    private GlobalVariables GetGlobalVariables(Guid projectId)
    {
        GlobalDefines globalDefines = globalDefineListRepository.GetForRead(projectId);

        GlobalVariables globalVariables = new();
        foreach (GlobalDefine globalDefine in globalDefines.Items)
        {
            globalVariables.SetValue(globalDefine.Name, globalDefine.Value, globalDefine.Description, globalDefine.Reference);
        }

        return globalVariables;
    }
}
