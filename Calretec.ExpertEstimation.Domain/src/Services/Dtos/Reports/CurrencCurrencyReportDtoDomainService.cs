/*
 * Produces one currency report row per project currency, with the summed cost of that currency's
 * resources, its base-currency value and its rate adjustment total. CreateCurrencies reads the
 * resource schedule, its calculation results, the estimated costs and the currency lookup table
 * once, indexes them into dictionaries, and hands these to CreateCurrency for every currency.
 * Resources are tied to a currency by currency code, to their calculation results by name, and to
 * their usage by id. Group resources are left out of every total.
 */
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.Reports;
using System.Linq;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Extensions;
using System;
using Calretec.ExpertEstimation.Domain.Entities.CurrencyAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos.Reports
{
    public class CurrencCurrencyReportDtoDomainService : DomainService, ICurrencyReportDtoDomainService
    {
        private readonly IServerLookupsRepository _serverLookupsRepository;
        private readonly IEstimatedCostsRepository _estimatedCostsRepository;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;

        public CurrencCurrencyReportDtoDomainService(
            IServerLookupsRepository serverLookupsRepository, 
            IEstimatedCostsRepository estimatedCostsRepository,
            IResourceScheduleRepository resourceScheduleRepository, 
            IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository)
        {
            _serverLookupsRepository = serverLookupsRepository;
            _estimatedCostsRepository = estimatedCostsRepository;
            _resourceScheduleRepository = resourceScheduleRepository;
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
        }

        public IEnumerable<CurrencyReportDto> CreateCurrencies(
            Guid projectId, 
            IEnumerable<IProjectCurrency> currencies)
        {            
            var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId);
            var resourceScheduleCalculationResults = _resourceScheduleCalculationResultsRepository.GetForRead(projectId);

            // Groups non-group resources by currency code, so each code maps to all resources
            // priced in it.
            Dictionary<string, IBaseResource[]> baseResourcesByCurrencyCode = (from r in resourceSchedule.GetResourcesOfType<IBaseResource>().Where(r => r.ResourceType != ResourceType.Group)
                                                           group r as IBaseResource by r.CurrencyCode
                                                               into g
                                                               select new KeyValuePair<string, IBaseResource[]>(g.Key, g.ToArray())).ToDictionary(k => k.Key, v => v.Value);

            // Indexes non-group calculation results by resource name; two results with the same
            // name would make ToDictionary throw.
            Dictionary<string, IBaseResourceCalculationResult> baseResourceResultsByName =
                (from r in resourceScheduleCalculationResults.ItemsById.Values.OfType<IBaseResourceCalculationResult>().Where(r => r.ResourceType != ResourceType.Group) 
                 select new KeyValuePair<string, IBaseResourceCalculationResult>(r.Name, r))
                 .ToDictionary(k => k.Key, v => v.Value);

            var estimatedCosts = _estimatedCostsRepository.GetForRead(projectId);
            // When a project has no estimated costs, usage is null and every resource is
            // treated as having no usage.
            ResourceUsage estimatedCostsResourceUsage = estimatedCosts == null ? null : estimatedCosts.ProjectEstimatedCosts.ResourceUsage;

            CurrencyLookupTable currencyTable = _serverLookupsRepository.GetLookups().CurrencyLookupTable;
            // Grouping by code before ToDictionary keeps the first name for each code, so a lookup
            // table that lists a code twice does not throw.
            var currencyNamesByCode = currencyTable
                .CurrencyEntries
                .GroupBy(c => c.CurrencyCode)
                .ToDictionary(k => k.Key, v => v.First().CurrencyName);

            // ToArray builds all rows now, one per project currency in input order.
            var currencyReportDtos = (from c in currencies
                    let dto = CreateCurrency(c, currencyNamesByCode,
                        baseResourcesByCurrencyCode, baseResourceResultsByName, estimatedCostsResourceUsage)
                    select dto).ToArray();
            return currencyReportDtos;
        }

        private static CurrencyReportDto CreateCurrency(
            IProjectCurrency currency, 
            IDictionary<string, string> currencyNamesById, 
            IDictionary<string, IBaseResource[]> baseResourcesByCurrencyCode, 
            IDictionary<string, IBaseResourceCalculationResult> baseResourceResultsByName,
            ResourceUsage projectResourceUsage)
        {
            // A currency that no resource uses gets null here, which makes its total, base value
            // and rate adjustment null rather than zero.
            IBaseResource[] baseResources = baseResourcesByCurrencyCode.ContainsKey(currency.CurrencyCode)
                                                  ? baseResourcesByCurrencyCode[currency.CurrencyCode]
                                                  : null;
            decimal? totalValue = CalculateCurrencyTotalValue(baseResources, baseResourceResultsByName, projectResourceUsage);
            // For example, a total of 200 with a CurrencyToBaseCurrency of 1.5 gives a base value
            // of 300; a null total stays null.
            decimal? totalBaseValue = totalValue == null ? (decimal?)null : (totalValue * currency.CurrencyToBaseCurrency);
            decimal? rateAdjustmentTotal = CalculateTotalRateAdjustmentValue(baseResources, projectResourceUsage);

            CurrencyReportDto currencyReportDto = new CurrencyReportDto
            {
                CurrencyCode = currency.CurrencyCode,
                CurrencyName = currencyNamesById.ContainsKey(currency.CurrencyCode) ? currencyNamesById[currency.CurrencyCode] : string.Empty,
                BaseToCurrencyFactor = currency.BaseCurrencyToCurrency,
                CurrencyToBaseFactor = currency.CurrencyToBaseCurrency,
                TotalValue = totalValue,
                TotalBaseValue = totalBaseValue,
                RateAdjustmentTotal = rateAdjustmentTotal
            };

            return currencyReportDto;
        }

        private static decimal? CalculateCurrencyTotalValue(
            IBaseResource[] resources, 
            IDictionary<string, IBaseResourceCalculationResult> baseResourceResultsByName,
            ResourceUsage projectResourceUsage)
        {
            // Null means the currency has no resources; a currency whose resources have no results
            // or usage returns 0 instead.
            if (resources == null)
                return null;

            // Keeps only the results whose names match one of this currency's resources.
            Dictionary<string, IBaseResourceCalculationResult> resourceResultsForCurrency =
                baseResourceResultsByName
                    .Where(result => resources.Any(r => r.Name == result.Key))
                    .ToDictionary(k => k.Key, v => v.Value);

            decimal projectResourcesCostTotal = 0;

            foreach (IBaseResource resource in resources)
            {
                // A resource with no calculation result adds nothing.
                if (!resourceResultsForCurrency.ContainsKey(resource.Name))
                    continue;

                IBaseResourceCalculationResult result = resourceResultsForCurrency[resource.Name];
                // A resource also adds nothing when the project has no estimated costs or when
                // there is no quantity recorded for its id.
                decimal? usage = projectResourceUsage == null ? (decimal?)null : projectResourceUsage.GetQuantity(resource.Id);
                if (usage == null)
                    continue;

                // The calculated rate is preferred; the resource's own base rate is used only when
                // the calculation gave null.
                decimal baseRate = result.ResourceCalculationResult ?? resource.BaseRate;
                // A tax impost that counts as zero is read as a factor of 1 so it does not zero
                // the cost.
                decimal valueToUse = resource.TaxImpost.IsZero()? decimal.One: resource.TaxImpost;
                // For example, rate 10, tax impost 1.1, applied factor 2 and usage 5 give 10 × 1.1
                // × 2 × 5 = 110.
                decimal resourceCost = baseRate * valueToUse * resource.AppliedFactor * usage.Value;

                projectResourcesCostTotal += resourceCost;
            }
            return projectResourcesCostTotal;
        }

        private static decimal? CalculateTotalRateAdjustmentValue(
            IBaseResource[] resources, 
            ResourceUsage projectResourceUsage)
        {
            if (resources == null)
                return null;

            // Sum over nullable decimals skips nulls, so resources without usage add nothing, and
            // when no resource has usage the result is 0, not null.
            decimal? rateAdjustmentTotal = resources.Sum(r =>
                {
                    decimal? usage = projectResourceUsage == null ? (decimal?)null : projectResourceUsage.GetQuantity(r.Id);
                    if (usage == null)
                        return (decimal?)null;
                    else
                        return (r.RateAdjustment * usage.Value);
                });

            return rateAdjustmentTotal;
        }
    }
}
