/*
 * Builds the spread results report model from a DTO fixed at construction and options passed on
 * each call. Create stores the options in a field before building, because GenerateItemModels
 * reads the item filter through that field instead of a parameter. Project-level spread figures
 * are sums over per-resource-type dictionaries, and each selected item gets its own such sums.
 * Totals are filled in only for items that are not text-only, not provisional and not rate-only.
 * Items are then sorted by line number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SpreadResults;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.SpreadResults;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;

public class SpreadResultsReportModelFactory : ISpreadResultsReportModelFactory
{
    private readonly IReportInformationModelFactory _informationModelFactory;
    /// <summary>
    /// The DTO is fixed for the life of the instance, so every Create call reports the same data
    /// and only the options and the out-of-date flag vary.
    /// </summary>
    private readonly SpreadResultsReportDto _dto;
    /// <summary>
    /// Assigned at the start of Create and read by GenerateItemModels, so GenerateItemModels must
    /// not run before Create sets it.
    /// </summary>
    private SpreadResultsReportOptionsViewModel _reportOptionsVm;

	public SpreadResultsReportModelFactory(IReportInformationModelFactory informationModelFactory, SpreadResultsReportDto dto)
    {
        _informationModelFactory = informationModelFactory;
        _dto = dto;
    }

    /// <summary>
    /// Null estimated and sell totals become 0 in the model, and the escalation total is copied
    /// without a default. Each project spread category is the sum of its resource-type values; for
    /// example, a margin dictionary holding 100 and 50 gives 150. These dictionaries are summed
    /// directly, so the DTO must supply them non-null.
    /// </summary>
    public SpreadResultsReportModel Create(SpreadResultsReportOptionsViewModel optionsViewModel, bool isSpreadOutOfDate)
    {
        _reportOptionsVm = optionsViewModel;
		// Items is built inside this initializer, after _reportOptionsVm has been assigned, and
		// the filter lookup in GenerateItemModels depends on that order.
		return new SpreadResultsReportModel
        {
            ReportInformation               = _informationModelFactory.BuildModel(_dto.HasProjectWarnings, _dto.HasProjectErrors, _dto.ProjectTenderNumber, optionsViewModel.ReportOptionsModel),
            IsSpreadOutOfDate               = isSpreadOutOfDate,
            EstimatedTotal                  = _dto.EstimatedTotal ?? 0,
            EscalationTotal                 = _dto.DirectEscalationTotal,
            SellTotal                       = _dto.SellTotal ?? 0,
            HiddenItemSpread                = _dto.HiddenItemSpread.Values.Sum(),
            OverheadSpread                  = _dto.OverheadSpread.Values.Sum(),
            RiskAndOpportunitySpread        = _dto.RiskAndOpportunitySpread.Values.Sum(),
            PreMarginAdjustmentSpread       = _dto.PreMarginAdjustmentSpread.Values.Sum(),
            MarginSpread                    = _dto.MarginSpread.Values.Sum(),
            PostMarginAdjustmentSpread      = _dto.PostMarginAdjustmentSpread.Values.Sum(),
            ShowPercentageCvColumn          = optionsViewModel.ReportOptionsModel.ShowPercentageCvColumn,
            Items                           = GenerateItemModels(),
            IsEscalationIncludedInSell      = _dto.IsEscalationIncludedInSell,
            UnitTotals                      = _dto.UnitTotals,
            CarbonFactorTotals              = _dto.CarbonFactorTotals,
            DisplayedUnitColumns            = _reportOptionsVm.UnitsToDisplay.SelectedItemNames.ToArray(),
            DisplayedCarbonFactorColumns    = _reportOptionsVm.FactorsToDisplay.GetSelectedItems(),
        };
    }

    private IReadOnlyCollection<SpreadResultsItemReportModel> GenerateItemModels()
    {
        // Kept as an array, so each DTO item's Contains check is a linear scan over the selected
        // ids. If nothing is selected, the report has no items.
        var selectedIds = _reportOptionsVm.ItemsFilter.Items
            .Where(i => i.IsSelected)
            .Select(i => i.Id)
            .ToArray();

        // Unselected items are filtered out before mapping, so their models are never built.
        // Sorting by LineNumber happens after mapping, on the model's copy of the line number.
        var result = _dto.Items
            .Where(i => selectedIds.Contains(i.Id))
            .ToList()
            .Select(itemDto =>
            {
                var itemReportModel = new SpreadResultsItemReportModel
                {
                    LineNumber               = itemDto.LineNumber,
                    ItemNumber               = itemDto.ItemNumber,
                    Description              = itemDto.Description,
                    Quantity                 = itemDto.Quantity,
                    Unit                     = itemDto.Unit,
                    EstimatedRate            = itemDto.EstimatedRate,
                    SellRate                 = itemDto.SellRate,
                    IsBold                   = itemDto.IsBold,
                    IsUnderlined             = itemDto.IsUnderlined,
                    IsItalics                = itemDto.IsItalics,
                    Highlight                = itemDto.Highlight,
                };

                // Text-only and provisional items keep only their descriptive fields and rates,
                // while totals, spreads, markup and CV percentage stay at the model's defaults.
                // Rate-only items get markup and CV percentage but no totals, spreads, unit totals
                // or carbon totals. For example, a rate-only item that is not provisional gets
                // EffectiveMarkup set, while its EstimatedTotal is left unset.
                if (!itemDto.IsTextOnly && !itemDto.IsProvisional)
                {
                    if (!itemDto.IsRateOnly)
                    {
                        itemReportModel.EstimatedTotal            = itemDto.EstimatedTotal;
                        itemReportModel.EscalationTotal           = itemDto.EscalationTotal;
                        itemReportModel.SellTotal                 = itemDto.SellTotal;
                        itemReportModel.HiddenItemSpread          = SumResourceTypeValues(itemDto.HiddenItemSpread);
                        itemReportModel.OverheadSpread            = SumResourceTypeValues(itemDto.OverheadSpread);
                        itemReportModel.RiskAndOpportunitySpread  = SumResourceTypeValues(itemDto.RiskAndOpportunitySpread);
                        itemReportModel.PreMarginAdjustmentSpread = SumResourceTypeValues(itemDto.PreMarginAdjustmentSpread);
                        itemReportModel.MarginSpread              = SumResourceTypeValues(itemDto.MarginSpread);
                        itemReportModel.PostMarginAdjustmentSpread= SumResourceTypeValues(itemDto.PostMarginAdjustmentSpread);
                        itemReportModel.UnitTotals                = itemDto.UnitTotals;
                        itemReportModel.CarbonFactorTotals        = itemDto.CarbonFactorTotals;
                    }
                    itemReportModel.EffectiveMarkup = itemDto.EffectiveMarkup;
                    itemReportModel.CvPercentage    = itemDto.CvPercentage;
                }

                return itemReportModel;
            })
            .OrderBy(i => i.LineNumber)
            .ToArray();

        return result;
    }

	/// <summary>
	/// A null dictionary yields null instead of zero, so a missing category shows as no value. An
	/// empty dictionary sums to 0.
	/// </summary>
	private decimal? SumResourceTypeValues(IDictionary<ResourceType, decimal> resourceTypeValues)
    {
        return resourceTypeValues?.Values.Sum();
    }
}
