/*
 * Declares text searches within one project. Each member takes a project id and a search string
 * and returns its own results DTO type.
 */
using System;
using Calretec.ExpertEstimation.Dtos.Search;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public interface ISearchQueryDomainService
    {
        /// <summary>
        /// Direct cost, overhead cost and group resource areas each have three searches: cost
        /// estimates, their question defines and their managed defines.
        /// </summary>
        DirectCostCostEstimatesSearchResultsDto SearchDirectCostCostEstimates(Guid projectId, string searchString);

        DirectCostCostEstimatesQuestionDefinesSearchResultsDto SearchDirectCostCostEstimatesQuestionDefines(Guid projectId, string searchString);

        DirectCostCostEstimatesManagedDefinesSearchResultsDto SearchDirectCostCostEstimatesManagedDefines(Guid projectId, string searchString);

        OverheadCostCostEstimatesSearchResultsDto SearchOverheadCostCostEstimates(Guid projectId, string searchString);

        OverheadCostCostEstimatesQuestionDefinesSearchResultsDto SearchOverheadCostCostEstimatesQuestionDefines(Guid projectId, string searchString);

        OverheadCostCostEstimatesManagedDefinesSearchResultsDto SearchOverheadCostCostEstimatesManagedDefines(Guid projectId, string searchString);

        GroupResourceCostEstimatesSearchResultsDto SearchGroupResourceCostEstimates(Guid projectId, string searchString);

        GroupResourceCostEstimatesQuestionDefinesSearchResultsDto SearchGroupResourceCostEstimatesQuestionDefines(Guid projectId, string searchString);

        GroupResourceCostEstimatesManagedDefinesSearchResultsDto SearchGroupResourceCostEstimatesManagedDefines(Guid projectId, string searchString);

        /// <summary>
        /// Take-off calculation sheets and the to-do list each have a single search.
        /// </summary>
        TakeOffCalculationSheetsSearchResultsDto SearchTakeOffCalculationSheets(Guid projectId, string searchString);

        TodoListSearchResultsDto SearchTodoList(Guid projectId, string searchString);

        /// <summary>
        /// Quotation comparison searches cover details, quotes, independent cost estimates and
        /// those estimates' managed defines.
        /// </summary>
        QuotationComparisonDetailsSearchResultsDto SearchQuotationComparisonDetails(Guid projectId, string searchString);

        QuotationComparisonQuotesSearchResultsDto SearchQuotationComparisonQuotes(Guid projectId, string searchString);

        QuotationComparisonIndependentCostEstimateSearchResultsDto SearchQuotationComparisonIndependentCostEstimates(Guid projectId, string searchString);

        QuotationComparisonIndependentCostEstimateManagedDefineSearchResultsDto SearchQuotationComparisonIndependentCostEstimatesManagedDefines(Guid projectId, string searchString);

        /// <summary>
        /// Subcontractor comparison searches cover independent cost estimates and item cost
        /// estimates, each with a separate managed-defines search.
        /// </summary>
        SubcontractorComparisonIndependentCostEstimateSearchResultsDto SearchSubcontractorComparisonIndependentCostEstimates(Guid projectId, string searchString);

        SubcontractorComparisonIndependentCostEstimatesManagedDefinesSearchResultsDto SearchSubcontractorComparisonIndependentCostEstimatesManagedDefines(Guid projectId, string searchString);

        SubcontractorComparisonItemCostEstimateSearchResultsDto SearchSubcontractorComparisonItemCostEstimates(Guid projectId, string searchString);

        SubcontractorComparisonItemCostEstimatesManagedDefinesSearchResultsDto SearchSubcontractorComparisonItemCostEstimatesManagedDefines(Guid projectId, string searchString);

        /// <summary>
        /// Matrix cost estimate templates are searched for cost estimates and their managed
        /// defines.
        /// </summary>
        MatrixCostEstimateTemplateCostEstimateSearchResultsDto SearchMatrixCostEstimateTemplateCostEstimates(Guid projectId, string searchString);

        MatrixCostEstimateTemplateCostEstimatesManagedDefinesSearchResultsDto SearchMatrixCostEstimateTemplateCostEstimatesManagedDefines(Guid projectId, string searchString);

        /// <summary>
        /// Resource calculation template calculation sheets. Managed defines on resource
        /// calculation sheets are searched by the last member.
        /// </summary>
        ResourceCalculationTemplateCalculationSheetSearchResultsDto SearchResourceCalculationTemplateCalculationSheets(Guid projectId, string searchString);

        /// <summary>
        /// Spread searches are split into nominations and groups.
        /// </summary>
        SpreadNominationsSearchResultsDto SearchSpreadNominations(Guid projectId, string searchString);

        SpreadGroupsSearchResultsDto SearchSpreadGroups(Guid projectId, string searchString);

        /// <summary>
        /// Project summary searches cover premargin adjustments, risks and opportunities, and
        /// postmargin adjustments.
        /// </summary>
        ProjectSummaryPremarginAdjustmentsSearchResultsDto SearchProjectSummaryPremarginAdjustments(Guid projectId, string searchString);

        ProjectSummaryRiskAndOpportunitiesSearchResultsDto SearchProjectSummaryRiskAndOpportunities(Guid projectId, string searchString);

        ProjectSummaryPostmarginAdjustmentsSearchResultsDto SearchProjectSummaryPostmarginAdjustments(Guid projectId, string searchString);

        ResourceCalculationSheetManagedDefineSearchResultsDto SearchResourceCalculationSheetManagedDefines(Guid projectId, string searchString);
    }
}
