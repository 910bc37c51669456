/*
 * Searches the cost estimate lines of every matrix cost estimate template in a project for a
 * string and reports each match with its matrix, template and line identity. The matrices are read
 * once. Three parallel queries then test each line's description, formula and tags, and their hits
 * are joined into one result list. A line that matches in several fields produces one result per
 * field.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.Search;
using Calretec.ExpertEstimation.Enums.Search;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public partial class SearchQueryDomainService : DomainService , ISearchQueryDomainService
    {
        /// <summary>
        /// Returns one result for each matching field of each line. A search with no hits yields an
        /// empty Results list, not null.
        /// </summary>
        public MatrixCostEstimateTemplateCostEstimateSearchResultsDto SearchMatrixCostEstimateTemplateCostEstimates(
            Guid projectId, string searchString)
        {
            // Loaded once and shared by the three queries below, each of which walks
            // ItemsById.Values again on its own.
            var matrices = _matricesRepository.GetForRead(projectId);

            // Flattens matrix to template to line, keeping the matrix and template next to each
            // line so the result can name both. Templates whose CostEstimate is null are filtered
            // out before Lines is read. Nothing runs until AddRange enumerates the query.
            var descriptionResults = matrices.ItemsById.Values
                .SelectMany(matrix => matrix.MatrixCostEstimateTemplateList.Items,
                    (matrix, template) => new {matrix, template})
                .Where(a => a.template.CostEstimate != null && a.template.CostEstimate.Lines.Any())
                .SelectMany(a => a.template.CostEstimate.Lines, (a, line) => new {a, line})
                .Where(a => a.line.Description.SearchWithin(searchString))
                .Select(a => new MatrixCostEstimateTemplateCostEstimateSearchResultDto
                {
                    Content = a.line.Description,
                    Field = MatrixCostEstimateTemplateCostEstimateSearchResultField.Description,
                    
                    LineNumber = a.line.LineNumber,
                    
                    CostEstimateTemplateId = a.a.template.Id,
                    MatrixId = a.a.matrix.Id,
                    CostEstimateLineId = a.line.Id,
                    CostEstimateTemplateName = a.a.template.Name,
                    MatrixName = a.a.matrix.Name
                });
            
            // Same traversal as the description query, but the match test and Content both use
            // Formula, so a hit here reports the formula text.
            var formulaResults = matrices.ItemsById.Values
                .SelectMany(matrix => matrix.MatrixCostEstimateTemplateList.Items,
                    (matrix, template) => new {matrix, template})
                .Where(a => a.template.CostEstimate != null && a.template.CostEstimate.Lines.Any())
                .SelectMany(a => a.template.CostEstimate.Lines, (a, line) => new {a, line})
                .Where(a => a.line.Formula.SearchWithin(searchString))
                .Select(a => new MatrixCostEstimateTemplateCostEstimateSearchResultDto
                {
                    Content = a.line.Formula,
                    Field = MatrixCostEstimateTemplateCostEstimateSearchResultField.Formula,
                    
                    LineNumber = a.line.LineNumber,
                    
                    CostEstimateTemplateId = a.a.template.Id,
                    MatrixId = a.a.matrix.Id,
                    CostEstimateLineId = a.line.Id,
                    CostEstimateTemplateName = a.a.template.Name,
                    MatrixName = a.a.matrix.Name
                });
            
            // Same traversal again, with Tags as both the matched field and the Content.
            var tagsResults = matrices.ItemsById.Values
                .SelectMany(matrix => matrix.MatrixCostEstimateTemplateList.Items,
                    (matrix, template) => new {matrix, template})
                .Where(a => a.template.CostEstimate != null && a.template.CostEstimate.Lines.Any())
                .SelectMany(a => a.template.CostEstimate.Lines, (a, line) => new {a, line})
                .Where(a => a.line.Tags.SearchWithin(searchString))
                .Select(a => new MatrixCostEstimateTemplateCostEstimateSearchResultDto
                {
                    Content = a.line.Tags,
                    Field = MatrixCostEstimateTemplateCostEstimateSearchResultField.Tags,
                    
                    LineNumber = a.line.LineNumber,
                    
                    CostEstimateTemplateId = a.a.template.Id,
                    MatrixId = a.a.matrix.Id,
                    CostEstimateLineId = a.line.Id,
                    CostEstimateTemplateName = a.a.template.Name,
                    MatrixName = a.a.matrix.Name
                });

            var toReturn = new List<MatrixCostEstimateTemplateCostEstimateSearchResultDto>();
            
            // The order of these calls fixes the result order: all description hits, then formula
            // hits, then tag hits. For example, a line whose description and tags both contain the
            // string appears twice: first with Field Description and later with Field Tags, both
            // sharing one CostEstimateLineId.
            toReturn.AddRange(descriptionResults);
            toReturn.AddRange(formulaResults);
            toReturn.AddRange(tagsResults);
            
            return new MatrixCostEstimateTemplateCostEstimateSearchResultsDto
            {
                Results = toReturn
            };
        }
    }
}
