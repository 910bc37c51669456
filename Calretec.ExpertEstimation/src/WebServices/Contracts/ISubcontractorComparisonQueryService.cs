/*
 * WCF query contract for subcontractor comparisons, their analysis, and cost estimates for
 * subcontractors and subcontractor items, all serialized by protobuf-net. Its request and response
 * types resolve through the subcontractor comparison and cost estimate query DTO namespaces.
 */
using ProtoBuf;
using ProtoBuf.ServiceModel;
using System.ServiceModel;
using Calretec.ExpertEstimation.Dtos.SubcontractorComparison.Query;
using Calretec.ExpertEstimation.Dtos.CostEstimates.Query;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ProtoContract]
    [ServiceContract(Name = "SubcontractorComparisonQueryService")]
    public interface ISubcontractorComparisonQueryService
    {
        [OperationContract]
        [ProtoBehavior]
        GetSubcontractorComparisonsResponse GetSubcontractorComparisons(GetSubcontractorComparisonsRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetSubcontractorItemCostEstimateResponse GetSubcontractorItemCostEstimate(GetSubcontractorItemCostEstimateRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetSubcontractorComparisonAnalysisResponse GetSubcontractorComparisonAnalysis(GetSubcontractorComparisonAnalysisRequest request);

        /// <summary>
        /// The request type for GetSubcontractorCostEstimate is named
        /// GetSubcontractorComparisonCostEstimateRequest, not after the method.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        GetSubcontractorCostEstimateResponse GetSubcontractorCostEstimate(GetSubcontractorComparisonCostEstimateRequest request);
    }
}
