/*
 * Declares the WCF contract that lists the available functions for each editing area: cost
 * estimates, direct and overhead cost schedules, take-offs, and resource and metric calculation
 * sheets. Each area has its own request-reply operation and DTO pair from
 * Dtos.FunctionMetadata.Query, encoded by protobuf-net.
 */
using System.ServiceModel;
using ProtoBuf;
using ProtoBuf.ServiceModel;
using Calretec.ExpertEstimation.Dtos.FunctionMetadata.Query;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    /// <summary>
    /// Unlike the two cost schedule contracts, this one has no StreamedResponseData attribute.
    /// Supporting a new area means adding a new operation with a method name distinct from the
    /// existing ones.
    /// </summary>
    [ProtoContract]
    [ServiceContract(Name = "FunctionMetadataQuery")]
    public interface IFunctionMetadataQueryService
    {
        [OperationContract]
        [ProtoBehavior]
        GetCostEstimateFunctionsResponse GetCostEstimateFunctions(GetCostEstimateFunctionsRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetDirectCostScheduleFunctionsResponse GetDirectCostScheduleFunctions(GetDirectCostScheduleFunctionsRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetOverheadCostScheduleFunctionsResponse GetOverheadCostScheduleFunctions(GetOverheadCostScheduleFunctionsRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetTakeOffFunctionsResponse GetTakeOffFunctions(GetTakeOffFunctionsRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetResourceCalculationSheetFunctionsResponse GetResourceCalculationSheetFunctions(GetResourceCalculationSheetFunctionsRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetMetricCalculationSheetFunctionsResponse GetMetricCalculationSheetFunctions(GetMetricCalculationSheetFunctionsRequest request);
    }
}
