/*
 * Searches one project's overhead cost schedule for a string, either across the lines of the cost
 * estimates attached to schedule items or across those estimates' question defines. Both methods
 * load the schedule and the project's estimates keyed by id. They keep only the items worth
 * searching, run one query per searched field, and concatenate the hits into a result DTO in a
 * fixed field order. Each hit records the schedule item's id and line number, so a caller can
 * locate it.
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

namespace Calretec.ExpertEstimation.Domain.Services.Query;

public partial class SearchQueryDomainService : DomainService, ISearchQueryDomainService
{
  /// <summary>
  /// Builds one result per matching field, so an estimate line whose description and tags both
  /// contain the string yields two results. Results are grouped by field in this order:
  /// description, formula, resource name, matrix item, tags.
  /// </summary>
  public OverheadCostCostEstimatesSearchResultsDto SearchOverheadCostCostEstimates(Guid projectId, string searchString)
  {
    var overheadCostSchedule = _overheadCostScheduleRepository.GetForRead(projectId);
    var occes = _overheadCostEstimatesQueryDomainService.GetCostEstimatesById(projectId);
    // Skips items with no quantity, items whose estimate id is not in the dictionary, and items
    // whose estimate has no lines. Because of this filter, the later occes[item.CostEstimateId]
    // lookups index by key without first checking it. ToArray runs the filter once instead of once
    // per field query.
    var items = overheadCostSchedule.ItemsById.Values.Where(i
        => i.Quantity.HasValue && occes.ContainsKey(i.CostEstimateId) && !occes[i.CostEstimateId].Lines.IsNullOrEmpty()).ToArray();

    // The first lambda picks the text to search on each line, and the second pairs each matching
    // line with the schedule item it came from.
    var descriptionSearchResults = items.SelectMany(item => occes[item.CostEstimateId]
          .SearchCostEstimateField(l => l.Description, searchString),
        (item, line) => new OverheadCostCostEstimatesSearchResultDto
        {
          CostEstimateLineId = line.Id,
          Field = OverheadCostCostEstimateSearchResultField.Description,
          Content = line.Description,
          CostEstimateLineNumber = line.LineNumber,
          CostScheduleItemId = item.Id,
          CostScheduleLineNumber = item.LineNumber
        });

    var formulaSearchResults = items.SelectMany(item => occes[item.CostEstimateId]
          .SearchCostEstimateField(l => l.Formula, searchString),
        (item, line) => new OverheadCostCostEstimatesSearchResultDto
        {
          CostEstimateLineId = line.Id,
          Field = OverheadCostCostEstimateSearchResultField.Formula,
          Content = line.Formula,
          CostEstimateLineNumber = line.LineNumber,
          CostScheduleItemId = item.Id,
          CostScheduleLineNumber = item.LineNumber
        });

    // Resource names come from the project's resource schedule. A line with no resource id, or
    // with an id absent from this map, is searched as an empty string.
    var resourceNamesById = _resourceScheduleRepository.GetForRead(projectId).GetResourceNamesById();
    var resourceNameSearchResults = items.SelectMany(item => occes[item.CostEstimateId]
          .SearchCostEstimateField(l => l.ResourceId.IsNullOrEmpty() || !resourceNamesById.TryGetValue(l.ResourceId.Value, out var rn) ? string.Empty : rn, searchString),
        (item, line) => new OverheadCostCostEstimatesSearchResultDto
        {
          CostEstimateLineId = line.Id,
          Field = OverheadCostCostEstimateSearchResultField.ResourceName,
          Content = resourceNamesById[line.ResourceId.Value],
          CostEstimateLineNumber = line.LineNumber,
          CostScheduleItemId = item.Id,
          CostScheduleLineNumber = item.LineNumber
        });

    // Searches Lines directly rather than through SearchCostEstimateField, because a matrix item
    // has two names. A line matches if either its matrix name or its matrix item name contains the
    // string, and lines without an identifier are dropped. Content is the whole identifier's
    // string form.
    var matrixItemIdentifierSearchResults = items.SelectMany(item => occes[item.CostEstimateId].Lines,
        (item, line) => new
        {
          line, item
        }).Where(a => a.line.MatrixItemIdentifier != null &&
                      (a.line.MatrixItemIdentifier.MatrixName.SearchWithin(searchString) || a.line.MatrixItemIdentifier.MatrixItemName.SearchWithin(searchString)))
      .Select(a =>
          new OverheadCostCostEstimatesSearchResultDto
          {
            CostEstimateLineId = a.line.Id,
            Field = OverheadCostCostEstimateSearchResultField.MatrixItem,
            Content = a.line.MatrixItemIdentifier.ToString(),
            CostEstimateLineNumber = a.line.LineNumber,
            CostScheduleItemId = a.item.Id,
            CostScheduleLineNumber = a.item.LineNumber
          }
      );

    var tagsSearchResults = items.SelectMany(item => occes[item.CostEstimateId]
          .SearchCostEstimateField(l => l.Tags, searchString),
        (item, line) => new OverheadCostCostEstimatesSearchResultDto
        {
          CostEstimateLineId = line.Id,
          Field = OverheadCostCostEstimateSearchResultField.Tags,
          Content = line.Tags,
          CostEstimateLineNumber = line.LineNumber,
          CostScheduleItemId = item.Id,
          CostScheduleLineNumber = item.LineNumber
        });

    // The queries above are deferred and only enumerate here, so within each field results follow
    // item order, then line order.
    var results = new List<OverheadCostCostEstimatesSearchResultDto>();
    results.AddRange(descriptionSearchResults);
    results.AddRange(formulaSearchResults);
    results.AddRange(resourceNameSearchResults);
    results.AddRange(matrixItemIdentifierSearchResults);
    results.AddRange(tagsSearchResults);

    return new OverheadCostCostEstimatesSearchResultsDto() { Results = results };
  }

  /// <summary>
  /// Uses the same item filter but requires non-empty defines instead of lines. It matches define
  /// names and questions separately, so a define matching in both yields two results.
  /// </summary>
  public OverheadCostCostEstimatesQuestionDefinesSearchResultsDto SearchOverheadCostCostEstimatesQuestionDefines(Guid projectId, string searchString)
  {
    var overheadCostSchedule = _overheadCostScheduleRepository.GetForRead(projectId);
    var occes = _overheadCostEstimatesQueryDomainService.GetCostEstimatesById(projectId);
    var items = overheadCostSchedule.ItemsById.Values.Where(i
        => i.Quantity.HasValue && occes.ContainsKey(i.CostEstimateId) && !occes[i.CostEstimateId].QuestionDefines.Defines.IsNullOrEmpty()).ToArray();

    var nameSearchResults = items.SelectMany(item => occes[item.CostEstimateId].QuestionDefines.Defines,
        (item, define) => new { item, define }).Where(a => a.define.Name.SearchWithin(searchString)).Select(a => new
        OverheadCostCostEstimatesQuestionDefinesSearchResultDto
        {
          Field = OverheadCostCostEstimateQuestionDefinesSearchResultField.Name,
          CostScheduleItemId = a.item.Id,
          CostScheduleLineNumber = a.item.LineNumber,
          Content = a.define.Name,
          QuestionDefineName = a.define.Name
        });

    var questionSearchResults = items.SelectMany(item => occes[item.CostEstimateId].QuestionDefines.Defines,
        (item, define) => new { item, define }).Where(a => a.define.Question.SearchWithin(searchString)).Select(a => new
        OverheadCostCostEstimatesQuestionDefinesSearchResultDto
        {
          Field = OverheadCostCostEstimateQuestionDefinesSearchResultField.Question,
          CostScheduleItemId = a.item.Id,
          CostScheduleLineNumber = a.item.LineNumber,
          Content = a.define.Question,
          QuestionDefineName = a.define.Name
        });

    // All name matches come before all question matches.
    var results = new List<OverheadCostCostEstimatesQuestionDefinesSearchResultDto>();
    results.AddRange(nameSearchResults);
    results.AddRange(questionSearchResults);

    return new OverheadCostCostEstimatesQuestionDefinesSearchResultsDto() { Results = results };
  }
}
