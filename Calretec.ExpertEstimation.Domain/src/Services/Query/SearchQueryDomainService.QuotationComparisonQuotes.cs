/*
 * Searches one project's quotation comparisons for a text and returns one result per match, tagged
 * by which field matched. Each comparison's resources are mapped from their own id to a
 * resource-schedule id, and the schedule's name map then turns that id into a resource name.
 * Comparisons are flattened through their quoters down to individual quote lines. Two passes run
 * over those lines, one testing resolved resource names and one testing comments, and their
 * results are concatenated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Controller.QuotationComparisons;
using Calretec.ExpertEstimation.Dtos.Search;
using Calretec.ExpertEstimation.Enums.Search;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public partial class SearchQueryDomainService : DomainService, ISearchQueryDomainService
    {
        /// <summary>
        /// Both result queries carry the comparison, quoter and quote line, so each result can name
        /// all three and point back to the exact line.
        /// </summary>
        public QuotationComparisonQuotesSearchResultsDto SearchQuotationComparisonQuotes(Guid projectId, string searchString)
        {
            // ToList loads the comparisons once, so both deferred queries below enumerate the same
            // in-memory list instead of calling the service twice.
            var comparisons = _quotationComparisonControllerService.GetForRead(projectId).ToList();
            // Keyed by schedule resource id, the value side of the per-comparison resource maps
            // built below, which gives the second step of the two-step name lookup.
            var resourceNamesById = _resourceScheduleRepository.GetForRead(projectId).GetResourceNamesById();

            // Yields one result per quote line whose resource name contains the search text. Lines
            // whose QuotationResourceId, mapped through the comparison's resource map, has no entry
            // in the name map are skipped rather than looked up.
            var quoteSearchResults = comparisons
                .Select(comparison => new
                {
                    comparison,
                    quotedResourceIdsByQuotedResourceId = comparison.Resources.ToDictionaryWithCapacity(resource => resource.Id, resource => resource.ResourceId)
                })
                .SelectMany(a => a.comparison.QuoterList.Quoters, (a, quoter) => new { quoter, a.comparison, a.quotedResourceIdsByQuotedResourceId })
                .SelectMany(a => a.quoter.QuoteLines, (a, quoteLine) => new
                {
                    quoteLine, a.quoter, a.comparison,
                    resourceName = a.quotedResourceIdsByQuotedResourceId.TryGetValue(quoteLine.QuotationResourceId, out var resourceId) ? resourceNamesById.GetValueOrDefault(resourceId) : null
                })
                .Where(a => a.resourceName != null && a.resourceName.SearchWithin(searchString))
                .Select(a => new QuotationComparisonQuotesSearchResultDto
                {
                    Content = a.resourceName,
                    Field = QuotationComparisonQuoteSearchResultField.ResourceName,
                    QuoterId = a.quoter.Id,
                    QuotationComparisonName = a.comparison.Name,
                    QuoterName = a.quoter.Name,
                    QuotationComparisonId = a.comparison.Id,
                    QuotedResourceId = a.quoteLine.Id,
                    QuotedResourceName = a.resourceName,
                });
                
            // Matches quote line comments rather than names, and resolves the line's resource name
            // through the same two maps for display.
            var commentSearchResults = comparisons
                .Select(comparison => new
                {
                    comparison,
                    quotedResourceIdsByQuotedResourceId = comparison.Resources.ToDictionaryWithCapacity(resource => resource.Id, resource => resource.ResourceId)
                })
                .SelectMany(a => a.comparison.QuoterList.Quoters, (a, quoter) => new { quoter, a.comparison, a.quotedResourceIdsByQuotedResourceId })
                .SelectMany(a => a.quoter.QuoteLines, (a, quoteLine) => new { quoteLine, a.quoter, a.comparison, a.quotedResourceIdsByQuotedResourceId })
                .Where(a => a.quoteLine.Comments.SearchWithin(searchString))
                .Select(a => new QuotationComparisonQuotesSearchResultDto
                {
                    Content = a.quoteLine.Comments,
                    Field = QuotationComparisonQuoteSearchResultField.Comments,
                    QuoterId = a.quoter.Id,
                    QuotationComparisonName = a.comparison.Name,
                    QuoterName = a.quoter.Name,
                    QuotationComparisonId = a.comparison.Id,
                    QuotedResourceId = a.quoteLine.Id,
                    QuotedResourceName = resourceNamesById[a.quotedResourceIdsByQuotedResourceId[a.quoteLine.QuotationResourceId]],
                });
            
            // Neither query has run yet; each one executes during its AddRange call.
            var searchResults = new List<QuotationComparisonQuotesSearchResultDto>();
            // Name matches come first, then comment matches; a line matching in both appears
            // twice, once per Field value.
            searchResults.AddRange(quoteSearchResults);
            searchResults.AddRange(commentSearchResults);

            // An empty search result yields an empty Results list, not null.
            return new QuotationComparisonQuotesSearchResultsDto
            {
                Results = searchResults
            };
        }
    }
}
