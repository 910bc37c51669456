/*
 * WCF contract, named SpreadAnalysis, with one protobuf-serialized operation that returns spread
 * results for a request taken from the spread analysis query DTOs.
 */
using ProtoBuf;
using ProtoBuf.ServiceModel;
using System.ServiceModel;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis.Query;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ProtoContract]
    [ServiceContract(Name = "SpreadAnalysis")]
    public interface ISpreadAnalysisQueryService
    {
        [OperationContract]
        [ProtoBehavior]
        GetSpreadResultsResponse GetSpreadResults(GetSpreadResultsRequest request);
    }
}
