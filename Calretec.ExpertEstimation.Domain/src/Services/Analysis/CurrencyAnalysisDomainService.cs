/*
 * Builds a per-project currency breakdown of estimated cost for every direct and overhead cost
 * schedule item. Each breakdown sums resource quantity times calculated rate, grouped by the
 * resource's currency code and then by resource type, once in that currency and once converted to
 * the project's base currency. GetCurrencyAnalysis reads all inputs from the repositories once for
 * the project and passes the resulting lookups down. CreateScheduleItemCurrencyAnalysis fills four
 * new dictionaries per item, covering its resource usage and its cost-estimate resource usage.
 * GetCurrencyValuesForResourceUsage groups the resources by currency, and
 * GetResourceTypeTotalsForCurrencies does the per-type summing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.EstimatedCostsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Resource;
using Calretec.ExpertEstimation.Dtos.Analysis.CurrencyAnalysis;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Services.Calculators.Resource;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis
{
    public class CurrencyAnalysisDomainService : DomainService, ICurrencyAnalysisDomainService
    {

        #region Properties

        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;
        private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
        private readonly IOverheadCostScheduleCalculationResultsRepository _overheadCostScheduleCalculationResultsRepository;
        private readonly IProjectRepository _projectRepository;
        private readonly IEstimatedCostsRepository _estimatedCostsRepository;
        private readonly IResourceCalculatedRateResultCalculator _resourceCalculatedRateResultCalculator;

        #endregion


        #region Constructors

        public CurrencyAnalysisDomainService(IResourceScheduleRepository resourceScheduleRepository,
            IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository,
            IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
            IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository,
            IProjectRepository projectRepository,
            IEstimatedCostsRepository estimatedCostsRepository,
            IResourceCalculatedRateResultCalculator resourceCalculatedRateResultCalculator)
        {
            _resourceScheduleRepository = resourceScheduleRepository;
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
            _overheadCostScheduleCalculationResultsRepository = overheadCostScheduleCalculationResultsRepository;
            _projectRepository = projectRepository;
            _estimatedCostsRepository = estimatedCostsRepository;
            _resourceCalculatedRateResultCalculator = resourceCalculatedRateResultCalculator;
        }

        #endregion


        #region Methods

        /// <summary>
        /// Every repository read uses the same project id taken from the request body, so all
        /// lookups describe one project.
        /// </summary>
        public GetCurrencyAnalysisResponse GetCurrencyAnalysis(Calretec.ExpertEstimation.Dtos.RequestBase<GetCurrencyAnalysisRequest> request)
        {
            var projectId = request.Request.ProjectId;
            var directCostScheduleCalculationResults = _directCostScheduleCalculationResultsRepository.GetForRead(projectId);
            var overheadCostScheduleCalculationResults = _overheadCostScheduleCalculationResultsRepository.GetForRead(projectId);
            // Only resources listed in the project's estimated-cost usage are loaded, so an item's
            // resource outside this set contributes nothing to that item's totals.
            var resourceIds = _estimatedCostsRepository.GetForRead(projectId).ProjectEstimatedCosts.ResourceUsage.Resources.Distinct().ToHashSet();
            // This dictionary is later scanned by its values and filtered per usage, not indexed
            // by id.
            var resourcesById = _resourceScheduleRepository.GetForRead(projectId).TryGetManyResourcesOfTypeById<IUpdatableResource>(resourceIds);
            // Calculation results keyed by resource id; they supply the rate that overrides a
            // resource's base rate.
            var resourceCalculationResultsById = _resourceScheduleCalculationResultsRepository.GetForRead(projectId).ItemsById.TryGetMany(resourceIds).ToDictionaryWithCapacity(k => k.Id, v => v);
            var project = _projectRepository.GetForRead(projectId);
            // Currencies absent from this map are skipped when totals are built, so only project
            // currencies appear in the output.
            var currencySettingsByCode = project.ProjectCurrencySettings.ProjectCurrencies.ToDictionaryWithCapacity(k => k.CurrencyCode, v => v);

            var currencyValueAnalysis = new CurrencyAnalysisDto
            {
                BaseCurrencyCode = project.ProjectCurrencySettings.ProjectBaseCurrency,
                ProjectCurrencyCodes = currencySettingsByCode.Keys.ToList(),
                DirectItems = CreateScheduleItemCurrencyAnalysisForItems(directCostScheduleCalculationResults.ItemsById.Values, resourcesById, resourceCalculationResultsById, currencySettingsByCode).ToList(),
                OverheadItems = CreateScheduleItemCurrencyAnalysisForItems(overheadCostScheduleCalculationResults.ItemsById.Values, resourcesById, resourceCalculationResultsById, currencySettingsByCode).ToList()
            };

            return new GetCurrencyAnalysisResponse
            {
                CurrencyAnalysisResult = currencyValueAnalysis
            };
        }

        /// <summary>
        /// ToArray runs the per-item work immediately, once per item, instead of deferring it to
        /// whoever enumerates the result.
        /// </summary>
        public IEnumerable<ScheduleItemForCurrencyAnalysisDto> CreateScheduleItemCurrencyAnalysisForItems(IEnumerable<ICostScheduleItemCalculationResult> itemResults, IDictionary<Guid, IUpdatableResource> resourcesById, IDictionary<Guid, IResourceCalculationResult> resourceResultsById, IDictionary<string, IProjectCurrency> currencySettingsByCode)
        {
            return itemResults.Select(itemResult => CreateScheduleItemCurrencyAnalysis(itemResult, resourcesById, resourceResultsById, currencySettingsByCode))
                .ToArray();
        }

        private ScheduleItemForCurrencyAnalysisDto CreateScheduleItemCurrencyAnalysis(ICostScheduleItemCalculationResult itemResult, IDictionary<Guid, IUpdatableResource> resourcesById, IDictionary<Guid, IResourceCalculationResult> resourceResultsById, IDictionary<string, IProjectCurrency> currencySettingsByCode)
        {
            // Each of the four maps is keyed by currency code and then by resource type, holding a
            // nullable total.
            var resourceCurrencyType = new Dictionary<string, Dictionary<ResourceType, decimal?>>();
            var resourceCurrencyTypeBaseCurrency = new Dictionary<string, Dictionary<ResourceType, decimal?>>();

            var costEstimateResourceCurrencyType = new Dictionary<string, Dictionary<ResourceType, decimal?>>();
            var costEstimateResourceCurrencyTypeBaseCurrency = new Dictionary<string, Dictionary<ResourceType, decimal?>>();

            // The same helper fills one pair of maps from the item's resource usage and the other
            // pair from its cost-estimate usage.
            GetCurrencyValuesForResourceUsage(itemResult.ResourceUsage, resourcesById, resourceResultsById, currencySettingsByCode, resourceCurrencyType, resourceCurrencyTypeBaseCurrency);
            GetCurrencyValuesForResourceUsage(itemResult.CostEstimateResourceUsage, resourcesById, resourceResultsById, currencySettingsByCode, costEstimateResourceCurrencyType, costEstimateResourceCurrencyTypeBaseCurrency);

            return new ScheduleItemForCurrencyAnalysisDto
            {
                Id = itemResult.Id,
                CurrencyValue = resourceCurrencyType,
                CurrencyValueAsBaseCurrency = resourceCurrencyTypeBaseCurrency,

                CostEstimateCurrencyValue = costEstimateResourceCurrencyType,
                CostEstimateCurrencyValueAsBaseCurrency = costEstimateResourceCurrencyTypeBaseCurrency,
            };
        }

        private void GetCurrencyValuesForResourceUsage(ResourceUsage resourceUsage, IDictionary<Guid, IUpdatableResource> resourcesById, IDictionary<Guid, IResourceCalculationResult> resourceResultsById, IDictionary<string, IProjectCurrency> currencySettingsByCode, Dictionary<string, Dictionary<ResourceType, decimal?>> resourceTypeValuesByCurrencyCode, Dictionary<string, Dictionary<ResourceType, decimal?>> resourceTypeBaseCurrencyValuesByCurrencyCode)
        {
            // Keeps resources named in this usage that are not groups and implement IBaseResource,
            // then buckets them by currency code. All loaded resources are scanned for every
            // usage.
            var resources = resourcesById.Values.Where(r => resourceUsage.Resources.Contains(r.Id) && r.ResourceType != ResourceType.Group && r is IBaseResource)
                .Cast<IBaseResource>()
                .GroupBy(r => r.CurrencyCode)
                .ToDictionaryWithCapacity(k => k.Key, v => v.ToArray());

            foreach (var currencyCodeResourcePair in resources)
            {
                // Resources priced in a currency the project does not define are dropped entirely
                // rather than converted.
                if (!currencySettingsByCode.ContainsKey(currencyCodeResourcePair.Key))
                    continue;

                // GroupBy yields each currency code once and the target maps are new per item, so
                // each Add below gets a distinct key.
                GetResourceTypeTotalsForCurrencies(resourceUsage, resourceResultsById, currencySettingsByCode, currencyCodeResourcePair, out var resourceTypeTotals, out var baseCurrencyResourceTypeTotals);

                resourceTypeValuesByCurrencyCode.Add(currencyCodeResourcePair.Key, resourceTypeTotals);
                resourceTypeBaseCurrencyValuesByCurrencyCode.Add(currencyCodeResourcePair.Key, baseCurrencyResourceTypeTotals);
            }
        }

        private void GetResourceTypeTotalsForCurrencies(ResourceUsage resourceUsage, IDictionary<Guid, IResourceCalculationResult> resourceResultsById, IDictionary<string, IProjectCurrency> currencySettingsByCode, KeyValuePair<string, IBaseResource[]> resourcesByCurrencyCode, out Dictionary<ResourceType, decimal?> resourceTypeTotals, out Dictionary<ResourceType, decimal?> baseCurrencyResourceTypeTotals)
        {
            // The caller has already checked that this code exists, so the lookup finds an entry.
            var currencySettings = currencySettingsByCode[resourcesByCurrencyCode.Key];

            resourceTypeTotals = new Dictionary<ResourceType, decimal?>();
            baseCurrencyResourceTypeTotals = new Dictionary<ResourceType, decimal?>();

            // Every type in NonGroupResourceTypes gets an entry, so each currency's inner map has
            // the same key set whichever types are present.
            foreach (var baseResourceType in CommonConstants.NonGroupResourceTypes)
            {
                var resourcesByResourceType = resourcesByCurrencyCode.Value.Where(r => r.ResourceType == baseResourceType).ToArray();
                // A type with no resources in this currency is stored as null, which keeps "no
                // resources" distinct from a computed total of zero.
                if (resourcesByResourceType.None())
                {
                    resourceTypeTotals.Add(baseResourceType, default);
                    baseCurrencyResourceTypeTotals.Add(baseResourceType, default);
                    continue;
                }

                var total = default(decimal);
                var baseCurrencyTotal = default(decimal);

                foreach (var resource in resourcesByResourceType)
                {
                    // The calculated rate wins when a calculation result exists and returns a
                    // value; otherwise the resource's base rate is used.
                    var rate = resource.BaseRate;
                    if (resourceResultsById.ContainsKey(resource.Id))
                        rate = resourceResultsById[resource.Id].ResourceCalculationResult() ?? rate;

                    // The calculator applies the resource's factor and tax impost; the
                    // base-currency variant also takes the currency-to-base conversion setting.
                    var resourceCurrencyRate = _resourceCalculatedRateResultCalculator.CalculateResourceCurrencyRate(rate, resource.AppliedFactor, resource.TaxImpost);
                    var resourceBaseCurrencyRate = _resourceCalculatedRateResultCalculator.CalculateResourceCurrencyRateInBaseCurrency(rate, currencySettings.CurrencyToBaseCurrency, resource.AppliedFactor, resource.TaxImpost);
                    var resourceUsageValue = resourceUsage.ResourceQuantities[resource.Id];

                    // For example, a quantity of 10 at a currency rate of 5 adds 50 here, and at a
                    // base-currency rate of 7.5 adds 75 to the base total.
                    total += resourceUsageValue * resourceCurrencyRate;
                    baseCurrencyTotal += resourceUsageValue * resourceBaseCurrencyRate;
                }

                // A type that has resources always stores a non-null total, even when that total
                // is zero.
                resourceTypeTotals.Add(baseResourceType, total);
                baseCurrencyResourceTypeTotals.Add(baseResourceType, baseCurrencyTotal);
            }
        }

        #endregion

    }
}
