namespace Calretec.ExpertEstimation.Dtos.Search.Query;

using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Runtime.Serialization;

/// <summary>
/// Base class for all search requests.
/// </summary>
[ProtoContract]
[DataContract]
[ProtoInclude(10001, typeof(SearchDirectCostCostEstimatesRequest))]
[ProtoInclude(10002, typeof(SearchDirectCostCostEstimatesQuestionDefinesRequest))]
[ProtoInclude(10003, typeof(SearchDirectCostCostEstimatesManagedDefinesRequest))]
[ProtoInclude(10004, typeof(SearchOverheadCostCostEstimatesRequest))]
[ProtoInclude(10005, typeof(SearchOverheadCostCostEstimatesQuestionDefinesRequest))]
[ProtoInclude(10006, typeof(SearchOverheadCostCostEstimatesManagedDefinesRequest))]
[ProtoInclude(10007, typeof(SearchGroupResourceCostEstimatesRequest))]
[ProtoInclude(10008, typeof(SearchGroupResourceCostEstimatesQuestionDefinesRequest))]
[ProtoInclude(10009, typeof(SearchGroupResourceCostEstimatesManagedDefinesRequest))]
[ProtoInclude(10010, typeof(SearchTakeOffCalculationSheetsCostEstimatesRequest))]
[ProtoInclude(10011, typeof(SearchQuotationComparisonDetailsRequest))]
[ProtoInclude(10012, typeof(SearchQuotationComparisonQuotesRequest))]
[ProtoInclude(10013, typeof(SearchQuotationComparisonIndependentCostEstimatesRequest))]
[ProtoInclude(10014, typeof(SearchQuotationComparisonIndependentCostEstimatesManagedDefinesRequest))]
[ProtoInclude(10015, typeof(SearchSubcontractorComparisonIndependentCostEstimatesRequest))]
[ProtoInclude(10016, typeof(SearchSubcontractorComparisonIndependentCostEstimatesManagedDefinesRequest))]
[ProtoInclude(10017, typeof(SearchSubcontractorComparisonItemCostEstimatesRequest))]
[ProtoInclude(10018, typeof(SearchSubcontractorComparisonItemCostEstimatesManagedDefinesRequest))]
[ProtoInclude(10019, typeof(SearchMatrixCostEstimateTemplateCostEstimatesRequest))]
[ProtoInclude(10020, typeof(SearchMatrixCostEstimateTemplateCostEstimatesManagedDefinesRequest))]
[ProtoInclude(10021, typeof(SearchResourceCalculationTemplateCalculationSheetsRequest))]
[ProtoInclude(10022, typeof(SearchResourceCalculationSheetManagedDefinesRequest))]
[ProtoInclude(10023, typeof(SearchSpreadGroupsRequest))]
[ProtoInclude(10024, typeof(SearchProjectSummaryPremarginAdjustmentsRequest))]
[ProtoInclude(10025, typeof(SearchProjectSummaryRiskAndOpportunitiesRequest))]
[ProtoInclude(10026, typeof(SearchProjectSummaryPostmarginAdjustmentsRequest))]
[ProtoInclude(10027, typeof(SearchSpreadNominationsRequest))]
[ProtoInclude(10028, typeof(SearchTodoListRequest))]
public abstract class SearchRequestBase : IRequest, IRequestResponse {
    /// <summary>
    /// String to search for.
    /// </summary>
    [ProtoMember(1)]
    [DataMember]
    public string SearchString { get; set; }
}
