/*
 * Finds text inside a project's subcontractor comparisons and returns it as flat search-result
 * DTOs. Both methods load the project's comparison aggregate through the same repository call.
 * Each walks every comparison and each of its subcontractors, looking only at subcontractors that
 * have a cost estimate. The first method matches cost estimate lines by description, formula and
 * tags; the second matches the estimate's managed defines by name, description, reference and
 * spreadsheet named reference. Each hit records its comparison, subcontractor, line or define, and
 * the field that matched, so one item can produce several results.
 */
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonsAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.Search;
using Calretec.ExpertEstimation.Enums.Search;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public partial class SearchQueryDomainService : DomainService, ISearchQueryDomainService
    {
        /// <summary>
        /// Builds three lazy queries, one per line field, and runs them only when they are copied
        /// into the result list. A line whose description and formula both contain the search text
        /// yields two results, one with Field Description and one with Field Formula.
        /// </summary>
        public SubcontractorComparisonIndependentCostEstimateSearchResultsDto SearchSubcontractorComparisonIndependentCostEstimates(
            Guid projectId,
            string searchString)
        {
            // All three queries below read from this one loaded aggregate instance.
            var subcontractorComparisons = _subcontractorComparisonRepository.GetForRead(projectId, false);

            // Flattens comparisons into (comparison, subcontractor) pairs so the comparison name
            // is still at hand when the DTO is built. Pairs whose subcontractor has no cost
            // estimate are dropped before SearchCostEstimateField is called on it.
            var descriptionResults = subcontractorComparisons.Comparisons.SelectMany(comp => comp.Subcontractors, (comp, subcontractor) => (comp, subcontractor))
                .Where(a => a.subcontractor.CostEstimate != null)
                .SelectMany(a => a.subcontractor.CostEstimate.SearchCostEstimateField(l => l.Description, searchString), (a, line) => new SubcontractorComparisonIndependentCostEstimateSearchResultDto
                {
                    Content = line.Description,
                    Field = SubcontractorComparisonIndependentCostEstimateSearchResultField.Description,
                    IndependentCostEstimateLineId = line.Id,
                    LineNumber = line.LineNumber,
                    SubcontractorId = a.subcontractor.Id,
                    SubcontractorComparisonName = a.comp.Name,
                    SubcontractorName = a.subcontractor.Name,
                });

            // Same walk as the description query, differing only in the field searched and
            // reported.
            var formulaResults = subcontractorComparisons.Comparisons.SelectMany(comp => comp.Subcontractors, (comp, subcontractor) => (comp, subcontractor))
                .Where(a => a.subcontractor.CostEstimate != null)
                .SelectMany(a => a.subcontractor.CostEstimate.SearchCostEstimateField(l => l.Formula, searchString), (a, line) => new SubcontractorComparisonIndependentCostEstimateSearchResultDto
                {
                    Content = line.Formula,
                    Field = SubcontractorComparisonIndependentCostEstimateSearchResultField.Formula,
                    IndependentCostEstimateLineId = line.Id,
                    LineNumber = line.LineNumber,
                    SubcontractorId = a.subcontractor.Id,
                    SubcontractorComparisonName = a.comp.Name,
                    SubcontractorName = a.subcontractor.Name,
                });

            // Same walk again, this time for the tags field.
            var tagsResults = subcontractorComparisons.Comparisons.SelectMany(comp => comp.Subcontractors, (comp, subcontractor) => (comp, subcontractor))
                .Where(a => a.subcontractor.CostEstimate != null)
                .SelectMany(a => a.subcontractor.CostEstimate.SearchCostEstimateField(l => l.Tags, searchString), (a, line) => new SubcontractorComparisonIndependentCostEstimateSearchResultDto
                {
                    Content = line.Tags,
                    Field = SubcontractorComparisonIndependentCostEstimateSearchResultField.Tags,
                    IndependentCostEstimateLineId = line.Id,
                    LineNumber = line.LineNumber,
                    SubcontractorId = a.subcontractor.Id,
                    SubcontractorComparisonName = a.comp.Name,
                    SubcontractorName = a.subcontractor.Name,
                });

            // The queries are enumerated here, in this order, so the list holds all description
            // hits, then all formula hits, then all tag hits. Each AddRange walks the whole
            // aggregate again. Within a group, order follows comparison, then subcontractor, then
            // the order SearchCostEstimateField yields.
            var results = new List<SubcontractorComparisonIndependentCostEstimateSearchResultDto>();
            results.AddRange(descriptionResults);
            results.AddRange(formulaResults);
            results.AddRange(tagsResults);

            // Results is never null; with no matches it is an empty list.
            return new SubcontractorComparisonIndependentCostEstimateSearchResultsDto
            {
                Results = results
            };
        }

        /// <summary>
        /// Uses nested loops and tests four define fields one after another, so a single define can
        /// produce up to four results.
        /// </summary>
        public SubcontractorComparisonIndependentCostEstimatesManagedDefinesSearchResultsDto SearchSubcontractorComparisonIndependentCostEstimatesManagedDefines(
            Guid projectId,
            string searchString)
        {
            var com = _subcontractorComparisonRepository.GetForRead(projectId, false);

            // Keeps only comparisons in which at least one subcontractor has an estimate with a
            // non-empty define list; comparisons with none are skipped entirely.
            var subcontractorComparisons = com.Comparisons.Where(comp => comp.Subcontractors.Any(i => i.CostEstimate != null && !i.CostEstimate.ManagedDefines.Defines.IsNullOrEmpty())).ToArray();

            var results = new List<SubcontractorComparisonIndependentCostEstimatesManagedDefinesSearchResultDto>();
            foreach (var comp in subcontractorComparisons)
            {
                foreach (var subcontractor in comp.Subcontractors)
                {
                    // Still needed after the filter above, because a comparison passes if any one
                    // subcontractor qualifies, while its other subcontractors may have no estimate
                    // or no defines.
                    if (subcontractor.CostEstimate == null || subcontractor.CostEstimate.ManagedDefines.Defines.IsNullOrEmpty())
                    {
                        continue;
                    }

                    var managedDefines = subcontractor.CostEstimate.ManagedDefines.Defines;
                    foreach (var managedDefine in managedDefines)
                    {
                        // Each field test is independent rather than else-if, so per define the
                        // results come out in the order name, description, reference, named cell.
                        // For example, a define whose name and reference both contain the search
                        // text gives two results, Field Name then Field Reference.
                        if (managedDefine.Name.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase))
                        {
                            // ManagedDefineName is always the define's name, whichever field
                            // matched, so the caller can tell which define a description or
                            // reference hit belongs to; Content holds the matched text itself.
                            results.Add(new SubcontractorComparisonIndependentCostEstimatesManagedDefinesSearchResultDto
                            {
                                Content = managedDefine.Name,
                                CostEstimateId = subcontractor.CostEstimate.Id,
                                Field = SubcontractorIndependentCostEstimateManagedDefinesSearchResultsField.Name,
                                ManagedDefineName = managedDefine.Name,
                                SubcontractorComparisonId = comp.Id,
                                SubcontractorComparisonName = comp.Name,
                                SubcontractorId = subcontractor.Id,
                                SubcontractorName = subcontractor.Name
                            });
                        }
                        if (managedDefine.Description.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase))
                        {
                            results.Add(new SubcontractorComparisonIndependentCostEstimatesManagedDefinesSearchResultDto
                            {
                                Content = managedDefine.Description,
                                CostEstimateId = subcontractor.CostEstimate.Id,
                                Field = SubcontractorIndependentCostEstimateManagedDefinesSearchResultsField.Description,
                                ManagedDefineName = managedDefine.Name,
                                SubcontractorComparisonId = comp.Id,
                                SubcontractorComparisonName = comp.Name,
                                SubcontractorId = subcontractor.Id,
                                SubcontractorName = subcontractor.Name
                            });
                        }
                        if (managedDefine.Reference.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase))
                        {
                            results.Add(new SubcontractorComparisonIndependentCostEstimatesManagedDefinesSearchResultDto
                            {
                                Content = managedDefine.Reference,
                                CostEstimateId = subcontractor.CostEstimate.Id,
                                Field = SubcontractorIndependentCostEstimateManagedDefinesSearchResultsField.Reference,
                                ManagedDefineName = managedDefine.Name,
                                SubcontractorComparisonId = comp.Id,
                                SubcontractorComparisonName = comp.Name,
                                SubcontractorId = subcontractor.Id,
                                SubcontractorName = subcontractor.Name
                            });
                        }
                        // The spreadsheet named reference is reported under the NamedCell field
                        // value.
                        if (managedDefine.SpreadsheetNamedReference.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase))
                        {
                            results.Add(new SubcontractorComparisonIndependentCostEstimatesManagedDefinesSearchResultDto
                            {
                                Content = managedDefine.SpreadsheetNamedReference,
                                CostEstimateId = subcontractor.CostEstimate.Id,
                                Field = SubcontractorIndependentCostEstimateManagedDefinesSearchResultsField.NamedCell,
                                ManagedDefineName = managedDefine.Name,
                                SubcontractorComparisonId = comp.Id,
                                SubcontractorComparisonName = comp.Name,
                                SubcontractorId = subcontractor.Id,
                                SubcontractorName = subcontractor.Name
                            });
                        }
                    }
                }
            }

            // As with the line search, an empty list rather than null is returned when nothing
            // matches.
            return new SubcontractorComparisonIndependentCostEstimatesManagedDefinesSearchResultsDto
            {
                Results = results
            };
        }
    }
}
