/*
 * Finds a search string in three kinds of project text and wraps each match in a result DTO: risk
 * and opportunity comments and post-margin adjustment descriptions from the project's margin
 * settings, and managed defines in each calculation sheet template. Each method reads its
 * repository for the project, tests text with SearchWithin, and tags each hit with the field it
 * came from plus a locator, either a line number or a template id with a define name. The methods
 * share only the repositories held by the class, so they can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.Search;
using Calretec.ExpertEstimation.Enums.Search;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public partial class SearchQueryDomainService : DomainService, ISearchQueryDomainService
    {
        #region Search Results
        public ProjectSummaryRiskAndOpportunitiesSearchResultsDto SearchProjectSummaryRiskAndOpportunities(Guid projectId, string searchString)
        {
            // Only the repository read runs here; the Where and Select are deferred and run when
            // AddRange enumerates them below.
            var searchResults = _marginSettingsRepository.GetForRead(projectId)
                .ProjectMarginSettings
                .RiskAndOpportunities
                .Where(risk => risk.Comment.SearchWithin(searchString))
                .Select(risk => new ProjectSummaryRiskAndOpportunitiesSearchResultDto
                {
                    Content = risk.Comment,
                    LineNumber = risk.LineNumber,
                    Field = ProjectSummaryRiskAndOpportunitiesSearchResultField.Comment
                });

            // Copying into a List fixes the results at call time, so the DTO holds a finished
            // collection rather than a query over the margin settings.
            var resultsList = new List<ProjectSummaryRiskAndOpportunitiesSearchResultDto>();
            resultsList.AddRange(searchResults);

            return new ProjectSummaryRiskAndOpportunitiesSearchResultsDto
            {
                Results = resultsList
            };
        }

        public ProjectSummaryPostmarginAdjustmentsSearchResultsDto SearchProjectSummaryPostmarginAdjustments(Guid projectId, string searchString)
        {
            // Same deferred pattern as the risk search, applied to adjustment descriptions and
            // keyed by each adjustment's line number.
            var searchResults = _marginSettingsRepository.GetForRead(projectId)
                .ProjectMarginSettings
                .PostMarginAdjustments
                .Where(adjustment => adjustment.Description.SearchWithin(searchString))
                .Select(adjustment => new ProjectSummaryPostmarginAdjustmentsSearchResultDto
                {
                    Content = adjustment.Description,
                    LineNumber = adjustment.LineNumber,
                    Field = ProjectSummaryPostmarginAdjustmentsSearchResultField.Comment
                });

            var resultsList = new List<ProjectSummaryPostmarginAdjustmentsSearchResultDto>();
            resultsList.AddRange(searchResults);

            return new ProjectSummaryPostmarginAdjustmentsSearchResultsDto
            {
                Results = resultsList
            };
        }

        /// <summary>
        /// A single define can yield up to three results, one per matching field, in the order
        /// name, description, named reference; for example, a define whose name and description
        /// both contain the string gives two entries.
        /// </summary>
        public ResourceCalculationSheetManagedDefineSearchResultsDto SearchResourceCalculationSheetManagedDefines(Guid projectId, string searchString)
        {
            var calcSheetTemplates = _calculationTemplatesRepository.GetForRead(projectId);
            var searchResults = new List<ResourceCalculationSheetManagedDefineSearchResultDto>();
            // Results follow template order, then define order within each template, because the
            // lists are walked in sequence with no sorting.
            foreach (var calcSheetTemplate in calcSheetTemplates.Items)
            {
                foreach (var managedDefine in calcSheetTemplate.CalculationSheet.ManagedDefines.Defines)
                {
                    // The three checks are independent rather than else-if, so a match in one
                    // field does not stop the others being reported.
                    if (managedDefine.Name.SearchWithin(searchString))
                    {
                        searchResults.Add(new ResourceCalculationSheetManagedDefineSearchResultDto
                        {
                            Content = managedDefine.Name,
                            ManagedDefineName = managedDefine.Name,
                            ResourceTemplateId = calcSheetTemplate.Id,
                            Field = CalculationTemplateManagedDefinesSearchResultsField.Name
                        });
                    }

                    if (managedDefine.Description.SearchWithin(searchString))
                    {
                        searchResults.Add(new ResourceCalculationSheetManagedDefineSearchResultDto
                        {
                            Content = managedDefine.Description,
                            ManagedDefineName = managedDefine.Name,
                            ResourceTemplateId = calcSheetTemplate.Id,
                            Field = CalculationTemplateManagedDefinesSearchResultsField.Description
                        });
                    }

                    // A match here is reported under the NamedCell field, with the spreadsheet
                    // named reference as its content.
                    if (managedDefine.SpreadsheetNamedReference.SearchWithin(searchString))
                    {
                        searchResults.Add(new ResourceCalculationSheetManagedDefineSearchResultDto
                        {
                            Content = managedDefine.SpreadsheetNamedReference,
                            ManagedDefineName = managedDefine.Name,
                            ResourceTemplateId = calcSheetTemplate.Id,
                            Field = CalculationTemplateManagedDefinesSearchResultsField.NamedCell
                        });
                    }
                }
            }

            return new ResourceCalculationSheetManagedDefineSearchResultsDto
            {
                Results = searchResults
            };
        }
        #endregion
    }
}
