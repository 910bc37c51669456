/*
 * Declares the WCF contract that clients see under the name CostEstimateQuery. Its nineteen
 * operations each take exactly one request message and return exactly one response message, both
 * from the Dtos.CostEstimates.Query namespace. Every operation carries ProtoBehavior, so
 * protobuf-net, not the default data contract serializer, encodes its messages, and client proxies
 * must be set up the same way to talk to it. The interface declares no session or call order, so
 * each operation stands alone and callers may use any of them in any sequence.
 */
using ProtoBuf;
using ProtoBuf.ServiceModel;
using Calretec.ExpertEstimation.Dtos.CostEstimates.Query;
using System.ServiceModel;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ProtoContract]
    [ServiceContract(Name = "CostEstimateQuery")]
    public interface ICostEstimateQueryService
    {
        /// <summary>
        /// OperationContract has no explicit Name here, so the operation name on the wire is the
        /// method name; renaming any method in this interface changes the action that existing
        /// clients call.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        GetDirectCostScheduleItemCostEstimateResponse GetDirectCostScheduleItemCostEstimate(GetDirectCostScheduleItemCostEstimateRequest request);

        /// <summary>
        /// ProtoBehavior is applied per operation rather than to the whole contract, so an
        /// operation added without it would use the default serializer while its neighbours use
        /// protobuf-net; its request and response types must be protobuf-net serializable.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        GetDirectCostScheduleCostEstimatesResponse GetDirectCostScheduleCostEstimates(GetDirectCostScheduleCostEstimatesRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetOverheadCostScheduleItemCostEstimateResponse GetOverheadCostScheduleItemCostEstimate(GetOverheadCostScheduleItemCostEstimateRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetOverheadCostScheduleCostEstimatesResponse GetOverheadCostScheduleCostEstimates(GetOverheadCostScheduleCostEstimatesRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetGroupResourceCostEstimateResponse GetGroupResourceCostEstimate(GetGroupResourceCostEstimateRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetMatrixTemplateCostEstimateResponse GetMatrixTemplateCostEstimate(GetMatrixTemplateCostEstimateRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetQuotationCostEstimateResponse GetQuotationCostEstimate(GetQuotationCostEstimateRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetSubcontractorComparisonCostEstimateResponse GetSubcontractorComparisonCostEstimate(GetSubcontractorComparisonCostEstimateRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetSubcontractorItemCostEstimateResponse GetSubcontractorItemCostEstimate(GetSubcontractorItemCostEstimateRequest request);

        /// <summary>
        /// Clients address this operation as GetAllCostEstimateMatrixItemUsage, the method name,
        /// even though its request and response types carry the longer
        /// GetAllCostEstimateLineMatrixItemUsage name.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        GetAllCostEstimateLineMatrixItemUsageResponse GetAllCostEstimateMatrixItemUsage(GetAllCostEstimateLineMatrixItemUsageRequest request);

        /// <summary>
        /// Direct cost and overhead cost operations come in matching pairs with separate message
        /// types, so a change made to one side's messages does not carry over to the other.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        GetDirectCostScheduleItemEstimateLineResultsResponse GetDirectCostScheduleItemEstimateLineResults(GetDirectCostScheduleItemEstimateLineResultsRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetOverheadCostScheduleItemEstimateLineResultsResponse GetOverheadCostScheduleItemEstimateLineResults(GetOverheadCostScheduleItemEstimateLineResultsRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetGroupResourceEstimateLineResultsResponse GetGroupResourceEstimateLineResults(GetGroupResourceEstimateLineResultsRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetQuestionDefinesForGroupResourceResponse GetQuestionDefinesForGroupResource(GetQuestionDefinesForGroupResourceRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetQuestionDefinesForScheduleEstimateResponse GetQuestionDefinesForScheduleEstimate(GetQuestionDefinesForScheduleEstimateRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetManagedDefinesForQuotationCostEstimateResponse GetManagedDefinesForQuotationCostEstimate(GetManagedDefinesForQuotationCostEstimateRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetQuotationCostEstimateSummaryResponse GetQuotationCostEstimateSummary(GetQuotationCostEstimateSummaryRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetSubcontractorCostEstimateSummaryResponse GetSubcontractorCostEstimateSummary(GetSubcontractorCostEstimateSummaryRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetSubcontractorItemCostEstimateSummaryResponse GetSubcontractorItemCostEstimateSummary(GetSubcontractorItemCostEstimateSummaryRequest request);
    }
}
