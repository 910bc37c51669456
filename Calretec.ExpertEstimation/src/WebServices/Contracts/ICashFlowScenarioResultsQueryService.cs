/*
 * Defines a single-operation WCF contract, named CashFlowScenarioResults, that returns cash flow
 * scenario results for a request, serialized by protobuf-net.
 */
using ProtoBuf;
using ProtoBuf.ServiceModel;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios.Query;
using System.ServiceModel;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
	[ProtoContract]
	[ServiceContract(Name = "CashFlowScenarioResults")]
	public interface ICashFlowScenarioResultsQueryService
	{
		[OperationContract]
		[ProtoBehavior]
		GetCashFlowScenarioResultsResponse GetCashFlowScenarioResults(GetCashFlowScenarioResultsRequest request);
	}
}
