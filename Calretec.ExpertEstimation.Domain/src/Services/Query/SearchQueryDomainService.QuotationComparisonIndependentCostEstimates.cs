/*
 * Searches one project's quotation comparisons for text held in the independent cost estimates
 * attached to their quoters. Both methods load the comparisons through
 * _quotationComparisonControllerService.GetForRead(projectId, false). They pair each comparison
 * with its quoters and skip quoters that have no estimate. Each emits one result DTO per matching
 * field, so a single estimate line or managed define can produce several results. The first method
 * matches estimate lines on Description, Formula and Tags. The second matches managed defines on
 * Name, Description, Reference and SpreadsheetNamedReference, ignoring case.
 */
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Services.Controller.QuotationComparisons;
using Calretec.ExpertEstimation.Dtos.Search;
using Calretec.ExpertEstimation.Enums.Search;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CostEstimate;
using Calretec.ExpertEstimation.Interfaces.CostEstimates;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Query;

public partial class SearchQueryDomainService : DomainService, ISearchQueryDomainService
{
    /// <summary>
    /// Builds three deferred queries that differ only in the line property tested and the Field tag
    /// recorded, then concatenates them. A line whose Description and Tags both contain the search
    /// string therefore yields two results, one per field.
    /// </summary>
    public QuotationComparisonIndependentCostEstimateSearchResultsDto SearchQuotationComparisonIndependentCostEstimates(Guid projectId,
        string searchString)
    {
        // Materialised as an array, so the three queries below enumerate the same loaded
        // comparisons instead of calling GetForRead again.
        IQuotationComparisonDomainModel[] data = _quotationComparisonControllerService.GetForRead(projectId, false);

        // The first SelectMany keeps the comparison with each quoter so its Id and Name can go
        // into the DTO. The Where drops quoters without an estimate, so SearchCostEstimateField is
        // never called on null. How a line counts as a match is decided inside
        // SearchCostEstimateField; the selector only chooses which line property it tests.
        IEnumerable<QuotationComparisonIndependentCostEstimateSearchResultDto> descriptionResults = data
            .SelectMany(comp => comp.QuoterList.Quoters, (comp, quoter) => new { comp, quoter })
            .Where(a => a.quoter.IndependentCostEstimate != null)
            .SelectMany(a => a.quoter.IndependentCostEstimate.SearchCostEstimateField(l => l.Description, searchString), (a, line) =>
                new QuotationComparisonIndependentCostEstimateSearchResultDto
                {
                    Content = line.Description,
                    Field = QuotationComparisonIndependentCostEstimateSearchResultField.Description,
                    LineNumber = line.LineNumber,
                    IndependentCostEstimateLineId = line.Id,
                    QuotationComparisonId = a.comp.Id,
                    QuotationComparisonName = a.comp.Name,
                    QuoterId = a.quoter.Id,
                    QuoterName = a.quoter.Name
                });

        // Same pipeline as the description query, but it tests and reports each line's Formula.
        IEnumerable<QuotationComparisonIndependentCostEstimateSearchResultDto> formulaResults = data
            .SelectMany(comp => comp.QuoterList.Quoters, (comp, quoter) => new { comp, quoter })
            .Where(a => a.quoter.IndependentCostEstimate != null)
            .SelectMany(a => a.quoter.IndependentCostEstimate.SearchCostEstimateField(l => l.Formula, searchString), (a, line) =>
                new QuotationComparisonIndependentCostEstimateSearchResultDto
                {
                    Content = line.Formula,
                    Field = QuotationComparisonIndependentCostEstimateSearchResultField.Formula,
                    LineNumber = line.LineNumber,
                    IndependentCostEstimateLineId = line.Id,
                    QuotationComparisonId = a.comp.Id,
                    QuotationComparisonName = a.comp.Name,
                    QuoterId = a.quoter.Id,
                    QuoterName = a.quoter.Name
                });

        // Same pipeline again, testing and reporting each line's Tags.
        IEnumerable<QuotationComparisonIndependentCostEstimateSearchResultDto> tagsResults = data
            .SelectMany(comp => comp.QuoterList.Quoters, (comp, quoter) => new { comp, quoter })
            .Where(a => a.quoter.IndependentCostEstimate != null)
            .SelectMany(a => a.quoter.IndependentCostEstimate.SearchCostEstimateField(l => l.Tags, searchString), (a, line) =>
                new QuotationComparisonIndependentCostEstimateSearchResultDto
                {
                    Content = line.Tags,
                    Field = QuotationComparisonIndependentCostEstimateSearchResultField.Tags,
                    LineNumber = line.LineNumber,
                    IndependentCostEstimateLineId = line.Id,
                    QuotationComparisonId = a.comp.Id,
                    QuotationComparisonName = a.comp.Name,
                    QuoterId = a.quoter.Id,
                    QuoterName = a.quoter.Name
                });

        // The queries above are lazy and only run when AddRange enumerates them.
        List<QuotationComparisonIndependentCostEstimateSearchResultDto> results = [];
        // The AddRange order fixes the output order: all description matches first, then all
        // formula matches, then all tag matches.
        results.AddRange(descriptionResults);
                results.AddRange(formulaResults);
                results.AddRange(tagsResults);
                
        return new QuotationComparisonIndependentCostEstimateSearchResultsDto
        {
            Results = results
        };
    }

    /// <summary>
    /// Walks every managed define of every quoter's independent cost estimate. Each of the four
    /// field checks is independent, so a define matching in both Name and Reference adds two
    /// results.
    /// </summary>
    public QuotationComparisonIndependentCostEstimateManagedDefineSearchResultsDto SearchQuotationComparisonIndependentCostEstimatesManagedDefines(
        Guid projectId, string searchString)
    {
        // Prefilter that keeps only comparisons with at least one quoter whose estimate has a
        // non-empty define list. Comparisons failing this are never visited by the loops.
        IQuotationComparisonDomainModel[] queryResults = _quotationComparisonControllerService.GetForRead(projectId, false)
            .Where(i => i.QuoterList.Quoters.Any(q => q.IndependentCostEstimate != null && !q.IndependentCostEstimate.ManagedDefines.Defines.IsNullOrEmpty())).ToArray();

        List<QuotationComparisonIndependentCostEstimatesManagedDefinesSearchResultDto> results = [];

        foreach (IQuotationComparisonDomainModel i in queryResults)
        {
            foreach (IQuotationComparisonQuoterDomainModel quote in i.QuoterList.Quoters)
            {
                // Still needed per quoter, because the prefilter only proves that one quoter in
                // the comparison qualifies, not every quoter.
                if (quote.IndependentCostEstimate == null || quote.IndependentCostEstimate.ManagedDefines.Defines.IsNullOrEmpty())
                {
                    continue;
                }

                foreach (IManagedDefineDomainModel define in quote.IndependentCostEstimate.ManagedDefines.Defines)
                {
                    // ManagedDefineName is set to the define's Name in every branch, so the caller
                    // can identify the define whichever field matched. The QuoterName lookup
                    // searches the same list that quote came from, so it finds a quoter with the
                    // same Id. "Unknown" appears only when that quoter's Name is null.
                    if (define.Name.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase))
                    {
                        results.Add(new QuotationComparisonIndependentCostEstimatesManagedDefinesSearchResultDto
                        {
                            Content = define.Name,
                            CostEstimateId = quote.IndependentCostEstimate.Id,
                            Field = QuotationComparisonQuoteManagedDefinesSearchResultsField.Name,
                            ManagedDefineName = define.Name,
                            QuotationComparisonId = i.Id,
                            QuotationComparisonName = i.Name,
                            QuoterId = quote.Id,
                            QuoterName = i.QuoterList.Quoters.FirstOrDefault(quoter => quoter.Id == quote.Id)?.Name ?? "Unknown"
                        });
                    }

                    // Content carries the matched Description, while ManagedDefineName still
                    // identifies the define by its Name.
                    if (define.Description.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase))
                    {
                        results.Add(new QuotationComparisonIndependentCostEstimatesManagedDefinesSearchResultDto
                        {
                            Content = define.Description,
                            CostEstimateId = quote.IndependentCostEstimate.Id,
                            Field = QuotationComparisonQuoteManagedDefinesSearchResultsField.Description,
                            ManagedDefineName = define.Name,
                            QuotationComparisonId = i.Id,
                            QuotationComparisonName = i.Name,
                            QuoterId = quote.Id,
                            QuoterName = i.QuoterList.Quoters.FirstOrDefault(quoter => quoter.Id == quote.Id)?.Name ?? "Unknown"
                        });
                    }
                    
                    // A Reference match is reported under the Reference field tag.
                    if (define.Reference.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase))
                    {
                        results.Add(new QuotationComparisonIndependentCostEstimatesManagedDefinesSearchResultDto
                        {
                            Content = define.Reference,
                            CostEstimateId = quote.IndependentCostEstimate.Id,
                            Field = QuotationComparisonQuoteManagedDefinesSearchResultsField.Reference,
                            ManagedDefineName = define.Name,
                            QuotationComparisonId = i.Id,
                            QuotationComparisonName = i.Name,
                            QuoterId = quote.Id,
                            QuoterName = i.QuoterList.Quoters.FirstOrDefault(quoter => quoter.Id == quote.Id)?.Name ?? "Unknown"
                        });
                    }
                    
                    // A match on SpreadsheetNamedReference is reported under the NamedCell field
                    // tag.
                    if (define.SpreadsheetNamedReference.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase))
                    {
                        results.Add(new QuotationComparisonIndependentCostEstimatesManagedDefinesSearchResultDto
                        {
                            Content = define.SpreadsheetNamedReference,
                            CostEstimateId = quote.IndependentCostEstimate.Id,
                            Field = QuotationComparisonQuoteManagedDefinesSearchResultsField.NamedCell,
                            ManagedDefineName = define.Name,
                            QuotationComparisonId = i.Id,
                            QuotationComparisonName = i.Name,
                            QuoterId = quote.Id,
                            QuoterName = i.QuoterList.Quoters.FirstOrDefault(quoter => quoter.Id == quote.Id)?.Name ?? "Unknown"
                        });
                    } 
                }
            }
        }

        // Results are ordered by comparison, then quoter, then define. Within one define they
        // follow the field order Name, Description, Reference, NamedCell.
        return new QuotationComparisonIndependentCostEstimateManagedDefineSearchResultsDto
        {
            Results = results
        };

    }
}
