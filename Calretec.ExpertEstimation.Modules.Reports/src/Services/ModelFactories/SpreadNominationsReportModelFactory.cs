/*
 * Builds the spread nominations report model from a report DTO and the user's report options.
 * BuildModel keeps only the DTO items whose ids are ticked in the options' item filter, maps each
 * kept item into an item model, and adds report information from the injected information factory.
 * Items keep the order they have in the DTO and are not sorted. The injected factory is the only
 * state the class holds, so repeated BuildModel calls do not affect each other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.Reports.Spread;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SpreadNominations;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.SpreadNominations;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;

public class SpreadNominationsReportModelFactory : ISpreadNominationsReportModelFactory, IReportModelFactory<SpreadNominationsReportModel, SpreadNominationsReportDto, SpreadNominationsReportOptionsViewModel>
{
	private readonly IReportInformationModelFactory _reportInformationModelFactory;

	public SpreadNominationsReportModelFactory(IReportInformationModelFactory reportInformationModelFactory)
    {
        _reportInformationModelFactory = reportInformationModelFactory;
    }

	public SpreadNominationsReportModel BuildModel(SpreadNominationsReportDto reportDto, SpreadNominationsReportOptionsViewModel optionsViewModel)
    {
        // A hash set makes each DTO item's membership check a constant-time lookup. DTO items that
        // are absent from the filter, or listed but not ticked, are dropped. If nothing is ticked,
        // the report has no items.
        var selectedItemIds = optionsViewModel.ItemsFilter.Items
            .Where(i => i.IsSelected)
            .Select(i => i.Id)
            .ToHashSet();

        // The result follows the order of reportDto.Items, not the filter's order. ToArray runs
        // the filter once, before mapping.
        var selectedDtoItems = reportDto.Items
            .Where(i => selectedItemIds.Contains(i.Id))
            .ToArray();

        var itemModels = CreateItemModels(selectedDtoItems);

        // ShowReceivedSpreadPools comes from the user's options, not from the DTO, so the same
        // data can be rendered with or without those columns.
        return new SpreadNominationsReportModel
        {
            ReportInformation            = _reportInformationModelFactory.BuildModel(reportDto.HasProjectWarnings, reportDto.HasProjectErrors, reportDto.ProjectTenderNumber, optionsViewModel.ReportOptionsModel),
            Items                        = itemModels,
            ShowReceivedSpreadPools      = optionsViewModel.ReportOptionsModel.ShowReceivedSpreadPools
        };
    }

	/// <summary>
	/// ToArray makes the mapping run once, so enumerating the returned sequence more than once does
	/// not rebuild the item models.
	/// </summary>
	private IEnumerable<SpreadNominationsReportItemModel> CreateItemModels(IEnumerable<SpreadNominationsReportItemDto> items)
    {
        return items.Select(CreateItemModel).ToArray();
    }

	/// <summary>
	/// Copies one DTO item into its report model, with fields passed through unchanged apart from
	/// the two nomination fields and the renamed zero-sell text.
	/// </summary>
	private SpreadNominationsReportItemModel CreateItemModel(SpreadNominationsReportItemDto item)
    {
		// When NominationType is None, both NominationType and NominationValue become null, so an
		// unnominated item shows no nomination even if NominationAmount holds a number. For
		// example, type None with amount 500 gives null and null, while any other type keeps both
		// its type and its amount. ZeroText is carried into ZeroSellText.
		var model = new SpreadNominationsReportItemModel
        {
            LineNumber                        = item.LineNumber,
            ItemNumber                        = item.ItemNumber,
            Description                       = item.Description,
            Formula                           = item.Formula,
            Quantity                          = item.Quantity,
            Unit                              = item.Unit,
            NominationType                    = item.NominationType == NominationType.None ? null : item.NominationType,
            NominationValue                   = item.NominationType == NominationType.None ? null : item.NominationAmount,
            EstimatedRate                     = item.EstimatedRate,
            EstimatedTotal                    = item.EstimatedTotal,
            SellRate                          = item.SellRate,
            SellTotal                         = item.SellTotal,
            SellRateLocked                    = item.SellRateLocked,
            ReceivesHidden                    = item.ReceivesHidden,
            ReceivesOverhead                  = item.ReceivesOverhead,
            ReceivesRiskAndOpportunities      = item.ReceivesRiskAndOpportunities,
            ReceivesPreadjustments            = item.ReceivesPreadjustments,
            ReceivesMargin                    = item.ReceivesMargin,
            ReceivesPostadjustments           = item.ReceivesPostadjustments,
            ContributesToTotal                = item.ContributesToTotal,
            IsExcluded                        = item.IsExcluded,
            IsUnderlined                      = item.IsUnderlined,
            IsBold                            = item.IsBold,
            IsItalics                         = item.IsItalics,
            Highlight                         = item.Highlight,
            ZeroSellText                      = item.ZeroText
        };

        return model;
    }
}
