/*
 * Spreads a lump sum over selected cost items, and builds the per-subcontractor totals that the
 * proportional strategies read. DistributeLumpSum finds the one injected strategy whose
 * DistributeMethod matches the context and passes the context to it.
 * GenerateSubcontractorInformationContexts builds two maps for each subcontractor, both keyed by
 * cost schedule item id: a quoted total and a full subcontract total. Both are priced with
 * quantities from the direct cost schedule provider. When every selected item shares one rate
 * source subcontractor, that subcontractor is left out of the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.ViewModels.SubcontractorComparison.SubcontractorDetails;
using Calretec.ExpertEstimation.ClientInfrastructure.Exceptions;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.SubcontractorComparison;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.HelperServices.SubcontractorComparison;

public sealed class DistributeLumpSumValueHelperService : IDistributeLumpSumValueHelperService
{
    private readonly IEnumerable<IDistributeLumpSumValueStrategy> _distributeLumpSumValueStrategies;
    private readonly IDirectCostScheduleProvider _directCostScheduleProvider;

    public DistributeLumpSumValueHelperService(
        IEnumerable<IDistributeLumpSumValueStrategy> distributeLumpSumValueStrategies,
        IDirectCostScheduleProvider directCostScheduleProvider)
    {
        _distributeLumpSumValueStrategies = distributeLumpSumValueStrategies;
        _directCostScheduleProvider = directCostScheduleProvider;
    }

    public void DistributeLumpSum(IDistributeLumpSumValueContext context)
    {
        // SingleOrDefault throws if two registered strategies report the same method, so each
        // method value may have at most one strategy. If none matches, NoStrategyFoundException is
        // raised instead of silently doing nothing.
        var strategy = _distributeLumpSumValueStrategies.SingleOrDefault(s => s.DistributeMethod == context.DistributeLumpSumMethod);
        if (strategy is null) throw new NoStrategyFoundException(context.DistributeLumpSumMethod.ToString(), nameof(DistributeLumpSumValueHelperService));
        strategy.Distribute(context);
    }

    public List<IDistributeLumpSumValueSubcontractorInformationContext>? GenerateSubcontractorInformationContexts(
        SubcontractorDetailsItemViewModel[] selectedItems, SubcontractorComparisonDataModel subcontractComparison)
    {
        if (selectedItems.IsNullOrEmpty() || subcontractComparison.Subcontractors.IsNullOrEmpty()) return null;

        // Quantities are read once per call and shared by every subcontractor's calculations
        // below. Item ids missing from this map are priced with a quantity of zero.
        var directCostQuantitiesById = _directCostScheduleProvider.Items
            .ToDictionaryWithCapacity(i => i.Id, v => v.Quantity);

        // When this is set, that subcontractor is filtered out of the returned contexts. A mix of
        // rate sources returns null and keeps every subcontractor, and so does a selection whose
        // items all have a null rate source.
        var commonRateSourceSubcontractorId = GetCommonRateSourceSubcontractorId(selectedItems);
        var subcontractors = commonRateSourceSubcontractorId is not null
            ? subcontractComparison.Subcontractors.Where(subcontractor => subcontractor.Id != commonRateSourceSubcontractorId.Value)
            : subcontractComparison.Subcontractors;

        return subcontractors.Select(subcontractor => new DistributeLumpSumValueSubcontractorInformationContext(
                GetQuotedTotalsByItemId(subcontractor, directCostQuantitiesById),
                GetSubcontractTotalByItemId(subcontractor, directCostQuantitiesById),
                subcontractor.Id,
                subcontractor.Name,
                subcontractor.IsSelfPerformingSubcontractor))
            .ToList<IDistributeLumpSumValueSubcontractorInformationContext>();
    }

    private static Guid? GetCommonRateSourceSubcontractorId(SubcontractorDetailsItemViewModel[] selectedItems)
    {
        // First() depends on the caller having already returned for an empty selection; it throws
        // on an empty array.
        var firstRateSourceId = selectedItems.First().Model.RateSourceSubcontractorId;
        var commonRateSource = selectedItems.All(selectedItem => selectedItem.Model.RateSourceSubcontractorId == firstRateSourceId);

        return commonRateSource
            ? firstRateSourceId
            : null;
    }

    private static Dictionary<Guid, decimal?> GetSubcontractTotalByItemId(
        SubcontractorDataModel subcontractor,
        IReadOnlyDictionary<Guid, decimal?> directCostQuantitiesById)
        => subcontractor.Items.ToDictionaryWithCapacity(
            i => i.CostScheduleItemId,
            v => CalculateSubcontractTotalForItem(subcontractor, directCostQuantitiesById, v));

    /// <summary>
    /// Returns the full subcontract value of one item. A self-performing subcontractor counts only
    /// its cost estimate total. Others add the independent cost estimate allocation, the cost
    /// estimate total, and quoted rate times schedule quantity, with each missing value taken as
    /// zero. Example: allocation 40, cost estimate 0, rate 12 and quantity 5 give 40 + 0 + 60 =
    /// 100.
    /// </summary>
    public static decimal? CalculateSubcontractTotalForItem(
        SubcontractorDataModel subcontractor,
        IReadOnlyDictionary<Guid, decimal?> directCostQuantitiesById,
        SubcontractorItemDataModel subcontractorItem)
    {
        var costEstimateTotal = subcontractorItem.CostEstimateTotal.GetValueOrDefault();
        if (subcontractor.IsSelfPerformingSubcontractor) return costEstimateTotal;
        if (!directCostQuantitiesById.TryGetValue(subcontractorItem.CostScheduleItemId, out var directCostQuantity)) directCostQuantity = decimal.Zero;

        var independentCostEstimateAllocatedTotal = subcontractorItem.IndependentCostEstimateAllocatedTotal.GetValueOrDefault();
        var quotedRate = subcontractorItem.QuotedRate.GetValueOrDefault();
        var quotedTotal = quotedRate * directCostQuantity;

        return independentCostEstimateAllocatedTotal + costEstimateTotal + quotedTotal;
    }

    private static Dictionary<Guid, decimal?> GetQuotedTotalsByItemId(
        SubcontractorDataModel subcontractor,
        Dictionary<Guid, decimal?> directCostQuantitiesById)
        => subcontractor.Items.ToDictionaryWithCapacity(
            i => i.CostScheduleItemId,
            v => CalculateQuotedTotalForItem(subcontractor, directCostQuantitiesById, v));

    /// <summary>
    /// Returns quoted rate times schedule quantity for one item. It returns null for a
    /// self-performing subcontractor, and a missing rate or quantity gives zero. Example: rate 12
    /// and quantity 5 give 60.
    /// </summary>
    public static decimal? CalculateQuotedTotalForItem(
        SubcontractorDataModel subcontractor,
        IReadOnlyDictionary<Guid, decimal?> directCostQuantitiesById,
        SubcontractorItemDataModel subcontractorItem)
    {
        if (subcontractor.IsSelfPerformingSubcontractor) return  null;
        if (!directCostQuantitiesById.TryGetValue(subcontractorItem.CostScheduleItemId, out var directCostQuantity)) directCostQuantity = decimal.Zero;

        var quotedRate = subcontractorItem.QuotedRate.GetValueOrDefault();

        return quotedRate * directCostQuantity;
    }
}
