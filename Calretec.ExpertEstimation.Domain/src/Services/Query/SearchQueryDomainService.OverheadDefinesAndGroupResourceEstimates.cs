/*
 * Runs three text searches over one project's estimating data and returns each hit as a result DTO
 * that records the matched text, which field it came from and where it lives. Each search loads a
 * read-only aggregate from a repository, keeps only the entries that have something to search, and
 * then tests several text fields of each entry against the search string. One entry can produce
 * several results when more than one of its fields matches. The first search covers managed
 * defines of overhead cost estimates reached through schedule items, the second covers lines of
 * group resource cost estimates, and the third covers question defines of those estimates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.Search;
using Calretec.ExpertEstimation.Enums.Search;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
  public partial class SearchQueryDomainService : DomainService, ISearchQueryDomainService
  {
    /// <summary>
    /// Searches the name, description, reference and spreadsheet named reference of every managed
    /// define on cost estimates that are linked to overhead schedule items, ignoring case under the
    /// invariant culture.
    /// </summary>
    public OverheadCostCostEstimatesManagedDefinesSearchResultsDto SearchOverheadCostCostEstimatesManagedDefines(
      Guid projectId,
      string searchString)
    {
      // Both lookups are read-only loads for the project, and the estimates are keyed by id so
      // that each schedule item can find its estimate through CostEstimateId.
      OverheadCostSchedule costSchedule = this._overheadCostScheduleRepository.GetForRead(projectId, false);
      IDictionary<Guid, IUpdatableCostEstimate> costEstimatesById = this._overheadCostEstimatesQueryDomainService.GetCostEstimatesById(projectId, false);
      // An item is kept only if it has a quantity, its estimate is present in the dictionary and
      // that estimate has managed defines. The ContainsKey test also protects the dictionary
      // indexer in the loop below, which would throw for a missing estimate.
      IOverheadCostScheduleItem[] itemsWithManagedDefines = costSchedule.ItemsById.Values.Where<IOverheadCostScheduleItem>((Func<IOverheadCostScheduleItem, bool>) (i => i.Quantity.HasValue && costEstimatesById.ContainsKey(i.CostEstimateId) && !costEstimatesById[i.CostEstimateId].ManagedDefines.Defines.IsNullOrEmpty<IManagedDefine>())).ToArray<IOverheadCostScheduleItem>();
      List<OverheadCostCostEstimatesManagedDefinesSearchResultDto> matches = new List<OverheadCostCostEstimatesManagedDefinesSearchResultDto>();
      ((IEnumerable<IOverheadCostScheduleItem>) itemsWithManagedDefines).ForEach((Action<IOverheadCostScheduleItem>) (i =>
      {
        // Fields are tested one after another rather than as alternatives, so a single define can
        // add up to four results. For example, a define whose Name and Reference both contain
        // "steel" adds two entries, Name first and then Reference. Every entry copies the define's
        // name so the caller can identify the define even when a different field matched.
        foreach (IManagedDefine define in costEstimatesById[i.CostEstimateId].ManagedDefines.Defines)
        {
          if (define.Name.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase))
            matches.Add(new OverheadCostCostEstimatesManagedDefinesSearchResultDto()
            {
              Content = define.Name,
              CostScheduleItemId = i.Id,
              CostScheduleLineNumber = i.LineNumber,
              CostEstimateId = i.CostEstimateId,
              ManagedDefineName = define.Name,
              Field = OverheadCostEstimateManagedDefinesSearchResultField.Name
            });
          if (define.Description.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase))
            matches.Add(new OverheadCostCostEstimatesManagedDefinesSearchResultDto()
            {
              Content = define.Description,
              CostScheduleItemId = i.Id,
              CostScheduleLineNumber = i.LineNumber,
              CostEstimateId = i.CostEstimateId,
              ManagedDefineName = define.Name,
              Field = OverheadCostEstimateManagedDefinesSearchResultField.Description
            });
          if (define.Reference.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase))
            matches.Add(new OverheadCostCostEstimatesManagedDefinesSearchResultDto()
            {
              Content = define.Reference,
              CostScheduleItemId = i.Id,
              CostScheduleLineNumber = i.LineNumber,
              CostEstimateId = i.CostEstimateId,
              ManagedDefineName = define.Name,
              Field = OverheadCostEstimateManagedDefinesSearchResultField.Reference
            });
          // A match on the spreadsheet named reference is reported under the NamedCell field
          // value.
          if (define.SpreadsheetNamedReference.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase))
            matches.Add(new OverheadCostCostEstimatesManagedDefinesSearchResultDto()
            {
              Content = define.SpreadsheetNamedReference,
              CostScheduleItemId = i.Id,
              CostScheduleLineNumber = i.LineNumber,
              CostEstimateId = i.CostEstimateId,
              ManagedDefineName = define.Name,
              Field = OverheadCostEstimateManagedDefinesSearchResultField.NamedCell
            });
        }
      }));
      // Results come out grouped by schedule item, then by define, then in the fixed field order
      // used above.
      return new OverheadCostCostEstimatesManagedDefinesSearchResultsDto()
      {
        Results = matches
      };
    }

    /// <summary>
    /// Searches the description, formula, referenced resource name and tags of the cost estimate
    /// lines of every group resource. Each hit is reported with the line's id and number and with
    /// the owning resource's id and name.
    /// </summary>
    public GroupResourceCostEstimatesSearchResultsDto SearchGroupResourceCostEstimates(
      Guid projectId,
      string searchString)
    {
      // Group resources whose cost estimate has no lines are dropped here because they cannot
      // produce a match.
      IGroupResource[] groupResourcesWithLines = this._resourceScheduleRepository.GetForRead(projectId, false).GetResourcesOfType<IGroupResource>().Where<IGroupResource>((Func<IGroupResource, bool>) (i => i.CostEstimate.Lines.Any<ICostEstimateLine>())).ToArray<IGroupResource>();
      // SearchCostEstimateField takes a selector that picks one text field of a line and returns
      // the lines it reports as matching. The second lambda pairs each of those lines with its
      // owning resource. This query is lazy and runs only when it is added to the result list.
      IEnumerable<GroupResourceCostEstimatesSearchResultDto> descriptionResults = ((IEnumerable<IGroupResource>) groupResourcesWithLines).SelectMany<IGroupResource, ICostEstimateLine, GroupResourceCostEstimatesSearchResultDto>((Func<IGroupResource, IEnumerable<ICostEstimateLine>>) (resource => resource.CostEstimate.SearchCostEstimateField((Func<ICostEstimateLine, string>) (l => l.Description), searchString)), (Func<IGroupResource, ICostEstimateLine, GroupResourceCostEstimatesSearchResultDto>) ((resource, line) => new GroupResourceCostEstimatesSearchResultDto()
      {
        Content = line.Description,
        CostEstimateLineId = line.Id,
        CostEstimateLineNumber = line.LineNumber,
        GroupResourceId = resource.Id,
        GroupResourceName = resource.Name,
        Field = GroupResourceCostEstimateSearchResultField.Description
      }));
      IEnumerable<GroupResourceCostEstimatesSearchResultDto> formulaResults = ((IEnumerable<IGroupResource>) groupResourcesWithLines).SelectMany<IGroupResource, ICostEstimateLine, GroupResourceCostEstimatesSearchResultDto>((Func<IGroupResource, IEnumerable<ICostEstimateLine>>) (resource => resource.CostEstimate.SearchCostEstimateField((Func<ICostEstimateLine, string>) (l => l.Formula), searchString)), (Func<IGroupResource, ICostEstimateLine, GroupResourceCostEstimatesSearchResultDto>) ((resource, line) => new GroupResourceCostEstimatesSearchResultDto()
      {
        Content = line.Formula,
        CostEstimateLineId = line.Id,
        CostEstimateLineNumber = line.LineNumber,
        GroupResourceId = resource.Id,
        GroupResourceName = resource.Name,
        Field = GroupResourceCostEstimateSearchResultField.Formula
      }));
      // The repository is read again to build a map from resource id to name, because lines store
      // only the id of the resource they use. The map is captured by the resource-name query
      // below.
      Dictionary<Guid, string> resourceNamesById = this._resourceScheduleRepository.GetForRead(projectId, false).GetResourceNamesById();
      IEnumerable<GroupResourceCostEstimatesSearchResultDto> resourceNameResults = ((IEnumerable<IGroupResource>) groupResourcesWithLines).SelectMany<IGroupResource, ICostEstimateLine, GroupResourceCostEstimatesSearchResultDto>((Func<IGroupResource, IEnumerable<ICostEstimateLine>>) (resource => resource.CostEstimate.SearchCostEstimateField((Func<ICostEstimateLine, string>) (l =>
      {
        string resourceName;
        // A line with no resource id, or with an id that is not in the map, is searched as an
        // empty string instead of failing the lookup.
        return l.ResourceId.IsNullOrEmpty() || !resourceNamesById.TryGetValue(l.ResourceId.Value, out resourceName) ? string.Empty : resourceName;
      }), searchString)), (Func<IGroupResource, ICostEstimateLine, GroupResourceCostEstimatesSearchResultDto>) ((resource, line) => new GroupResourceCostEstimatesSearchResultDto()
      {
        Content = resourceNamesById[line.ResourceId.Value],
        CostEstimateLineId = line.Id,
        CostEstimateLineNumber = line.LineNumber,
        GroupResourceId = resource.Id,
        GroupResourceName = resource.Name,
        Field = GroupResourceCostEstimateSearchResultField.ResourceName
      }));
      // Tags are searched as one string per line, and the whole tag text is reported as the
      // content.
      IEnumerable<GroupResourceCostEstimatesSearchResultDto> tagsResults = ((IEnumerable<IGroupResource>) groupResourcesWithLines).SelectMany<IGroupResource, ICostEstimateLine, GroupResourceCostEstimatesSearchResultDto>((Func<IGroupResource, IEnumerable<ICostEstimateLine>>) (resource => resource.CostEstimate.SearchCostEstimateField((Func<ICostEstimateLine, string>) (l => l.Tags), searchString)), (Func<IGroupResource, ICostEstimateLine, GroupResourceCostEstimatesSearchResultDto>) ((resource, line) => new GroupResourceCostEstimatesSearchResultDto()
      {
        Content = line.Tags,
        CostEstimateLineId = line.Id,
        CostEstimateLineNumber = line.LineNumber,
        GroupResourceId = resource.Id,
        GroupResourceName = resource.Name,
        Field = GroupResourceCostEstimateSearchResultField.Tags
      }));
      // Each of the four lazy queries is enumerated as it is added, so the results are grouped by
      // field: all description hits first, then formula, resource name and tags. A line that
      // matches in two fields therefore appears in two separate groups.
      List<GroupResourceCostEstimatesSearchResultDto> results = new List<GroupResourceCostEstimatesSearchResultDto>();
      results.AddRange(descriptionResults);
      results.AddRange(formulaResults);
      results.AddRange(resourceNameResults);
      results.AddRange(tagsResults);
      return new GroupResourceCostEstimatesSearchResultsDto()
      {
        Results = results
      };
    }

    /// <summary>
    /// Searches the name and question text of the question defines on each group resource's cost
    /// estimate, ignoring case under the invariant culture.
    /// </summary>
    public GroupResourceCostEstimatesQuestionDefinesSearchResultsDto SearchGroupResourceCostEstimatesQuestionDefines(
      Guid projectId,
      string searchString)
    {
      // Only group resources that have at least one question define are searched.
      IGroupResource[] groupResourcesWithQuestionDefines = this._resourceScheduleRepository.GetForRead(projectId, false).GetResourcesOfType<IGroupResource>().Where<IGroupResource>((Func<IGroupResource, bool>) (i => i.CostEstimate.QuestionDefines.Defines.Any<IQuestionDefine>())).ToArray<IGroupResource>();
      // Flattens the data into resource and define pairs so that each hit can carry the resource's
      // id and name along with the define's name.
      IEnumerable<GroupResourceCostEstimatesQuestionDefinesSearchResultDto> nameResults = ((IEnumerable<IGroupResource>) groupResourcesWithQuestionDefines).SelectMany(resource => resource.CostEstimate.QuestionDefines.Defines, (resource, define) => new
      {
        resource = resource,
        define = define
      }).Where(a => a.define.Name.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase)).Select(a => new GroupResourceCostEstimatesQuestionDefinesSearchResultDto()
      {
        Content = a.define.Name,
        GroupResourceId = a.resource.Id,
        GroupResourceName = a.resource.Name,
        QuestionDefineName = a.define.Name,
        Field = GroupResourceCostEstimateQuestionDefinesSearchResultField.Name
      });
      IEnumerable<GroupResourceCostEstimatesQuestionDefinesSearchResultDto> questionResults = ((IEnumerable<IGroupResource>) groupResourcesWithQuestionDefines).SelectMany(resource => resource.CostEstimate.QuestionDefines.Defines, (resource, define) => new
      {
        resource = resource,
        define = define
      }).Where(a => a.define.Question.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase)).Select(a => new GroupResourceCostEstimatesQuestionDefinesSearchResultDto()
      {
        Content = a.define.Question,
        GroupResourceId = a.resource.Id,
        GroupResourceName = a.resource.Name,
        QuestionDefineName = a.define.Name,
        Field = GroupResourceCostEstimateQuestionDefinesSearchResultField.Question
      });
      // Name matches are listed before question matches, and a define that matches in both fields
      // appears once in each group.
      List<GroupResourceCostEstimatesQuestionDefinesSearchResultDto> results = new List<GroupResourceCostEstimatesQuestionDefinesSearchResultDto>();
      results.AddRange(nameResults);
      results.AddRange(questionResults);
      return new GroupResourceCostEstimatesQuestionDefinesSearchResultsDto()
      {
        Results = results
      };
    }
  }
}
