/*
 * Builds the subcontractor comparisons report model from the options and DTO passed to Create.
 * Report information comes from the injected factory. The items are the DTO's comparison items,
 * filtered by the ids ticked in the options. An empty selection includes every item, and items
 * keep the order they have in the DTO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.Reports.SubcontractorComparisons;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SubcontractorComparisons;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.SubcontractorComparisons;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;

public class SubcontractorComparisonsReportModelFactory : ISubcontractorComparisonsReportModelFactory
{
    private readonly IReportInformationModelFactory _informationModelFactory;

    public SubcontractorComparisonsReportModelFactory(
        IReportInformationModelFactory informationModelFactory)
    {
        _informationModelFactory = informationModelFactory;
    }

    public SubcontractorComparisonsReportModel Create(SubcontractorComparisonsReportOptionsViewModel optionsViewModel,
        SubcontractorComparisonsReportDto dto)
    {
        var generalReportInformation = _informationModelFactory.BuildModel(dto.HasProjectWarnings, dto.HasProjectErrors,
            dto.ProjectTenderNumber, optionsViewModel.ReportOptionsModel);

        // A hash set gives constant-time lookups when each comparison item is tested against the
        // selection.
        var selectedIds = optionsViewModel.ItemsFilter.Items
            .Where(i => i.IsSelected)
            .Select(i => i.Id)
            .ToHashSet();

        return new SubcontractorComparisonsReportModel
        {
            ReportInformation = generalReportInformation,
            Items = CreateItemModels(dto, selectedIds),
        };
    }

    private SubcontractorComparisonsReportItemModel[] CreateItemModels(
        SubcontractorComparisonsReportDto comparisonReportDto, ISet<Guid> selectedIds)
    {
        var result = new List<SubcontractorComparisonsReportItemModel>();

        // A null DTO or a null or empty item list yields an empty array rather than null, so
        // callers can always enumerate Items.
        if (comparisonReportDto == null || comparisonReportDto.SubcontractorComparisonItems.IsNullOrEmpty())
        {
            return result.ToArray();
        }
        // When no id is ticked, every item is included. For example, a filter with three items and
        // none ticked returns all DTO items, while one ticked returns only that one.
        var includeAllItems = selectedIds.IsNullOrEmpty();

        foreach (var subContractorComparisonItem in comparisonReportDto.SubcontractorComparisonItems)
        {
            if (includeAllItems || selectedIds.Contains(subContractorComparisonItem.Id))
            {
                // Every field is copied unchanged, so rank, status and percent difference are
                // taken as the DTO supplies them and are not computed here.
                var itemModel = new SubcontractorComparisonsReportItemModel
                {
                    Rank = subContractorComparisonItem.Rank,
                    Name = subContractorComparisonItem.Name,
                    Status = subContractorComparisonItem.Status,
                    Description = subContractorComparisonItem.Description,
                    QuotedTotal = subContractorComparisonItem.QuotedTotal,
                    SelectedSubcontractorName = subContractorComparisonItem.SelectedSubcontractorName,
                    SelfPerformingTotal = subContractorComparisonItem.SelfPerformingTotal,
                    IndependentCostEstimateTotal = subContractorComparisonItem.IndependentCostEstimateTotal,
                    Total = subContractorComparisonItem.Total,
                    PercentDifference = subContractorComparisonItem.PercentDifference,
                };

                result.Add(itemModel);
            }
        }

        return result.ToArray();
    }
}
