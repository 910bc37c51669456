/*
 * Turns a project analysis report DTO and the user's report options into the model that a project
 * analysis report is rendered from. BuildModel indexes the optional per-item cell colours by
 * summary item identifier, then asks CreateProjectAnalysisItemModels for the item tree. That tree
 * is rooted at the project root result and grows by recursively linking each result to the results
 * whose ParentId equals its Id. Colours are applied to each node whose identifier has an entry,
 * and each child list is sorted by total. Header details come from the injected report information
 * factory, and the unit, factor and signature choices are copied from the options.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.ProjectAnalysis;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ProjectAnalysis;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.ProjectAnalysis;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;

public class ProjectAnalysisReportModelFactory : IProjectAnalysisReportModelFactory
{
    /// <summary>
    /// Builds the shared report header from the warning and error flags, the tender number and the
    /// report options.
    /// </summary>
    private readonly IReportInformationModelFactory _reportInformationModelFactory;

    public ProjectAnalysisReportModelFactory(IReportInformationModelFactory reportInformationModelFactory)
    {
        _reportInformationModelFactory = reportInformationModelFactory;
    }

    public ProjectAnalysisReportModel BuildModel(ProjectAnalysisReportDto reportDto, ProjectAnalysisReportOptionsViewModel optionsViewModel)
    {
        // With no colours configured an empty dictionary is used, so the lookups further down find
        // nothing and the cell colour properties stay unset.
        var itemCellColoursByIdentifier = optionsViewModel.ReportOptionsModel.ItemColours.IsNullOrEmpty()
            ? new Dictionary<string, ProjectSummaryItemCellColoursOptionModel>()
            : optionsViewModel.ReportOptionsModel.ItemColours.ToDictionaryWithCapacity(k => k.SummaryItemIdentifier);

        var reportItems = CreateProjectAnalysisItemModels(reportDto, itemCellColoursByIdentifier);

        return new ProjectAnalysisReportModel
        {
            ReportInformation = _reportInformationModelFactory.BuildModel(reportDto.HasProjectWarnings, reportDto.HasProjectErrors, reportDto.ProjectTenderNumber, optionsViewModel.ReportOptionsModel),
            Items = reportItems.Where(i => i.Section != ProjectAnalysisPrimaryItem.Grouping).ToArray(),
            SelectedUnits = optionsViewModel.UnitsToDisplay.SelectedItemNames.ToArray(),

            SelectedFactors = optionsViewModel.FactorsToDisplay.GetSelectedItems(),
            Signatures = optionsViewModel.ReportOptionsModel.Signatures,
            ShowSignatures = optionsViewModel.ReportOptionsModel.ShowSignatures
        };
    }

    private IReadOnlyCollection<ProjectAnalysisItemModel> CreateProjectAnalysisItemModels(ProjectAnalysisReportDto reportDto, IDictionary<string, ProjectSummaryItemCellColoursOptionModel> cellColoursByItemIdentifier)
    {
        if (reportDto.Results.IsNullOrEmpty())
        {
            return Array.Empty<ProjectAnalysisItemModel>();
        }

        // GetFirstItemType matches the exact runtime type, so the project root result must be
        // present as that type itself, or the report gets no items at all.
        var projectSummaryResults = this.GetFirstItemType<ProjectRootReportSummaryItemDto>(reportDto.Results);
        if (projectSummaryResults is null)
        {
            return Array.Empty<ProjectAnalysisItemModel>();
        }

        // The estimated costs result only has to exist; its value is not used further here, but
        // without it the report gets no items.
        var estimatedCostsSummaryResults = this.GetFirstItemType<EstimatedCostsReportSummaryItemDto>(reportDto.Results);
        if (estimatedCostsSummaryResults is null)
        {
            return Array.Empty<ProjectAnalysisItemModel>();
        }

        // The result is a single primary item for the project root, and the whole Results
        // collection is passed as the pool its descendants are searched in.
        return
        [
            CreatePrimaryReportItem(projectSummaryResults, cellColoursByItemIdentifier, reportDto.Results),
        ];
    }

    private ProjectAnalysisReportSummaryItemDto GetFirstItemType<TItemType>(IReadOnlyCollection<ProjectAnalysisReportSummaryItemDto> itemDtos) where TItemType : ProjectAnalysisReportSummaryItemDto
    {
        if (itemDtos.IsNullOrEmpty())
        {
            return null;
        }


        // Comparing GetType() instead of using 'is' means instances of a derived type are not
        // returned; the match comes back typed as the base DTO.
        return itemDtos.FirstOrDefault(r => r.GetType() == typeof(TItemType));
    }

    /// <summary>
    /// Maps a result to its primary section by its type; the checks run in order, the first match
    /// wins, and any type not listed becomes Other.
    /// </summary>
    private ProjectAnalysisPrimaryItem DetermineItemType(ProjectAnalysisReportSummaryItemDto itemDto)
    {
        if (itemDto is DirectCostsReportSummaryItemDto)
        {
            return ProjectAnalysisPrimaryItem.Direct;
        }

        if (itemDto is OverheadCostsReportSummaryItemDto)
        {
            return ProjectAnalysisPrimaryItem.Overhead;
        }

        if (itemDto is RiskAndOpportunitiesReportSummaryItemDto)
        {
            return ProjectAnalysisPrimaryItem.RiskAndOpportunities;
        }

        if (itemDto is PreAdjustmentsReportSummaryItemDto)
        {
            return ProjectAnalysisPrimaryItem.Preadjustments;
        }

        if (itemDto is EstimatedCostsReportSummaryItemDto)
        {
            return ProjectAnalysisPrimaryItem.EstimatedCosts;
        }

        if (itemDto is MarginReportSummaryItemDto)
        {
            return ProjectAnalysisPrimaryItem.Margin;
        }

        if (itemDto is ProjectRootReportSummaryItemDto)
        {
            return ProjectAnalysisPrimaryItem.ProjectTotal;
        }

        return ProjectAnalysisPrimaryItem.Other;
    }

    private ProjectAnalysisItemModel CreatePrimaryReportItem(ProjectAnalysisReportSummaryItemDto itemDto,
                                                             IDictionary<string, ProjectSummaryItemCellColoursOptionModel> cellColoursByItemIdentifier,
                                                             IReadOnlyCollection<ProjectAnalysisReportSummaryItemDto> groupedResults = null)
    {
        var itemType = DetermineItemType(itemDto);

        // Missing labour, material, plant, subcontract and other amounts are passed as 0, while
        // the total and percentages are passed through as given.
        var itemModel = new ProjectAnalysisItemModel(itemDto.Total, itemDto.UnitQuantities, itemDto.CarbonFactorUsage, itemType, itemDto.PrimaryColour,
                                                     itemDto.Labour ?? 0, itemDto.Material ?? 0, itemDto.Plant ?? 0, itemDto.Subcontract ?? 0, itemDto.Other ?? 0,
                                                     itemDto.PercentageOfDirectCost, itemDto.PercentageOfTotalCost, itemDto.PercentageOfContractValue);

        // Colours are optional per item: only an item whose SummaryItemIdentifier has an entry in
        // the options gets its cells coloured.
        if (cellColoursByItemIdentifier.TryGetValue(itemDto.SummaryItemIdentifier, out var itemCellColours))
        {
            AddCellColours(itemModel, itemCellColours);
        }

        // Children are found in groupedResults by ParentId, starting at depth level 1.
        itemModel.SubItems = BuildSubItemModels(itemDto, groupedResults, cellColoursByItemIdentifier);

        return itemModel;
    }

    /// <summary>
    /// Copies each configured primary colour onto the matching cell colour property of the model,
    /// overwriting whatever it held.
    /// </summary>
    private void AddCellColours(ProjectAnalysisItemModel model, ProjectSummaryItemCellColoursOptionModel itemCellColours)
    {
        model.NameCellColour = itemCellColours.NamePrimaryColour;
        model.TotalCellColour = itemCellColours.TotalPrimaryColour;
        model.PercentDirectTotalColour = itemCellColours.PercentDirectTotalPrimaryColour;
        model.PercentTotalCostColour = itemCellColours.PercentTotalCostPrimaryColour;
        model.PercentContractValueColour = itemCellColours.PercentContractValuePrimaryColour;
        model.LabourCellColour = itemCellColours.LabourPrimaryColour;
        model.MaterialCellColour = itemCellColours.MaterialPrimaryColour;
        model.PlantCellColour = itemCellColours.PlantPrimaryColour;
        model.SubcontractCellColor = itemCellColours.SubcontractPrimaryColour;
        model.OtherCellColour = itemCellColours.OtherPrimaryColour;
        model.PercentParentCellColour = itemCellColours.PercentParentValuePrimaryColour;
        model.PercentDirectCostCellColour = itemCellColours.PercentDirectTotalPrimaryColour;
    }

    private IReadOnlyCollection<ProjectAnalysisItemModel> BuildSubItemModels(ProjectAnalysisReportSummaryItemDto itemDto,
                                                                             IReadOnlyCollection<ProjectAnalysisReportSummaryItemDto> groupedResults,
                                                                             IDictionary<string, ProjectSummaryItemCellColoursOptionModel> cellColoursByItemIdentifier,
                                                                             int level = 1)
    {
        // Children are the results whose ParentId equals this item's Id; the item itself is
        // excluded, so a result whose ParentId is its own Id does not recurse into itself.
        var subItemResults = groupedResults.Except([itemDto]).Where(r => r.ParentId == itemDto.Id).ToArray();

        // A leaf returns an empty collection, which is also what ends the recursion.
        if (subItemResults.None())
        {
            return Array.Empty<ProjectAnalysisItemModel>();
        }

        return subItemResults.Select(r =>
        {
            // A child's own sub items are built first so the finished list can be handed to the
            // constructor; each level down adds one, so children of the project root are level 1
            // and their children level 2.
            var subItems = BuildSubItemModels(r, groupedResults, cellColoursByItemIdentifier, level + 1);
            var itemModel = new ProjectAnalysisItemModel(r.Name, r.Total, r.UnitQuantities, r.CarbonFactorUsage, subItems, r.PrimaryColour, level, r.Labour ?? 0,
                                                         r.Material ?? 0, r.Plant ?? 0, r.Subcontract ?? 0, r.Other ?? 0,
                                                         r.PercentageOfDirectCost, r.PercentageOfTotalCost, r.PercentageOfContractValue,
                                                         r.PercentageOfParent);

            if (cellColoursByItemIdentifier.TryGetValue(r.SummaryItemIdentifier, out var itemCellColours))
            {
                AddCellColours(itemModel, itemCellColours);
            }

            // Siblings are ordered by Total, largest first, with ties ordered by SectionName; for
            // example totals 50, 80 and 50 come out as 80 and then the two 50s by SectionName.
            return itemModel;
        }).OrderByDescending(item => item.Total).ThenBy(item => item.SectionName).ToArray();
    }
}
