/*
 * Searches the quoters of a project's quotation comparisons for a string, ignoring case under the
 * invariant culture, and returns one result row per matching quoter field. The comparisons are
 * loaded once and filtered twice, first on each quoter's Name and then on its Notes. The two match
 * sets are then flattened into a single list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.Search;
using Calretec.ExpertEstimation.Enums.Search;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public partial class SearchQueryDomainService : DomainService, ISearchQueryDomainService
    {
        public QuotationComparisonDetailsSearchResultsDto SearchQuotationComparisonDetails(Guid projectId, string searchString)
        {
            var quotationComparisons = _quotationComparisonControllerService.GetForRead(projectId, false);
            // Maps each comparison to its quoters whose Name contains the search text. The outer
            // Where drops comparisons with no such quoter, so only non-empty groups reach the
            // result loop.
            var quotationComparisonsQuotersDict = quotationComparisons.ToDictionaryWithCapacity(i => i, quotationComparison => quotationComparison.QuoterList.Quoters.Where(q => q.Name.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase)))
                .Where(i => i.Value.Any());
            // Same grouping as above, but it matches on Notes. A quoter that matches in both Name
            // and Notes yields two rows, told apart by Field.
            var quotationComparisonsNamesDict = quotationComparisons.ToDictionaryWithCapacity(i => i, quotationComparison => quotationComparison.QuoterList.Quoters.Where(q => q.Notes.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase)))
                .Where(i => i.Value.Any());

            var results = new List<QuotationComparisonDetailsSearchResultDto>();

            quotationComparisonsQuotersDict.ForEach(kvp =>
            {
                results.AddRange(kvp.Value.Select(i => new QuotationComparisonDetailsSearchResultDto()
                {
                    Content = i.Name,
                    Field = QuotationComparisonDetailsSearchResultField.Name,
                    QuotationComparisonId = kvp.Key.Id,
                    QuoterId = i.Id,
                    QuotationComparisonName = kvp.Key.Name,
                    QuoterName = i.Name,
                }));
            });
            // Notes rows are appended after all Name rows, so results are grouped by field first.
            quotationComparisonsNamesDict.ForEach(kvp =>
            {
                results.AddRange(kvp.Value.Select(i => new QuotationComparisonDetailsSearchResultDto()
                {
                    Content = i.Notes,
                    Field = QuotationComparisonDetailsSearchResultField.Notes,
                    QuotationComparisonId = kvp.Key.Id,
                    QuoterId = i.Id,
                    QuotationComparisonName = kvp.Key.Name,
                    QuoterName = i.Name
                }));
            });

            // When nothing matches, Results is an empty list rather than null.
            return new QuotationComparisonDetailsSearchResultsDto()
            {
                Results = results
            };
        }
    }
}
