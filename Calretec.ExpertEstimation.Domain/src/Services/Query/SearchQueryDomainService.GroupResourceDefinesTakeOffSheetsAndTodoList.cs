using System;
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate;
using Calretec.ExpertEstimation.Domain.Entities.TodoListAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.Search;
using Calretec.ExpertEstimation.Enums.Search;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public partial class SearchQueryDomainService : DomainService, ISearchQueryDomainService
    {
        #region searching overview

        /// <summary>
        /// Collects matches from the managed defines of every group resource in the project's
        /// resource schedule. Results follow resource order, then define order, and within one
        /// define the field order is Name, Description, Reference, NamedCell. For example, a define
        /// named "Wall" with description "Wall area", searched with "wall", yields two results: one
        /// with Field Name and one with Field Description.
        /// </summary>
        public GroupResourceCostEstimatesManagedDefinesSearchResultsDto SearchGroupResourceCostEstimatesManagedDefines(
            Guid projectId, string searchString)
        {
            // search in defines
            var groupResources = _resourceScheduleRepository.GetForRead(projectId, false).GetResourcesOfType<IGroupResource>().Where(i => i.CostEstimate.ManagedDefines.Defines.Any()).ToArray();


            // Filled from inside the ForEach lambda, so the match order is the enumeration order
            // of the resources and their defines.
            var matches = new List<GroupResourceCostEstimatesManagedDefinesSearchResultDto>();

            groupResources.ForEach(r =>
            {
                foreach (var managedDefine in r.CostEstimate.ManagedDefines.Defines)
                {
                    // The four field checks are separate ifs, not else-ifs, so a single define can
                    // add up to four results.
                    if (managedDefine.Name.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase))
                    {
                        // ManagedDefineName is always the define's Name, even when the match was
                        // in another field, so a caller can identify the define from any result.
                        matches.Add(new GroupResourceCostEstimatesManagedDefinesSearchResultDto()
                        {
                            Content = managedDefine.Name,
                            ResourceId = r.Id,
                            ManagedDefineName = managedDefine.Name,
                            CostEstimateId = r.CostEstimate.Id,
                            Field =
                                GroupResourceCostEstimateManagedDefinesSearchResultField
                                    .Name
                        });
                    }
                    if (managedDefine.Description.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase))
                    {
                        matches.Add(new GroupResourceCostEstimatesManagedDefinesSearchResultDto()
                        {
                            Content = managedDefine.Description,
                            ResourceId = r.Id,
                            ManagedDefineName = managedDefine.Name,
                            CostEstimateId = r.CostEstimate.Id,
                            Field =
                                GroupResourceCostEstimateManagedDefinesSearchResultField
                                    .Description
                        });
                    }
                    if (managedDefine.Reference.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase))
                    {
                        matches.Add(new GroupResourceCostEstimatesManagedDefinesSearchResultDto()
                        {
                            Content = managedDefine.Reference,
                            ResourceId = r.Id,
                            ManagedDefineName = managedDefine.Name,
                            CostEstimateId = r.CostEstimate.Id,
                            Field = GroupResourceCostEstimateManagedDefinesSearchResultField.Reference
                        });
                    }
                    // SpreadsheetNamedReference matches are reported with the field value
                    // NamedCell, not a value named after the property.
                    if (managedDefine.SpreadsheetNamedReference.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase))
                    {
                        matches.Add(new GroupResourceCostEstimatesManagedDefinesSearchResultDto()
                        {
                            Content = managedDefine.SpreadsheetNamedReference,
                            ResourceId = r.Id,
                            CostEstimateId = r.CostEstimate.Id,
                            ManagedDefineName = managedDefine.Name,
                            Field =
                                GroupResourceCostEstimateManagedDefinesSearchResultField.NamedCell
                        });
                    }
                }
            });

            // The result list may be empty when no define field matches or no group resource has
            // defines.
            return new GroupResourceCostEstimatesManagedDefinesSearchResultsDto()
            {
                Results = matches
            };

        }

        public TakeOffCalculationSheetsSearchResultsDto SearchTakeOffCalculationSheets(Guid projectId,
            string searchString)
        {
            // Sets without any take-off lines are dropped up front, so they never produce
            // dictionary entries below.
            var takeOffSets = _takeOffSetRepository.GetForRead(projectId, false).Items.Where(i => i.TakeOff.Lines.Any()).ToArray();

            // Maps each set to its lines whose Comment matches. The same set object is the key in
            // all three maps, so each map holds one entry per remaining set.
            IEnumerable<KeyValuePair<ITakeOffSet, IEnumerable<ITakeOffLine>>> searcheExpression1 =
                takeOffSets.ToDictionaryWithCapacity(i => i, i => i.TakeOff.Lines.Where(l => l.Comment.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase)));

            // Keeps only the sets that have at least one matching line, so sets with no hits add
            // nothing in the loop below.
            searcheExpression1 = searcheExpression1.Where(i => i.Value.Any());

            IEnumerable<KeyValuePair<ITakeOffSet, IEnumerable<ITakeOffLine>>> searcheExpression2 =
                takeOffSets.ToDictionaryWithCapacity(i => i, i => i.TakeOff.Lines.Where(l => l.Formula.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase)));

            searcheExpression2 = searcheExpression2.Where(i => i.Value.Any());

            IEnumerable<KeyValuePair<ITakeOffSet, IEnumerable<ITakeOffLine>>> searcheExpression3 =
                takeOffSets.ToDictionaryWithCapacity(i => i, i => i.TakeOff.Lines.Where(l => l.Define.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase)));

            searcheExpression3 = searcheExpression3.Where(i => i.Value.Any());

            var results = new List<TakeOffCalculationSheetsSearchResultDto>();

            // Each result carries both the line's Id and its LineNumber, plus the owning set's Id
            // and Name.
            searcheExpression1.ForEach(kvp =>
            {
                results.AddRange(kvp.Value.Select(i => new TakeOffCalculationSheetsSearchResultDto()
                {
                    CalculationSheetLineId = i.Id,
                    CalculationSheetLineNumber = i.LineNumber,
                    Content = i.Comment,
                    Field = TakeOffCalculationSheetSearchResultField.Comment,
                    TakeOffSetId = kvp.Key.Id,
                    TakeOffSetName = kvp.Key.Name
                }));
            });

            // Formula matches are appended only after all Comment matches for every set.
            searcheExpression2.ForEach(kvp =>
            {
                results.AddRange(kvp.Value.Select(i => new TakeOffCalculationSheetsSearchResultDto()
                {
                    CalculationSheetLineId = i.Id,
                    CalculationSheetLineNumber = i.LineNumber,
                    Content = i.Formula,
                    Field = TakeOffCalculationSheetSearchResultField.Formula,
                    TakeOffSetId = kvp.Key.Id,
                    TakeOffSetName = kvp.Key.Name
                }));
            });

            // Define matches come last, giving the results their field-grouped order.
            searcheExpression3.ForEach(kvp =>
            {
                results.AddRange(kvp.Value.Select(i => new TakeOffCalculationSheetsSearchResultDto()
                {
                    CalculationSheetLineId = i.Id,
                    CalculationSheetLineNumber = i.LineNumber,
                    Content = i.Define,
                    Field = TakeOffCalculationSheetSearchResultField.Define,
                    TakeOffSetId = kvp.Key.Id,
                    TakeOffSetName = kvp.Key.Name
                }));
            });

            return new TakeOffCalculationSheetsSearchResultsDto()
            {
                Results = results
            };
        }

        public TodoListSearchResultsDto SearchTodoList(Guid projectId, string searchString)
        {
            var todoList = _todoListRepository.GetForRead(projectId, false);

            // These LINQ Where queries are deferred. The items are filtered only when AddRange
            // enumerates each query below.
            var descriptionMatches = todoList.Items.Where(t => t.Description.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase));

            var enteredByMatches = todoList.Items.Where(t => t.EnteredBy.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase));

            var responsibilityMatches = todoList.Items.Where(t => t.Responsibility.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase));

            var commentMatches = todoList.Items.Where(t => t.Comment.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase));


            List<TodoListSearchResultDto> results = new List<TodoListSearchResultDto>();

            // Each AddRange appends one field's matches after the previous field's, which fixes
            // the field-grouped order of the results.
            results.AddRange(descriptionMatches.Select(i => new TodoListSearchResultDto()
            {
                Content = i.Description,
                Field = ToDoListSearchResultField.Description,
                TodoListItemId = i.Id
            }));
            results.AddRange(enteredByMatches.Select(i => new TodoListSearchResultDto()
            {
                Content = i.EnteredBy,
                Field = ToDoListSearchResultField.EnteredBy,
                TodoListItemId = i.Id
            }));
            results.AddRange(responsibilityMatches.Select(i => new TodoListSearchResultDto()
            {
                Content = i.Responsibility,
                Field = ToDoListSearchResultField.Responsibility,
                TodoListItemId = i.Id
            }));
            results.AddRange(commentMatches.Select(i => new TodoListSearchResultDto()
            {
                Content = i.Comment,
                Field = ToDoListSearchResultField.Comment,
                TodoListItemId = i.Id
            }));

            // Results may be empty when no item field matches the search string.
            return new TodoListSearchResultsDto()
            {
                Results = results
            };
        }
        #endregion
    }
}
