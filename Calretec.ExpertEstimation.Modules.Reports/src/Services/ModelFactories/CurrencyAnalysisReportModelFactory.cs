/*
 * Turns a currency analysis DTO into the report model, using the user's chosen currencies and
 * roundings. Direct and overhead lines are each sorted by line number and mapped to item models.
 * Each item model holds, for each selected currency it has values in, an amount for every
 * non-group resource type, plus a total per currency. The two lists are then combined, and the
 * report-wide totals by currency and resource type, and the overall estimated total, are summed
 * over only the items flagged as contributing. Header details come from the injected report
 * information factory.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Dtos.Reports.Currency;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CurrencyAnalysis;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CurrencyAnalysis;

///<inheritdoc />
public class CurrencyAnalysisReportModelFactory(
    IReportInformationModelFactory reportInformationModelFactory) :
    ICurrencyAnalysisReportModelFactory
{
    private readonly IReportInformationModelFactory _reportInformationModelFactory = reportInformationModelFactory;

    ///<inheritdoc />
    public CurrencyAnalysisReportModel BuildModel(
        CurrencyAnalysisReportDto reportDto, CurrencyAnalysisReportOptionsViewModel optionsViewModel)
    {
        var roundings = optionsViewModel.DisplayRoundings;
        var currencyCodes = optionsViewModel.SelectedCurrencyCodes;

        var directItems = this.CreateAnalysisReportItemModels(reportDto.DirectItems, currencyCodes, roundings);
        // Passing true marks these as overhead, so their line numbers get the "OH " prefix.
        var overheadItems = this.CreateAnalysisReportItemModels(reportDto.OverheadItems, currencyCodes, roundings, true);
        // Union also drops items that compare equal under the model's default equality. The
        // sequence is lazy, but both inputs are already arrays, so enumerating it again below does
        // not rebuild any item.
        var allItems = directItems.Union(overheadItems);
        var currencyResourceTypeTotals = this.CreateCurrencyResourceTypeTotals(allItems);

        return new CurrencyAnalysisReportModel
        {
            DisplayedCurrencies = currencyCodes,
            DirectItems = directItems,
            OverheadItems = overheadItems,
            ShowResourceTypes = optionsViewModel.ReportOptionsModel.ShowResourceTypes,
            ReportInformation = this._reportInformationModelFactory.BuildModel(
                reportDto.HasProjectWarnings, reportDto.HasProjectErrors, reportDto.ProjectTenderNumber,
                optionsViewModel.ReportOptionsModel),
            EstimatedTotal = allItems.Where(i => i.ContributesToTotal).Select(i => i.EstimatedTotal).Sum(),
            ResourceTypeTotalsByCurrency = currencyResourceTypeTotals,
            TotalsByCurrency = currencyResourceTypeTotals.ToDictionary(k => k.Key, v => v.Value.Values.Sum())
        };
    }

    /// <summary>
    /// Adds up, per currency code and then per resource-type description, the values of
    /// contributing items only. For two contributing items holding USD Labour 10 and USD Labour 5,
    /// the result maps USD to Labour 15. A currency appears only if at least one contributing item
    /// carries it.
    /// </summary>
    private IDictionary<string, Dictionary<string, decimal>> CreateCurrencyResourceTypeTotals(
        IEnumerable<CurrencyAnalysisReportItemModel> items)
    {
        var result = new Dictionary<string, Dictionary<string, decimal>>();

        foreach (var resourceTypeValuesByCurrency in items.Where(i => i.ContributesToTotal)
            .Select(r => r.ResourceTypeValuesByCurrency).ToArray())
        {
            foreach (var currencyValues in resourceTypeValuesByCurrency)
            {
                if (!result.TryGetValue(currencyValues.Key, out var totalsByResourceType))
                {
                    totalsByResourceType = new Dictionary<string, decimal>();
                    result[currencyValues.Key] = totalsByResourceType;
                }

                foreach (var resourceTypeValues in currencyValues.Value)
                {
                    // The first time a resource type is seen for a currency its entry starts at
                    // zero, so the += below has a value to add to.
                    if (!totalsByResourceType.ContainsKey(resourceTypeValues.Key))
                    {
                        totalsByResourceType[resourceTypeValues.Key] = Decimal.Zero;
                    }
                    totalsByResourceType[resourceTypeValues.Key] += resourceTypeValues.Value;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Sorting uses the DTO line number before any prefix is added, and ToArray builds the models
    /// once.
    /// </summary>
    private IEnumerable<CurrencyAnalysisReportItemModel> CreateAnalysisReportItemModels(
        IEnumerable<CurrencyAnalysisReportItemDto> itemDtos, IEnumerable<string> currencyCodes,
        DisplayRoundings roundings, bool isOverhead = false) => itemDtos.OrderBy(i => i.LineNumber)
        .Select(i => this.CreateReportItemModel(i, currencyCodes, roundings, isOverhead)).ToArray();

    private CurrencyAnalysisReportItemModel CreateReportItemModel(
        CurrencyAnalysisReportItemDto itemDto, IEnumerable<string> currencyCodes,
        DisplayRoundings roundings, bool isOverhead)
    {
        var resourceTypeValuesPerCurrency = CreateItemCurrencyValuesPerResourceType(currencyCodes, itemDto.CurrencyValues);
        var currencyTotals = CreateItemCurrencyTotals(resourceTypeValuesPerCurrency);
        var itemModel = new CurrencyAnalysisReportItemModel
        {
            LineNumber = $"{(isOverhead ? "OH " : "")}{itemDto.LineNumber}",
            ItemNumber = itemDto.ItemNumber,
            Description = itemDto.Description,
            Quantity = itemDto.Quantity,
            Unit = itemDto.Unit,
            EstimatedRate = itemDto.EstimatedRate,
            EstimatedTotal = itemDto.EstimatedTotal,
            ResourceTypeValuesByCurrency = resourceTypeValuesPerCurrency,
            CurrencyTotals = currencyTotals,
            ContributesToTotal = itemDto.ContributesToTotal,
            IsExcluded = itemDto.IsExcluded,
            IsUnderlined = itemDto.IsUnderlined,
            IsBold = itemDto.IsBold,
            IsItalics = itemDto.IsItalics,
            Highlight = itemDto.Highlight
        };


        return itemModel;
    }

    /// <summary>
    /// Sums each currency's resource-type values, e.g. USD with Labour 10 and Plant 5 gives USD 15.
    /// Currencies absent from the input map are absent here too.
    /// </summary>
    private IDictionary<string, decimal> CreateItemCurrencyTotals(
        IDictionary<string, Dictionary<string, decimal>> resourceTypeValuesPerCurrency) =>
            resourceTypeValuesPerCurrency.ToDictionary(k => k.Key, v => v.Value.Sum(rt => rt.Value));

    /// <summary>
    /// Builds, for each selected currency that the item has values for, a map from every non-group
    /// resource type's description to its amount. Selected currencies the item lacks are left out
    /// rather than zero-filled.
    /// </summary>
    private IDictionary<string, Dictionary<string, decimal>> CreateItemCurrencyValuesPerResourceType(
       IEnumerable<string> currencyCodes, Dictionary<string, Dictionary<ResourceType, decimal?>> itemCurrencyValues)
    {
        var resultDict = new Dictionary<string, Dictionary<string, decimal>>();

        foreach (var currencyCode in currencyCodes)
        {
            if (itemCurrencyValues.TryGetValue(currencyCode, out var resourceTypeValues))
            {
                var resourceValues = new Dictionary<string, decimal>();

                foreach (var resourceType in CommonConstants.NonGroupResourceTypes)
                {
                    // A missing resource type and a null value both become zero, so every currency
                    // kept for the item has the same set of keys.
                    var value = resourceTypeValues.TryGetValue(resourceType, out var resourceValue)
                        ? resourceValue ?? Decimal.Zero : Decimal.Zero;

                    // Descriptions serve as keys, so two resource types with the same description
                    // would make Add throw.
                    resourceValues.Add(resourceType.ToDescription(), value);
                }

                // A currency code selected twice would likewise make Add throw.
                resultDict.Add(currencyCode, resourceValues);
            }
        }
        return resultDict;
    }
}
