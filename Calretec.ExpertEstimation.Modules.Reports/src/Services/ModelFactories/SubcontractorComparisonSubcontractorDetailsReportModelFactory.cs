/*
 * Builds the display model for a subcontractor comparison details report from a report DTO and the
 * user's report options. Create builds the header information, turns the ticked filter items into
 * a map from comparison id to selected subcontractor ids, and indexes resources by name.
 * CreateComparisonModels keeps only comparisons that have a selection, and
 * CreateSubcontractorModels keeps only the selected subcontractors and adds up their rows.
 * CreateItemModels turns each item result into a row and can insert heading rows for ancestors
 * taken from the direct cost schedule. Cost estimate lines are built by the static
 * CostEstimatesReportModelFactory.CreateCostEstimateLineReportModels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Helpers;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Dtos.Reports.Resources;
using Calretec.ExpertEstimation.Dtos.Reports.SubcontractorComparisons;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.Shared;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SubcontractorComparisonSubcontractorDetails;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.SubcontractorComparisonSubcontractorDetails;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;

public class SubcontractorComparisonSubcontractorDetailsReportModelFactory : ISubcontractorComparisonSubcontractorDetailsReportModelFactory
{
    private readonly IReportInformationModelFactory _informationModelFactory;
    /// <summary>
    /// Read in CreateItemModels, which lists its Items again on every call, so once for each
    /// selected subcontractor.
    /// </summary>
    private readonly IDirectCostScheduleProvider _directCostScheduleProvider;

    public SubcontractorComparisonSubcontractorDetailsReportModelFactory(
        IReportInformationModelFactory informationModelFactory,
        IDirectCostScheduleProvider directCostScheduleProvider)
    {
        _informationModelFactory = informationModelFactory;
        _directCostScheduleProvider = directCostScheduleProvider;
    }

    public SubcontractorComparisonSubcontractorDetailsReportModel Create(
        SubcontractorComparisonSubcontractorDetailsReportOptionsViewModel optionsViewModel,
        SubcontractorComparisonSubcontractorDetailsReportDto dto)
    {
        var information = _informationModelFactory.BuildModel(
            dto.HasProjectWarnings,
            dto.HasProjectErrors,
            dto.ProjectTenderNumber,
            optionsViewModel.ReportOptionsModel,
            titleFormat: "{0}");

        // Only ticked filter items are grouped, so a comparison with nothing ticked gets no key at
        // all; for example (C1,S1,ticked), (C1,S2,unticked), (C2,S3,ticked) give {C1:{S1},
        // C2:{S3}}, and a repeated id collapses into one entry of its set.
        var selectedSubcontractorIdsByComparisonId = optionsViewModel.ItemsFilter.Items
            .Where(i => i.IsSelected)
            .GroupBy(i => i.ComparisonId)
            .ToDictionaryWithCapacity(k => k.Key, v => v.Select(i => i.Id).ToHashSet());

        // Shared by every comparison, subcontractor and item, and used for cost estimate lines to
        // look up resources by their name.
        var resourcesByName = dto.Resources.ToDictionaryWithCapacity(item => item.ResourceName);

        // These decimals are used only when a quoted rate is turned into display text in
        // CreateItemModels.
        var reportRateDecimals = optionsViewModel.DisplayRoundings.ReportRate;
        var comparisonModels = CreateComparisonModels(
            dto.Comparisons,
            selectedSubcontractorIdsByComparisonId,
            resourcesByName,
            optionsViewModel.ReportOptionsModel.CostEstimateLineVisibility,
            optionsViewModel.ReportOptionsModel.IndependentCostEstimateLineVisibility,
            optionsViewModel.ReportOptionsModel.GroupResourceDepth,
            reportRateDecimals,
            dto.ShowParentAndHeadingItems);

        return new SubcontractorComparisonSubcontractorDetailsReportModel
        {
            ReportInformation = information,
            Comparisons = comparisonModels
        };
    }

    private SubcontractorComparisonSubcontractorDetailsReportComparisonModel[] CreateComparisonModels(
        IReadOnlyCollection<SubcontractorComparisonSubcontractorDetailsReportComparisonDto> comparisonDtos,
        IDictionary<Guid, HashSet<Guid>> selectedSubcontractorIdsByComparisonId,
        Dictionary<string, ResourceForReportDto> resourcesByName,
        CostEstimateLineVisibility costEstimateLineVisibility,
        CostEstimateLineVisibility independentCostEstimateLineVisibility,
        int groupResourceDepth,
        int reportRateDecimals,
        bool showParentAndHeadingItems)
    {
        // With no comparisons the report gets an empty array rather than null.
        if (comparisonDtos.IsNullOrEmpty())
        {
            return [];
        }

        var comparisonModels = new List<SubcontractorComparisonSubcontractorDetailsReportComparisonModel>(comparisonDtos.Count);

        foreach (var comparisonDto in comparisonDtos)
        {
            // Keys exist only for comparisons with at least one ticked subcontractor, so this
            // drops comparisons the user filtered out entirely; the rest keep the DTO order.
            if (!selectedSubcontractorIdsByComparisonId.ContainsKey(comparisonDto.Id))
            {
                continue;
            }

            // After the key check the lookup succeeds, so the empty set only stands in for a null
            // value in the map.
            var selectedSubcontractorIds = selectedSubcontractorIdsByComparisonId.GetValueOrDefault(comparisonDto.Id) ?? [];

            var comparisonModel = new SubcontractorComparisonSubcontractorDetailsReportComparisonModel
            {
                Name = comparisonDto.Name,
                Description = comparisonDto.Description,
                Subcontractors = CreateSubcontractorModels(
                    comparisonDto.Subcontractors,
                    comparisonDto.Items,
                    selectedSubcontractorIds,
                    resourcesByName,
                    costEstimateLineVisibility,
                    independentCostEstimateLineVisibility,
                    groupResourceDepth,
                    reportRateDecimals,
                    showParentAndHeadingItems)
            };

            comparisonModels.Add(comparisonModel);
        }

        return comparisonModels.ToArray();
    }

    private SubcontractorComparisonSubcontractorDetailsReportModelSubcontractorModel[] CreateSubcontractorModels(
        IReadOnlyCollection<SubcontractorComparisonSubcontractorDetailsReportSubcontractorDto> comparisonSubcontractorDtos,
        IReadOnlyCollection<SubcontractorComparisonSubcontractorDetailsReportItemDto> comparisonItemDtos,
        ISet<Guid> selectedSubcontractorIds,
        Dictionary<string, ResourceForReportDto> resourcesByName,
        CostEstimateLineVisibility costEstimateLineVisibility,
        CostEstimateLineVisibility independentCostEstimateLineVisibility,
        int groupResourceDepth,
        int reportRateDecimals,
        bool showParentAndHeadingItems)
    {
        if (comparisonSubcontractorDtos.IsNullOrEmpty())
        {
            return [];
        }

        var comparisonSubcontractorModels = new List<SubcontractorComparisonSubcontractorDetailsReportModelSubcontractorModel>();

        // Item DTOs are looked up by ItemId; with none, the map is empty and CreateItemModels then
        // skips every item result.
        var comparisonItemDtosById = comparisonItemDtos.IsNullOrEmpty()
            ? new Dictionary<Guid, SubcontractorComparisonSubcontractorDetailsReportItemDto>()
            : comparisonItemDtos.ToDictionaryWithCapacity(
                comparisonItemDto => comparisonItemDto.ItemId
            );

        // Built from all subcontractors in the comparison, not only the selected ones, so a rate
        // taken from an unselected subcontractor still shows that subcontractor's name.
        var subcontractorNamesById = comparisonSubcontractorDtos.ToDictionaryWithCapacity(
            comparisonSubcontractorDto => comparisonSubcontractorDto.Id,
            comparisonSubcontractorDto => comparisonSubcontractorDto.Name
        );

        foreach (var comparisonSubcontractorDto in comparisonSubcontractorDtos)
        {
            if (!selectedSubcontractorIds.Contains(comparisonSubcontractorDto.Id))
            {
                continue;
            }

            // The excluded flag is passed down so that every row, including inserted heading rows,
            // carries the subcontractor's exclusion.
            var itemModels = CreateItemModels(
                comparisonSubcontractorDto.ItemResults,
                comparisonItemDtosById,
                subcontractorNamesById,
                resourcesByName,
                costEstimateLineVisibility,
                groupResourceDepth,
                reportRateDecimals,
                showParentAndHeadingItems,
                comparisonSubcontractorDto.IsExcluded);

            // Uses the same fixed arguments as the per-item cost estimate lines in
            // CreateItemModels, but with the independent line visibility and the
            // subcontractor-level items and mode.
            var independentCostEstimateLines = CostEstimatesReportModelFactory.CreateCostEstimateLineReportModels(
                comparisonSubcontractorDto.IndependentCostEstimateItems,
                0,
                comparisonSubcontractorDto.IndependentCostEstimateMode,
                false,
                null,
                resourcesByName,
                independentCostEstimateLineVisibility,
                false,
                false,
                groupResourceDepth,
                0,
                1.0M);

            // Total is null for a self-performing subcontractor; otherwise it adds the item
            // QuotedTotal values, for example 100 and 250 give 350. The ICE percentage total is a
            // plain sum, not an average, so items at 10 and 15 give 25.
            var comparisonSubcontractorModel = new SubcontractorComparisonSubcontractorDetailsReportModelSubcontractorModel
            {
                Name = comparisonSubcontractorDto.Name,
                Description = comparisonSubcontractorDto.Description,
                IsSelectedSubcontractor = comparisonSubcontractorDto.IsSelectedSubcontractor,
                Items = itemModels,
                Total = comparisonSubcontractorDto.IsSelfPerformingSubcontractor ? null : itemModels.Sum(item => item.QuotedTotal),
                IndependentCostEstimateItems = independentCostEstimateLines.ToArray(),
                IndependentCostEstimateMode = comparisonSubcontractorDto.IndependentCostEstimateMode,
                IndependentCostEstimateLabourTotal = independentCostEstimateLines.Sum(costEstimate => costEstimate.LabourTotal),
                IndependentCostEstimateMaterialTotal = independentCostEstimateLines.Sum(costEstimate => costEstimate.MaterialTotal),
                IndependentCostEstimatePlantTotal = independentCostEstimateLines.Sum(costEstimate => costEstimate.PlantTotal),
                IndependentCostEstimateOtherTotal = independentCostEstimateLines.Sum(costEstimate => costEstimate.OtherTotal),
                IndependentCostEstimateSubcontractTotal = independentCostEstimateLines.Sum(costEstimate => costEstimate.SubcontractTotal),
                TotalCostEstimateValue = itemModels.Sum(i => i.CostEstimateValue.GetValueOrDefault()),
                TotalSubcontractor = itemModels.Sum(i => i.SubcontractorTotal),
                TotalIndependentCostEstimatePercentage = comparisonSubcontractorDto.IsSelfPerformingSubcontractor ? null : itemModels.Where(i => i.IndependentCostEstimatePercentage.HasValue)
                    .Sum(i => i.IndependentCostEstimatePercentage),
                TotalIndependentCostEstimate = itemModels.Sum(i => i.IndependentCostEstimateValue.GetValueOrDefault()),
                TotalQuotedTotalIncludingIndependentValue = itemModels.Sum(i => i.QuotedTotalIncludingIndependentValue.GetValueOrDefault()),
                Comments = comparisonSubcontractorDto.Comments,
                IsExcluded = comparisonSubcontractorDto.IsExcluded
            };

            // Set after the initializer because it reads the five category totals assigned there;
            // for example labour 40, material 30, plant 20, other 5 and subcontract 5 give 100.
            comparisonSubcontractorModel.IndependentCostEstimateTotal = comparisonSubcontractorModel.IndependentCostEstimateLabourTotal
                + comparisonSubcontractorModel.IndependentCostEstimateMaterialTotal
                + comparisonSubcontractorModel.IndependentCostEstimatePlantTotal
                + comparisonSubcontractorModel.IndependentCostEstimateOtherTotal
                + comparisonSubcontractorModel.IndependentCostEstimateSubcontractTotal;
            comparisonSubcontractorModels.Add(comparisonSubcontractorModel);
        }

        return comparisonSubcontractorModels.ToArray();
    }

    private SubcontractorComparisonSubcontractorDetailsReportItemModel[] CreateItemModels(
        IReadOnlyCollection<SubcontractorComparisonSubcontractorDetailsReportItemResultsDto> subcontractorItemResults,
        Dictionary<Guid, SubcontractorComparisonSubcontractorDetailsReportItemDto> itemsById,
        Dictionary<Guid, string> subcontractorNamesById,
        Dictionary<string, ResourceForReportDto> resourcesByName,
        CostEstimateLineVisibility costEstimateLineVisibility,
        int groupResourceDepth,
        int reportRateDecimals,
        bool showParentAndHeadingItems,
        bool isSubcontractorExcluded)
    {
        if (subcontractorItemResults.IsNullOrEmpty())
        {
            return [];
        }

        // Ids of items this subcontractor has results for; an ancestor in this set shows as its
        // own real row, so no heading is made for it.
        var visibleItemIds = subcontractorItemResults.Select(x => x.CostScheduleItemId).ToHashSet();
        // Stops an ancestor shared by several items from being emitted more than once, because
        // HashSet.Add returns false when the id is already present.
        var emittedVirtualIds = new HashSet<Guid>();

        // Get all items and create a set of IDs of items that have a direct child item
        var scheduleItems = _directCostScheduleProvider.Items.ToList();
        var directItemIds = new HashSet<Guid>(
            scheduleItems
                .Select(item => item.Id)
                .Where(id => scheduleItems.Any(child =>
                    child.AncestryDepth > scheduleItems.First(s => s.Id == id).AncestryDepth &&
                    child.LineNumber > scheduleItems.First(s => s.Id == id).LineNumber &&
                    checked(child.AncestryDepth - 1) == scheduleItems.First(s => s.Id == id).AncestryDepth
                ))
        );

        // Use SubcontractorAncestryHelper to build virtual ancestry from schedule
        var itemToAncestorsMap = SubcontractorAncestryHelper.BuildVirtualAncestryFromSchedule(
            scheduleItems,
            directItemIds
        );

        var itemModels = new List<SubcontractorComparisonSubcontractorDetailsReportItemModel>(subcontractorItemResults.Count);
        foreach (var subcontractorItemResult in subcontractorItemResults)
        {
            // A result whose item is not among the comparison's items is dropped, along with any
            // heading rows it would have caused.
            if (!itemsById.TryGetValue(subcontractorItemResult.CostScheduleItemId, out var dto))
            {
                continue;
            }

            // Both stay empty in the row when there is no quoted rate or no matching resource
            // state.
            var quotedRate = string.Empty;
            var resourceState = string.Empty;

            if (subcontractorItemResult.QuotedRate.HasValue)
            {
                // Rounds to the report rate decimals before turning the rate into text, so the row
                // holds display text, not a number.
                quotedRate = subcontractorItemResult.QuotedRate.Value.RoundAndToString(reportRateDecimals);
            }

            // Stays 0 when parent and heading rows are turned off, so the item rows are then not
            // indented.
            var ancestorIndentLevel = 0;

            // Ancestor virtual rows (headings/parents) from this comparison
            if (showParentAndHeadingItems && itemToAncestorsMap.TryGetValue(dto.ItemId, out var ancestryInfo))
            {
                // Add parents (if not visible)
                foreach (var ancestor in ancestryInfo.Parents)
                {
                    // An ancestor becomes a heading only if it has no result row of its own and
                    // has not already been emitted for an earlier item.
                    if (!visibleItemIds.Contains(ancestor.Id) && emittedVirtualIds.Add(ancestor.Id))
                    {
                        // The heading's indent comes from the ancestor's own entry in the ancestry
                        // map, not from the item that led to it.
                        var virtualDepth = itemToAncestorsMap[ancestor.Id].Depth;

                        itemModels.Add(new SubcontractorComparisonSubcontractorDetailsReportItemModel
                        {
                            LineNumber = ancestor.LineNumber,
                            ItemNumber = ancestor.ItemNumber,
                            Description = ancestor.Description,
                            Quantity = ancestor.Quantity ?? 0m,
                            IsHeading = true,
                            IndentLevel = virtualDepth,
                            IsExcluded = isSubcontractorExcluded
                        });
                    }
                }

                // For visible items, set indentation based on depth
                ancestorIndentLevel = itemToAncestorsMap.TryGetValue(dto.ItemId, out var itemAncestryInfo)
                    ? itemAncestryInfo.Depth : 0;
            }

            // Built for each item from that item's cost estimate items and mode; the category sums
            // below are taken from these lines.
            var costEstimateLines = CostEstimatesReportModelFactory.CreateCostEstimateLineReportModels(
                subcontractorItemResult.CostEstimateItems,
                0,
                subcontractorItemResult.CostEstimateMode,
                false,
                null,
                resourcesByName,
                costEstimateLineVisibility,
                false,
                false,
                groupResourceDepth,
                0,
                1.0M);

            // Plugged resources are marked "(U)" and Confirmed ones "(P)"; any other state leaves
            // the marker empty.
            if (subcontractorItemResult.ResourceState is BaseResourceState.Plugged)
            {
                resourceState = "(U)";
            }
            else if (subcontractorItemResult.ResourceState is BaseResourceState.Confirmed)
            {
                resourceState = "(P)";
            }

            // RateSourceSubcontractorName falls back to "External Rate Source" when the rate
            // source id does not match any subcontractor of this comparison. Missing optional
            // amounts become their default values.
            itemModels.Add(new SubcontractorComparisonSubcontractorDetailsReportItemModel
            {
                LineNumber = dto?.LineNumber ?? 0,
                ItemNumber = dto?.ItemNumber ?? string.Empty,
                Description = dto?.Description ?? string.Empty,
                Quantity = subcontractorItemResult.Quantity,
                OverrideQuantity = subcontractorItemResult.OverrideQuantity,
                EstimatedQuantity = subcontractorItemResult.EstimatedQuantity,
                OverrideEstimatedQuantity = subcontractorItemResult.OverrideEstimatedQuantity,
                QuotedRate = quotedRate,
                ResourceStateDisplay = resourceState,
                RateSourceSubcontractorName = subcontractorNamesById.TryGetValue(
                    subcontractorItemResult.RateSourceSubcontractorId, out var name) ? name : "External Rate Source",
                QuotedTotal = subcontractorItemResult.QuotedTotalFactored.GetValueOrDefault(),
                IndependentCostEstimatePercentage = subcontractorItemResult.IndependentCostEstimatePercentage.GetValueOrDefault(),
                IndependentCostEstimateValue = subcontractorItemResult.IndependentCostEstimateTotal.GetValueOrDefault(),
                QuotedTotalIncludingIndependentValue = subcontractorItemResult.QuotedTotalIncludingIndependentValue.GetValueOrDefault(),
                CostEstimateValue = subcontractorItemResult.CostEstimateValue.GetValueOrDefault(),
                SubcontractorTotal = subcontractorItemResult.Total,
                CostEstimateItems = costEstimateLines.ToArray(),
                CostEstimateMode = subcontractorItemResult.CostEstimateMode,
                CostEstimateLabourTotal = costEstimateLines.Sum(costEstimate => costEstimate.LabourTotal),
                CostEstimateMaterialTotal = costEstimateLines.Sum(costEstimate => costEstimate.MaterialTotal),
                CostEstimatePlantTotal = costEstimateLines.Sum(costEstimate => costEstimate.PlantTotal),
                CostEstimateOtherTotal = costEstimateLines.Sum(costEstimate => costEstimate.OtherTotal),
                CostEstimateSubcontractTotal = costEstimateLines.Sum(costEstimate => costEstimate.SubcontractTotal),
                EffectiveFactor = subcontractorItemResult.EffectiveFactor,
                Comments = subcontractorItemResult.Comments,
                ResourceState = subcontractorItemResult.ResourceState,
                IndentLevel = ancestorIndentLevel,
                IsHeading = false,
                IsExcluded = isSubcontractorExcluded
            });
        }
        // Headings were added next to the items that caused them, so this sort by LineNumber sets
        // the final order. OrderBy is stable, so rows with equal line numbers keep the order they
        // were added in.
        return itemModels.OrderBy(i => i.LineNumber).ToArray();
    }
}
