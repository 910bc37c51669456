using System.ServiceModel;

using ProtoBuf;
using ProtoBuf.ServiceModel;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Dtos.Search.Query;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    /// <summary>
    /// The Name sets the contract name used in metadata and default actions. Changing it, or any
    /// method name below, changes what existing clients must call, whereas renaming the interface
    /// does not.
    /// </summary>
    [ProtoContract]
    [ServiceContract(Name = "SearchQuery")]
    public interface ISearchQueryService
    {
        /// <summary>
        /// This and the next two operations form the direct cost triple: the base search plus
        /// QuestionDefines and ManagedDefines variants. The overhead and group resource blocks
        /// below repeat the same shape, so a new area that follows it needs three methods and three
        /// request/response pairs.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        SearchDirectCostCostEstimatesResponse SearchDirectCostCostEstimates(SearchDirectCostCostEstimatesRequest request);
        [OperationContract]
        [ProtoBehavior]
        SearchDirectCostCostEstimatesQuestionDefinesResponse SearchDirectCostCostEstimatesQuestionDefines(SearchDirectCostCostEstimatesQuestionDefinesRequest request);
        [OperationContract]
        [ProtoBehavior]
        SearchDirectCostCostEstimatesManagedDefinesResponse SearchDirectCostCostEstimatesManagedDefines(SearchDirectCostCostEstimatesManagedDefinesRequest request);
        [OperationContract]
        [ProtoBehavior]
        SearchOverheadCostCostEstimatesResponse SearchOverheadCostCostEstimates(SearchOverheadCostCostEstimatesRequest request);
        [OperationContract]
        [ProtoBehavior]
        SearchOverheadCostCostEstimatesQuestionDefinesResponse SearchOverheadCostCostEstimatesQuestionDefines(SearchOverheadCostCostEstimatesQuestionDefinesRequest request);
        [OperationContract]
        [ProtoBehavior]
        SearchOverheadCostCostEstimatesManagedDefinesResponse SearchOverheadCostCostEstimatesManagedDefines(SearchOverheadCostCostEstimatesManagedDefinesRequest request);
        [OperationContract]
        [ProtoBehavior]
        SearchGroupResourceCostEstimatesResponse SearchGroupResourceCostEstimates(SearchGroupResourceCostEstimatesRequest request);
        [OperationContract]
        [ProtoBehavior]
        SearchGroupResourceCostEstimatesQuestionDefinesResponse SearchGroupResourceCostEstimatesQuestionDefines(SearchGroupResourceCostEstimatesQuestionDefinesRequest request);
        [OperationContract]
        [ProtoBehavior]
        SearchGroupResourceCostEstimatesManagedDefinesResponse SearchGroupResourceCostEstimatesManagedDefines(SearchGroupResourceCostEstimatesManagedDefinesRequest request);
        /// <summary>
        /// Take-off calculation sheets have only a single search operation, with no QuestionDefines
        /// or ManagedDefines companions.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        SearchTakeOffCalculationSheetsCostEstimatesResponse SearchTakeOffCalculationSheetsCostEstimates(SearchTakeOffCalculationSheetsCostEstimatesRequest request);
        [OperationContract]
        [ProtoBehavior]
        SearchTodoListResponse SearchTodoList(SearchTodoListRequest request);
        /// <summary>
        /// The quotation comparison searches cover details, quotes and independent cost estimates.
        /// Only the independent cost estimates search has a ManagedDefines companion, and this
        /// group has no QuestionDefines variant.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        SearchQuotationComparisonDetailsResponse SearchQuotationComparisonDetails(SearchQuotationComparisonDetailsRequest request);
        [OperationContract]
        [ProtoBehavior]
        SearchQuotationComparisonQuotesResponse SearchQuotationComparisonQuotes(SearchQuotationComparisonQuotesRequest request);
        [OperationContract]
        [ProtoBehavior]
        SearchQuotationComparisonIndependentCostEstimatesResponse SearchQuotationComparisonIndependentCostEstimates(SearchQuotationComparisonIndependentCostEstimatesRequest request);
        [OperationContract]
        [ProtoBehavior]
        SearchQuotationComparisonIndependentCostEstimatesManagedDefinesResponse SearchQuotationComparisonIndependentCostEstimatesManagedDefines(SearchQuotationComparisonIndependentCostEstimatesManagedDefinesRequest request);
        /// <summary>
        /// Subcontractor comparison offers two searches, independent cost estimates and item cost
        /// estimates, and each is paired with a ManagedDefines variant.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        SearchSubcontractorComparisonIndependentCostEstimatesResponse SearchSubcontractorComparisonIndependentCostEstimates(SearchSubcontractorComparisonIndependentCostEstimatesRequest request);
        [OperationContract]
        [ProtoBehavior]
        SearchSubcontractorComparisonIndependentCostEstimatesManagedDefinesResponse SearchSubcontractorComparisonIndependentCostEstimatesManagedDefines(SearchSubcontractorComparisonIndependentCostEstimatesManagedDefinesRequest request);
        [OperationContract]
        [ProtoBehavior]
        SearchSubcontractorComparisonItemCostEstimatesResponse SearchSubcontractorComparisonItemCostEstimates(SearchSubcontractorComparisonItemCostEstimatesRequest request);
        [OperationContract]
        [ProtoBehavior]
        SearchSubcontractorComparisonItemCostEstimatesManagedDefinesResponse SearchSubcontractorComparisonItemCostEstimatesManagedDefines(SearchSubcontractorComparisonItemCostEstimatesManagedDefinesRequest request);
        /// <summary>
        /// The matrix cost estimate template search is paired with a ManagedDefines variant and has
        /// no QuestionDefines variant.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        SearchMatrixCostEstimateTemplateCostEstimatesResponse SearchMatrixCostEstimateTemplateCostEstimates(SearchMatrixCostEstimateTemplateCostEstimatesRequest request);
        [OperationContract]
        [ProtoBehavior]
        SearchMatrixCostEstimateTemplateCostEstimatesManagedDefinesResponse SearchMatrixCostEstimateTemplateCostEstimatesManagedDefines(SearchMatrixCostEstimateTemplateCostEstimatesManagedDefinesRequest request);
        /// <summary>
        /// The resource calculation template search pairs with a ManagedDefines search whose name
        /// drops the word Template, so the two names do not share a common prefix.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        SearchResourceCalculationTemplateCalculationSheetsResponse SearchResourceCalculationTemplateCalculationSheets(SearchResourceCalculationTemplateCalculationSheetsRequest request);
        [OperationContract]
        [ProtoBehavior]
        SearchResourceCalculationSheetManagedDefinesResponse SearchResourceCalculationSheetManagedDefines(SearchResourceCalculationSheetManagedDefinesRequest request);
        /// <summary>
        /// Spread nominations and spread groups are two separate searches, each with its own
        /// message types and no define companions.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        SearchSpreadNominationsResponse SearchSpreadNominations(SearchSpreadNominationsRequest request);
        [OperationContract]
        [ProtoBehavior]
        SearchSpreadGroupsResponse SearchSpreadGroups(SearchSpreadGroupsRequest request);
        /// <summary>
        /// The three project summary searches split adjustments into premargin, risk and
        /// opportunity, and postmargin operations, each with its own message types.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        SearchProjectSummaryPremarginAdjustmentsResponse SearchProjectSummaryPremarginAdjustments(SearchProjectSummaryPremarginAdjustmentsRequest request);
        [OperationContract]
        [ProtoBehavior]
        SearchProjectSummaryRiskAndOpportunitiesResponse SearchProjectSummaryRiskAndOpportunities(SearchProjectSummaryRiskAndOpportunitiesRequest request);
        [OperationContract]
        [ProtoBehavior]
        SearchProjectSummaryPostmarginAdjustmentsResponse SearchProjectSummaryPostmarginAdjustments(SearchProjectSummaryPostmarginAdjustmentsRequest request);
    }
}
