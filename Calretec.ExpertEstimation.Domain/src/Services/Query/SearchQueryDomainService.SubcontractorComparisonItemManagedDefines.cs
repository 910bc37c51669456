/*
 * Searches the managed defines on subcontractor item cost estimates within one project for a text
 * string, and returns every matching field as a flat list of results. The project's subcontractor
 * comparisons are read through the repository and narrowed to comparisons that have at least one
 * item with defines. The code then walks them comparison by subcontractor by item by define. Each
 * define is tested on four text fields separately, and each match becomes its own result row. That
 * row carries the identifiers of the comparison, subcontractor, item and define it came from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.Search;
using Calretec.ExpertEstimation.Enums.Search;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public partial class SearchQueryDomainService : DomainService, ISearchQueryDomainService
    {
        /// <summary>
        /// Results keep the loop order: comparison, subcontractor, item and define, then fields in
        /// the order Name, Description, Reference and spreadsheet named reference. Rows are not
        /// deduplicated, so a define that matches on three fields yields three rows. Those rows
        /// share ManagedDefineName and differ in Field and Content.
        /// </summary>
        public SubcontractorComparisonItemCostEstimatesManagedDefinesSearchResultsDto SearchSubcontractorComparisonItemCostEstimatesManagedDefines(Guid projectId, string searchString)
        {
            // The repository is cast to the serial write-access interface to reach GetForRead for
            // the project. A comparison is kept if any subcontractor has any item whose defines
            // are not null or empty. The filter only drops whole comparisons, so the loops below
            // still visit subcontractors and items without defines. ToArray materialises the kept
            // comparisons once, before the loops run.
            var comparisonsWithCostEstimatesWithManagedDefines =
             ((ISerialWriteAccessRepository<Domain.Entities.SubcontractorComparisonsAggregate.SubcontractorComparisons>)_subcontractorComparisonRepository)
                .GetForRead(projectId)
                .Comparisons
                .Where(comparison => comparison.Subcontractors.Any(subby =>
                    subby.Items
                        .Any(item => !item.CostEstimate.ManagedDefines.Defines.IsNullOrEmpty())))
            .ToArray();

            // Collects rows from all levels. It stays empty rather than null when nothing matches,
            // so the returned Results is never null.
            var foundManagedDefines = new List<SubcontractorComparisonItemCostEstimatesManagedDefinesSearchResultDto>();
            foreach (var comparison in comparisonsWithCostEstimatesWithManagedDefines)
            {
                foreach (var subby in comparison.Subcontractors)
                {
                    foreach (var item in subby.Items)
                    {
                        // Each define yields between zero and four rows, one for each field on
                        // which SearchWithin reports a match.
                        foreach (var managedDefine in item.CostEstimate.ManagedDefines.Defines)
                        {
                            // Content holds the matched text. ManagedDefineName always carries the
                            // define's name, so a hit on the description or reference can still be
                            // tied to its define.
                            if (managedDefine.Name.SearchWithin(searchString))
                                foundManagedDefines.Add(new SubcontractorComparisonItemCostEstimatesManagedDefinesSearchResultDto()
                                {
                                    Content = managedDefine.Name,
                                    CostEstimateId = subby.CostEstimate.Id,
                                    Field = SubcontractorItemCostEstimateManagedDefinesSearchResultField.Name,
                                    ManagedDefineName = managedDefine.Name,
                                    ItemId = item.SubcontractorComparisonItemId,
                                    SubcontractorComparisonName = comparison.Name,
                                    SubcontractorId = subby.Id,
                                    SubcontractorName = subby.Name
                                });
                            // This check runs independently of the Name check, so a search string
                            // found in both fields produces two rows.
                            if (managedDefine.Description.SearchWithin(searchString))
                                foundManagedDefines.Add(new SubcontractorComparisonItemCostEstimatesManagedDefinesSearchResultDto()
                                {
                                    Content = managedDefine.Description,
                                    CostEstimateId = subby.CostEstimate.Id,
                                    Field = SubcontractorItemCostEstimateManagedDefinesSearchResultField.Description,
                                    ManagedDefineName = managedDefine.Name,
                                    ItemId = item.SubcontractorComparisonItemId,
                                    SubcontractorComparisonName = comparison.Name,
                                    SubcontractorId = subby.Id,
                                    SubcontractorName = subby.Name
                                });
                            // In every row, CostEstimateId comes from the subcontractor's cost
                            // estimate, and ItemId from the item's SubcontractorComparisonItemId.
                            if (managedDefine.Reference.SearchWithin(searchString))
                                foundManagedDefines.Add(new SubcontractorComparisonItemCostEstimatesManagedDefinesSearchResultDto()
                                {
                                    Content = managedDefine.Reference,
                                    CostEstimateId = subby.CostEstimate.Id,
                                    Field = SubcontractorItemCostEstimateManagedDefinesSearchResultField.Reference,
                                    ManagedDefineName = managedDefine.Name,
                                    ItemId = item.SubcontractorComparisonItemId,
                                    SubcontractorComparisonName = comparison.Name,
                                    SubcontractorId = subby.Id,
                                    SubcontractorName = subby.Name
                                });
                            // Matches on the spreadsheet named reference are reported with the
                            // NamedCell field kind.
                            if (managedDefine.SpreadsheetNamedReference.SearchWithin(searchString))
                                foundManagedDefines.Add(new SubcontractorComparisonItemCostEstimatesManagedDefinesSearchResultDto
                                {
                                    Content = managedDefine.SpreadsheetNamedReference,
                                    CostEstimateId = subby.CostEstimate.Id,
                                    Field = SubcontractorItemCostEstimateManagedDefinesSearchResultField.NamedCell,
                                    ManagedDefineName = managedDefine.Name,
                                    ItemId = item.SubcontractorComparisonItemId,
                                    SubcontractorComparisonName = comparison.Name,
                                    SubcontractorId = subby.Id,
                                    SubcontractorName = subby.Name
                                });
                        }
                    }
                }
            }

            // Wraps the flat list as it is, with no sorting or paging applied.
            return new SubcontractorComparisonItemCostEstimatesManagedDefinesSearchResultsDto
            {
                Results = foundManagedDefines
            };
        }
    }
}
