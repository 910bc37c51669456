/*
 * Turns a subcontractor comparison report DTO and the user's report options into an item-grouped
 * report model: a header, then comparisons, each with its items, each with one entry per selected
 * subcontractor that priced that item. Create builds the header and a map from comparison id to
 * the selected subcontractor ids. It passes that map, a resource lookup by name, the
 * line-visibility setting and the group depth down through CreateComparisonModels and
 * CreateItemComparisonModels to CreateSubcontractorItemModels. There, cost estimate lines come
 * from the static CostEstimatesReportModelFactory, and the item result's figures are copied into
 * the subcontractor entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.Reports.Resources;
using Calretec.ExpertEstimation.Dtos.Reports.SubcontractorComparisons;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SubcontractorComparisonSubcontractorDetails;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.Shared;
using Calretec.ExpertEstimation.Modules.Reports.Enums;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.SubcontractorComparisonSubcontractorDetails;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;

public class SubcontractorComparisonSubcontractorDetailsItemGroupedReportModelFactory : ISubcontractorComparisonSubcontractorDetailsItemGroupedReportModelFactory
{
    /// <summary>
    /// Used once per Create call to build the report header; the class keeps no other state between
    /// calls.
    /// </summary>
    private readonly IReportInformationModelFactory _informationModelFactory;

    public SubcontractorComparisonSubcontractorDetailsItemGroupedReportModelFactory(
        IReportInformationModelFactory informationModelFactory)
    {
        _informationModelFactory = informationModelFactory;
    }

    public SubcontractorComparisonSubcontractorDetailsItemGroupedReportModel Create(
        SubcontractorComparisonSubcontractorDetailsReportOptionsViewModel optionsViewModel,
        SubcontractorComparisonSubcontractorDetailsReportDto dto)
    {
        // The header reflects the project's warning and error flags and tender number together
        // with the chosen report options.
        var informationModel = _informationModelFactory.BuildModel(
            dto.HasProjectWarnings,
            dto.HasProjectErrors,
            dto.ProjectTenderNumber,
            optionsViewModel.ReportOptionsModel);

        // Only ticked filter entries count. They are grouped by comparison and their ids are
        // collected into a set. For example, entries A and B ticked in comparison C1 and D
        // unticked in C2 give {C1: {A, B}}, so C2 gets no key and is left out of the report
        // entirely.
        var selectedSubcontractorsByComparisonId = optionsViewModel.ItemsFilter.Items
            .Where(i => i.IsSelected)
            .GroupBy(i => i.ComparisonId)
            .ToDictionaryWithCapacity(
                group => group.Key,
                group => group.Select(i => i.Id).ToHashSet());

        // Resources are keyed by ResourceName so that cost estimate lines deeper down can look up
        // resource details by name.
        return new SubcontractorComparisonSubcontractorDetailsItemGroupedReportModel
        {
            ReportInformation = informationModel,
            Comparisons = CreateComparisonModels(
                dto.Comparisons,
                selectedSubcontractorsByComparisonId,
                dto.Resources.ToDictionaryWithCapacity(item => item.ResourceName),
                optionsViewModel.ReportOptionsModel.CostEstimateLineVisibility,
                optionsViewModel.ReportOptionsModel.GroupResourceDepth)
        };
    }

    /// <summary>
    /// Produces one comparison model per comparison that has items and at least one selected
    /// subcontractor, in DTO order. A null or empty input gives an empty array.
    /// </summary>
    private SubcontractorComparisonSubcontractorDetailsItemGroupedReportComparisonModel[] CreateComparisonModels(
        IReadOnlyCollection<SubcontractorComparisonSubcontractorDetailsReportComparisonDto> comparisonDtos,
        IDictionary<Guid, HashSet<Guid>> selectedSubcontractorIdsByComparisonId,
        Dictionary<string, ResourceForReportDto> resourcesByName,
        CostEstimateLineVisibility costEstimateLineVisibility,
        int groupResourceDepth)
    {
        if (comparisonDtos.IsNullOrEmpty())
        {
            return [];
        }

        var itemComparisonModels = new List<SubcontractorComparisonSubcontractorDetailsItemGroupedReportComparisonModel>(comparisonDtos.Count);

        foreach (var comparison in comparisonDtos)
        {
            // A comparison is dropped when it has no items, or when none of its subcontractors
            // were ticked, since then it has no key in the selection map.
            if (comparison.Items.IsNullOrEmpty() || !selectedSubcontractorIdsByComparisonId.ContainsKey(comparison.Id))
            {
                continue;
            }

            // The key is known to exist here; the empty-set fallback only covers a null value
            // being stored for it.
            var selectedSubcontractorIds = selectedSubcontractorIdsByComparisonId.GetValueOrDefault(comparison.Id) ?? [];

            var itemComparisonModel = new SubcontractorComparisonSubcontractorDetailsItemGroupedReportComparisonModel
            {
                Name = comparison.Name,
                Description = comparison.Description,
                Items = CreateItemComparisonModels(
                    comparison.Subcontractors,
                    comparison.Items,
                    selectedSubcontractorIds,
                    resourcesByName,
                    costEstimateLineVisibility,
                    groupResourceDepth)
            };

            itemComparisonModels.Add(itemComparisonModel);
        }

        return itemComparisonModels.ToArray();
    }

    /// <summary>
    /// Produces one item model per comparison item in DTO order, even when no selected
    /// subcontractor has a result for that item; such an item ends up with an empty Subcontractors
    /// array.
    /// </summary>
    private SubcontractorComparisonSubcontractorDetailsItemGroupedReportItemModel[] CreateItemComparisonModels(
        IReadOnlyCollection<SubcontractorComparisonSubcontractorDetailsReportSubcontractorDto> comparisonSubcontractors,
        IReadOnlyCollection<SubcontractorComparisonSubcontractorDetailsReportItemDto> comparisonItems,
        ISet<Guid> selectedSubcontractorIds,
        Dictionary<string, ResourceForReportDto> resourcesByName,
        CostEstimateLineVisibility costEstimateLineVisibility,
        int groupResourceDepth)
    {
        if (comparisonItems.IsNullOrEmpty())
        {
            return [];
        }

        var itemComparisonModels = new List<SubcontractorComparisonSubcontractorDetailsItemGroupedReportItemModel>(comparisonItems.Count);

        // Built from all of the comparison's subcontractors, not just the selected ones, so that a
        // rate source pointing at an unselected subcontractor can still be shown by name.
        var subcontractorNamesById = comparisonSubcontractors.ToDictionaryWithCapacity(
            subcontractor => subcontractor.Id,
            subcontractor => subcontractor.Name);

        foreach (var comparisonItem in comparisonItems)
        {
            // Keeps the comparison's subcontractor order, filtered to the ticked ids. The result
            // depends only on the comparison, so it is the same for every item.
            var selectedSubcontractors = comparisonSubcontractors
                .Where(comparisonSubcontractor => selectedSubcontractorIds.Contains(comparisonSubcontractor.Id))
                .ToArray();

            var itemComparisonModel = new SubcontractorComparisonSubcontractorDetailsItemGroupedReportItemModel
            {
                LineNumber = comparisonItem.LineNumber,
                ItemNumber = comparisonItem.ItemNumber,
                Description = comparisonItem.Description,
                Quantity = comparisonItem.Quantity,
                EstimatedQuantity = comparisonItem.EstimatedQuantity,
                Subcontractors = CreateSubcontractorItemModels(
                    comparisonItem.ItemId,
                    selectedSubcontractors,
                    subcontractorNamesById,
                    resourcesByName,
                    costEstimateLineVisibility,
                    groupResourceDepth),
            };
            itemComparisonModels.Add(itemComparisonModel);
        }

        return itemComparisonModels.ToArray();
    }

    /// <summary>
    /// Builds the per-subcontractor entries for one item. A subcontractor without a result for this
    /// item is skipped, so the output can be shorter than the selected list.
    /// </summary>
    private SubcontractorComparisonSubcontractorDetailsItemGroupedReportModelSubcontractorModel[] CreateSubcontractorItemModels(
        Guid itemId,
        IReadOnlyCollection<SubcontractorComparisonSubcontractorDetailsReportSubcontractorDto> selectedSubcontractors,
        Dictionary<Guid, string> subcontractorNamesById,
        Dictionary<string, ResourceForReportDto> resourcesByName,
        CostEstimateLineVisibility costEstimateLineVisibility,
        int groupResourceDepth)
    {
        if (selectedSubcontractors.IsNullOrEmpty())
        {
            return [];
        }

        var itemModels = new List<SubcontractorComparisonSubcontractorDetailsItemGroupedReportModelSubcontractorModel>(selectedSubcontractors.Count);

        foreach (var selectedSubcontractor in selectedSubcontractors)
        {
            // The item's result is matched on CostScheduleItemId; if several results match, only
            // the first is used.
            var itemResult = selectedSubcontractor.ItemResults.FirstOrDefault(r => r.CostScheduleItemId == itemId);

            if (itemResult is null)
            {
                continue;
            }

            // The returned lines serve twice: as the entry's CostEstimateItems and as the source
            // of the per-category totals below.
            var reportResources = CostEstimatesReportModelFactory.CreateCostEstimateLineReportModels(
                itemResult.CostEstimateItems,
                0,
                itemResult.CostEstimateMode,
                false,
                null,
                resourcesByName,
                costEstimateLineVisibility,
                false,
                false,
                groupResourceDepth,
                0);

            // Each entry's figures come from this subcontractor's result for the item. Nullable
            // quantities fall back from the override to the base value, and nullable money fields
            // become 0.
            var itemModel = new SubcontractorComparisonSubcontractorDetailsItemGroupedReportModelSubcontractorModel
            {
                Name = selectedSubcontractor.Name,
                Description = selectedSubcontractor.Description,
                IsSelectedSubcontractor = selectedSubcontractor.IsSelectedSubcontractor,
                IsExcluded = selectedSubcontractor.IsExcluded,
                RateSourceSubcontractorName = itemResult.RateSourceSubcontractorId == selectedSubcontractor.Id
                    ? selectedSubcontractor.Name
                    : subcontractorNamesById.TryGetValue(itemResult.RateSourceSubcontractorId, out var rateSourceSubcontractorName)
                        ? rateSourceSubcontractorName
                        : "External Rate Source",
                EffectiveQty = itemResult.OverrideQuantity ?? itemResult.Quantity,
                EffectiveEstQty = itemResult.OverrideEstimatedQuantity ?? itemResult.EstimatedQuantity,
                QuotedRate = itemResult.QuotedRate ?? 0,
                QuotedTotal = itemResult.QuotedTotalFactored ?? 0,
                IndependentCostEstimatePercentage = itemResult.IndependentCostEstimatePercentage ?? 0,
                IndependentCostEstimateValue = itemResult.IndependentCostEstimateTotal ?? 0,
                QuotedTotalIncludingIndependentValue = itemResult.QuotedTotalIncludingIndependentValue ?? 0,
                CostEstimateValue = itemResult.CostEstimateValue ?? 0,
                SubcontractorTotal = itemResult.Total,
                CostEstimateItems = reportResources.ToArray(),
                CostEstimateMode = itemResult.CostEstimateMode,
                CostEstimateLabourTotal = reportResources.Sum(item => item.LabourTotal),
                CostEstimateMaterialTotal = reportResources.Sum(item => item.MaterialTotal),
                CostEstimatePlantTotal = reportResources.Sum(item => item.PlantTotal),
                CostEstimateOtherTotal = reportResources.Sum(item => item.OtherTotal),
                CostEstimateSubcontractTotal = reportResources.Sum(item => item.SubcontractTotal),
                EffectiveFactor = itemResult.EffectiveFactor,
                EstimatedQuantity = itemResult.EstimatedQuantity,
                Comments = itemResult.Comments,
                ResourceState = itemResult.ResourceState,
            };

            itemModels.Add(itemModel);
        }

        return itemModels.ToArray();
    }
}
