/*
 * Searches the description, formula and tags of every cost estimate line under a project's
 * subcontractor comparisons and returns one result per matching field. It loads the comparisons
 * and the direct cost schedule, then builds a lookup from cost schedule item id to line number so
 * each hit can show where its item sits in that schedule. The same nested walk from comparison to
 * subcontractor to item to line is run three times, once per field, and the three result lists are
 * joined in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonsAggregate;
using Calretec.ExpertEstimation.Dtos.Search;
using Calretec.ExpertEstimation.Enums.Search;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Query;

public partial class SearchQueryDomainService
{
    /// <summary>
    /// Matching is case-insensitive under the invariant culture, and a single line can yield up to
    /// three results. For example, a line with description "Concrete pour" and tags "concrete",
    /// searched for "concrete", gives a Description result and then a Tags result.
    /// </summary>
    public SubcontractorComparisonItemCostEstimateSearchResultsDto
        SearchSubcontractorComparisonItemCostEstimates(Guid projectId, string searchString)
    {
        SubcontractorComparisons subcontractorComparisons =
            _subcontractorComparisonRepository.GetForRead(projectId, false);

        // Builds the id-to-line-number map once, so each hit is resolved by a dictionary lookup
        // instead of a scan of the schedule items.
        var costScheduleItemLineNumbersById = _directCostScheduleRepository.GetForRead(projectId, false).ItemsById.Values
            .ToDictionaryWithCapacity(i => i.Id, i => i.LineNumber);

        // Items with no cost estimate, or with one that has no lines, are filtered out here before
        // their lines are read. The same filter appears in the formula and tags queries.
        IEnumerable<SubcontractorComparisonItemCostEstimateSearchResultDto> lineDescriptionResults =
            (from comparison in subcontractorComparisons.Comparisons
                from subcontractor in comparison.Subcontractors
                from item in subcontractor.Items
                where item.CostEstimate != null && item.CostEstimate.Lines.Any()
                from line in item.CostEstimate.Lines
                where line.Description.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase)
                select new SubcontractorComparisonItemCostEstimateSearchResultDto
                {
                    // Content carries the matched field's full text, and Field records which of
                    // the three fields matched. An item whose cost schedule item id is not in the
                    // map gets ItemLineNumber 0.
                    Content = line.Description,
                    Field = SubcontractorComparisonItemCostEstimateSearchResultField.Description,
                    ItemCostEstimateLineId = line.Id,
                    LineNumber = line.LineNumber,
                    ItemId = item.Id,
                    ItemLineNumber = costScheduleItemLineNumbersById.TryGetValue(item.CostScheduleItemId, out var itemLineNumber)
                        ? itemLineNumber
                        : 0,
                    SubcontractorComparisonName = comparison.Name,
                    SubcontractorName = subcontractor.Name
                }).ToList();

        // Same walk and shape as the description query, but matching on Formula, with a lookup
        // that also falls back to 0.
        IEnumerable<SubcontractorComparisonItemCostEstimateSearchResultDto> formulaResults =
            (from comparison in subcontractorComparisons.Comparisons
                from subcontractor in comparison.Subcontractors
                from item in subcontractor.Items
                where item.CostEstimate != null && item.CostEstimate.Lines.Any()
                from line in item.CostEstimate.Lines
                where line.Formula.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase)
                select new SubcontractorComparisonItemCostEstimateSearchResultDto
                {
                    Content = line.Formula,
                    Field = SubcontractorComparisonItemCostEstimateSearchResultField.Formula,
                    ItemCostEstimateLineId = line.Id,
                    LineNumber = line.LineNumber,
                    ItemId = item.Id,
                    ItemLineNumber = costScheduleItemLineNumbersById.ContainsKey(item.CostScheduleItemId)
                        ? costScheduleItemLineNumbersById[item.CostScheduleItemId]
                        : 0,
                    SubcontractorComparisonName = comparison.Name,
                    SubcontractorName = subcontractor.Name
                }).ToList();

        // Same walk as above, matching on Tags.
        IEnumerable<SubcontractorComparisonItemCostEstimateSearchResultDto> tagsResults =
            (from comparison in subcontractorComparisons.Comparisons
                from subcontractor in comparison.Subcontractors
                from item in subcontractor.Items
                where item.CostEstimate != null && item.CostEstimate.Lines.Any()
                from line in item.CostEstimate.Lines
                where line.Tags.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase)
                select new SubcontractorComparisonItemCostEstimateSearchResultDto
                {
                    Content = line.Tags,
                    Field = SubcontractorComparisonItemCostEstimateSearchResultField.Tags,
                    ItemCostEstimateLineId = line.Id,
                    LineNumber = line.LineNumber,
                    ItemId = item.Id,
                    ItemLineNumber = costScheduleItemLineNumbersById.ContainsKey(item.CostScheduleItemId)
                        ? costScheduleItemLineNumbersById[item.CostScheduleItemId]
                        : 0,
                    SubcontractorComparisonName = comparison.Name,
                    SubcontractorName = subcontractor.Name
                }).ToList();

        // All description hits come first, then formula hits, then tags hits. Within each group,
        // results follow comparison, subcontractor, item and line order, with no further sorting.
        var results = new List<SubcontractorComparisonItemCostEstimateSearchResultDto>();
        results.AddRange(lineDescriptionResults);
        results.AddRange(formulaResults);
        results.AddRange(tagsResults);

        return new SubcontractorComparisonItemCostEstimateSearchResultsDto
        {
            Results = results
        };
    }
}
