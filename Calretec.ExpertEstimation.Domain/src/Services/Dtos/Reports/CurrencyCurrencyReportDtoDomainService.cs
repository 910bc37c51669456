/*
 * Builds one currency report row per project currency from the project's resource schedule, its
 * calculated resource results, estimated resource usage quantities and the server currency lookup
 * table. CreateCurrencies loads every source once and indexes it into dictionaries: resources by
 * currency code, calculation results by resource name, and currency names by code. It then hands
 * these to CreateCurrency for each currency. A currency's total value sums rate × tax impost ×
 * applied factor × quantity over its resources and is then converted to base currency, while rate
 * adjustments are summed separately. Resources without a recorded quantity are left out of both
 * sums, and a currency without resources gets null totals.
 */
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
namespace Calretec.ExpertEstimation.Domain.Services.Dtos.Reports;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Entities.CurrencyAggregate;
using Entities.EstimatedCostsAggregate;
using Entities.ResourceScheduleAggregate;
using Entities.ResourceScheduleCalculationResultsAggregate;
using ExpertEstimation.Dtos.Reports;
using Extensions;
using Interfaces;
using Repositories;

/// <summary>
/// Orchestrates server-side calculations and devliers the results to the api
/// </summary>
public class CurrencyCurrencyReportDtoDomainService : DomainService, ICurrencyReportDtoDomainService
{
    private readonly IServerLookupsRepository _serverLookupsRepository;
    private readonly IEstimatedCostsRepository _estimatedCostsRepository;
    private readonly IResourceScheduleRepository _resourceScheduleRepository;
    private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;

    public CurrencyCurrencyReportDtoDomainService(IServerLookupsRepository serverLookupsRepository,
        IEstimatedCostsRepository estimatedCostsRepository,
        IResourceScheduleRepository resourceScheduleRepository,
        IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository)
    {
        this._serverLookupsRepository = serverLookupsRepository;
        this._estimatedCostsRepository = estimatedCostsRepository;
        this._resourceScheduleRepository = resourceScheduleRepository;
        this._resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
    }

    /// <inheritdoc />
    public IEnumerable<CurrencyReportDto> CreateCurrencies(Guid projectId, IEnumerable<IProjectCurrency> currencies)
    {
        var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId);
        var resourceScheduleCalculationResults = _resourceScheduleCalculationResultsRepository.GetForRead(projectId);
        var baseResourcesByCurrencyCode = resourceSchedule.GetResourcesOfType<IBaseResource>()
            .GroupBy(r => r.CurrencyCode)
            .ToDictionaryWithCapacity(k => k.Key, v => v.ToArray());
        // Group results are excluded, and every remaining result must be castable to
        // IBaseResourceCalculationResult. Results are keyed by Name, which is how they are later
        // matched to schedule resources.
        var baseResourceResultsByName = resourceScheduleCalculationResults.ItemsById.Values.Where(r => r.ResourceType != ResourceType.Group)
            .Cast<IBaseResourceCalculationResult>()
            .ToDictionaryWithCapacity(k => k.Name, v => v);
        var estimatedCostsEntity = _estimatedCostsRepository.GetForRead(projectId);
        // When the project has no estimated costs entity the usage is null, so every quantity
        // lookup downstream yields null and all resources are skipped in both totals.
        var estimatedCostsResourceUsage = estimatedCostsEntity?.ProjectEstimatedCosts.ResourceUsage;
        var currencyLookupTable = this._serverLookupsRepository.GetLookups().CurrencyLookupTable;
        // Grouping by code and taking the first entry's name lets the lookup table hold repeated
        // codes without producing duplicate keys.
        var currencyNamesByCode = currencyLookupTable.CurrencyEntries.GroupBy(c => c.CurrencyCode).ToDictionaryWithCapacity(k => k.Key, v => v.First().CurrencyName);

        return currencies.Select(c =>
                CreateCurrency(c, currencyNamesByCode, baseResourcesByCurrencyCode, baseResourceResultsByName, estimatedCostsResourceUsage))
            .ToArray();
    }

    private static CurrencyReportDto CreateCurrency(IProjectCurrency currency, IDictionary<string, string> currencyNamesById,
        IDictionary<string, IBaseResource[]> baseResourcesByCurrencyCode,
        IDictionary<string, IBaseResourceCalculationResult> baseResourceResultsByName,
        IReadOnlyResourceUsage projectResourceUsage)
    {
        // Null marks a currency that has no base resources. Both calculators then return null, so
        // the row carries null totals rather than zero.
        var baseResourcesOfThisCurrency = baseResourcesByCurrencyCode.ContainsKey(currency.CurrencyCode) ? baseResourcesByCurrencyCode[currency.CurrencyCode] : null;
        var totalValue = CalculateCurrencyTotalValue(baseResourcesOfThisCurrency, baseResourceResultsByName, projectResourceUsage);

        // The lifted decimal multiplication keeps a null total null. For example, a total of 60
        // with CurrencyToBaseCurrency 0.5 gives 30.
        var totalBaseValue = totalValue * currency.CurrencyToBaseCurrency;

        var rateAdjustmentTotal = CalculateTotalRateAdjustmentValue(baseResourcesOfThisCurrency, projectResourceUsage);

        return new CurrencyReportDto
        {
            CurrencyCode = currency.CurrencyCode,
            CurrencyName = currencyNamesById.ContainsKey(currency.CurrencyCode) ? currencyNamesById[currency.CurrencyCode] : string.Empty,
            BaseToCurrencyFactor = currency.BaseCurrencyToCurrency,
            CurrencyToBaseFactor = currency.CurrencyToBaseCurrency,
            TotalValue = totalValue, TotalBaseValue = totalBaseValue, RateAdjustmentTotal = rateAdjustmentTotal
        };
    }

    private static decimal? CalculateCurrencyTotalValue(IBaseResource[] resources,
        IDictionary<string, IBaseResourceCalculationResult> baseResourceResultsByName, IReadOnlyResourceUsage projectResourceUsage)
    {
        if (resources == null)
            return null;

        // Narrows the result map to results whose name matches one of this currency's resources.
        var resourceResultsOfTheCurencyByName = baseResourceResultsByName
            .Where(result => resources.Any(r => r.Name == result.Key))
            .ToDictionaryWithCapacity(k => k.Key, v => v.Value);

        var currentCurrencyTotal = 0.0m;

        foreach (var resource in resources)
        {
            // A resource with no calculation result under its name contributes nothing.
            if (resourceResultsOfTheCurencyByName.TryGetValue(resource.Name, out var resourceCalculationResult))
            {
                var quantity = projectResourceUsage?.GetQuantity(resource.Id);
                if (quantity.HasValue)
                {
                    // A calculated rate overrides the resource's base rate when present.
                    var finalRate = resourceCalculationResult.ResourceCalculationResult ?? resource.BaseRate;
                    // A zero tax impost counts as a factor of 1 instead of zeroing the line. For
                    // example, rate 10, impost 0 (so 1), applied factor 1.5 and quantity 4 give 10
                    // × 1 × 1.5 × 4 = 60.
                    var taxImpost = resource.TaxImpost.IsZero() ? 1.0m : resource.TaxImpost;
                    var resourceTotalValue = finalRate * taxImpost * resource.AppliedFactor * quantity.Value;

                    currentCurrencyTotal += resourceTotalValue;
                }
            }
        }

        // Returns 0 rather than null when resources exist but none has both a result and a
        // quantity.
        return currentCurrencyTotal;
    }

    private static decimal? CalculateTotalRateAdjustmentValue(IBaseResource[] resources,
        IReadOnlyResourceUsage projectResourceUsage)
    {
        if (resources == null)
            return null;

        // The nullable Sum overload ignores null entries, so resources without a quantity are
        // skipped, and a set where every resource is skipped sums to 0. For example, adjustments 2
        // and 3 with quantities 5 and none give 10.
        return resources.Sum(r =>
        {
            var quantity = projectResourceUsage?.GetQuantity(r.Id);
            if (!quantity.HasValue)
                return null;

            return r.RateAdjustment * quantity.Value;
        });
    }
}
