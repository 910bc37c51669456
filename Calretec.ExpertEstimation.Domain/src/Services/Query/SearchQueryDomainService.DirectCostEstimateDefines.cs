/*
 * Searches a project's direct cost schedule for text in the question defines and managed defines
 * attached to each line's cost estimate, returning one result per matching field. Both methods
 * load the schedule from _directCostScheduleRepository and the estimates keyed by id from
 * _directCostEstimatesQueryDomainService. They then keep only lines that have a Quantity and whose
 * estimate is present and has defines, and test each define's text fields against the search
 * string with an invariant-culture, case-insensitive comparison. Each result records the matched
 * text, the line's id and line number, the define's name and which field matched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.Search;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using DirectCostCostEstimateQuestionDefinesSearchResultField = Calretec.ExpertEstimation.Enums.Search.DirectCostCostEstimateQuestionDefinesSearchResultField;
using DirectCostCostEstimateManagedDefinesSearchResultField = Calretec.ExpertEstimation.Enums.Search.DirectCostEstimateManagedDefinesSearchResultField;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public partial class SearchQueryDomainService : DomainService, ISearchQueryDomainService
    {
        /// <summary>
        /// Builds the results in two passes over the same filtered lines, so every Name match comes
        /// before every Question match rather than being grouped by line. For example, a define
        /// whose Name and Question both match yields two results, one with Field Name and one with
        /// Field Question, and both carry the define's Name in QuestionDefineName.
        /// </summary>
        public DirectCostCostEstimatesQuestionDefinesSearchResultsDto SearchDirectCostCostEstimatesQuestionDefines(Guid projectId, string searchString)
        {
            var directCostSchedule = _directCostScheduleRepository.GetForRead(projectId);

            var costEstimatesById = _directCostEstimatesQueryDomainService.GetCostEstimatesById(projectId);

            // Lines without a Quantity are skipped. The ContainsKey test runs before the indexer,
            // so the lookups here and in the later projections never ask for a missing estimate.
            // ToArray materialises the filter once so both queries below reuse it.
            var filteredItems = directCostSchedule.ItemsById.Values
                .Where(i => i.Quantity.HasValue && costEstimatesById.ContainsKey(i.CostEstimateId) &&
                            !costEstimatesById[i.CostEstimateId].QuestionDefines.Defines.IsNullOrEmpty())
                .ToArray();

            // Pairs each line with every question define of its estimate and keeps the pairs whose
            // Name matches. The query is lazy and is evaluated only when AddRange enumerates it.
            var runtimeNameMatches =
                filteredItems
                    .SelectMany(item => costEstimatesById[item.CostEstimateId].QuestionDefines.Defines,
                        (item, define) => new {item, define})
                    .Where(a => a.define.Name.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase))
                    .Select(a => new DirectCostCostEstimatesQuestionDefinesSearchResultDto
                    {
                        Content = a.define.Name,
                        CostScheduleItemId = a.item.Id,
                        CostScheduleLineNumber = a.item.LineNumber,
                        QuestionDefineName = a.define.Name,
                        Field = DirectCostCostEstimateQuestionDefinesSearchResultField.Name
                    });

            // Same pairing as above but tests the define's Question text, so Content holds the
            // question while QuestionDefineName still identifies the define by Name.
            var questionMatches =
                filteredItems
                    .SelectMany(item => costEstimatesById[item.CostEstimateId].QuestionDefines.Defines,
                        (item, define) => new {item, define})
                    .Where(
                        a => a.define.Question.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase))
                    .Select(a => new DirectCostCostEstimatesQuestionDefinesSearchResultDto
                    {
                        Content = a.define.Question,
                        CostScheduleItemId = a.item.Id,
                        CostScheduleLineNumber = a.item.LineNumber,
                        QuestionDefineName = a.define.Name,
                        Field = DirectCostCostEstimateQuestionDefinesSearchResultField.Question
                    });

            var results = new List<DirectCostCostEstimatesQuestionDefinesSearchResultDto>();
            // The order of these two AddRange calls fixes the order of the returned results.
            results.AddRange(runtimeNameMatches);
            results.AddRange(questionMatches);

            var searchResultsDto = new DirectCostCostEstimatesQuestionDefinesSearchResultsDto
            {
                Results = results
            };

            return searchResultsDto;
        }

        /// <summary>
        /// Unlike the question search, this walks each line and define once and checks four fields
        /// in turn. Results are therefore grouped per define in the order Name, Description,
        /// Reference, NamedCell.
        /// </summary>
        public DirectCostCostEstimatesManagedDefinesSearchResultsDto SearchDirectCostCostEstimatesManagedDefines(
            Guid projectId, string searchString)
        {
            var directCostSchedule = _directCostScheduleRepository.GetForRead(projectId);

            var costEstimatesById = _directCostEstimatesQueryDomainService.GetCostEstimatesById(projectId);

            var filteredItems = directCostSchedule.ItemsById.Values
                .Where(i => i.Quantity.HasValue && costEstimatesById.ContainsKey(i.CostEstimateId) &&
                            !costEstimatesById[i.CostEstimateId].ManagedDefines.Defines.IsNullOrEmpty())
                .ToArray();

            var matches = new List<DirectCostCostEstimatesManagedDefinesSearchResultDto>();

            // The four checks are independent, so a single define can add up to four results, one
            // per matching field.
            filteredItems.ForEach(i =>
            {
                foreach (var define in costEstimatesById[i.CostEstimateId].ManagedDefines.Defines)
                {
                    if (define.Name.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase))
                    {
                        matches.Add(new DirectCostCostEstimatesManagedDefinesSearchResultDto
                        {
                            Content = define.Name,
                            CostScheduleItemId = i.Id,
                            CostScheduleLineNumber = i.LineNumber,
                            ManagedDefineName = define.Name,
                            Field = DirectCostCostEstimateManagedDefinesSearchResultField.Name
                        });
                    }

                    // Content carries the matched Description, while ManagedDefineName stays the
                    // define's Name so the result can still be tied to its define.
                    if (define.Description.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase))
                    {
                        matches.Add(new DirectCostCostEstimatesManagedDefinesSearchResultDto
                        {
                            Content = define.Description,
                            CostScheduleItemId = i.Id,
                            CostScheduleLineNumber = i.LineNumber,
                            ManagedDefineName = define.Name,
                            Field = DirectCostCostEstimateManagedDefinesSearchResultField.Description
                        });
                    }

                    // Same pattern for the define's Reference text.
                    if (define.Reference.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase))
                    {
                        matches.Add(new DirectCostCostEstimatesManagedDefinesSearchResultDto
                        {
                            Content = define.Reference,
                            CostScheduleItemId = i.Id,
                            CostScheduleLineNumber = i.LineNumber,
                            ManagedDefineName = define.Name,
                            Field = DirectCostCostEstimateManagedDefinesSearchResultField.Reference
                        });
                    }

                    // A match in SpreadsheetNamedReference is reported with the NamedCell field
                    // value.
                    if (define.SpreadsheetNamedReference.SearchWithin(searchString,
                        StringComparison.InvariantCultureIgnoreCase))
                    {
                        matches.Add(new DirectCostCostEstimatesManagedDefinesSearchResultDto
                        {
                            Content = define.SpreadsheetNamedReference,
                            CostScheduleItemId = i.Id,
                            CostScheduleLineNumber = i.LineNumber,
                            ManagedDefineName = define.Name,
                            Field = DirectCostCostEstimateManagedDefinesSearchResultField.NamedCell
                        });
                    }
                }
            });

            var searchResultsDto = new DirectCostCostEstimatesManagedDefinesSearchResultsDto
            {
                Results = matches
            };

            return searchResultsDto;
        }
    }
}
