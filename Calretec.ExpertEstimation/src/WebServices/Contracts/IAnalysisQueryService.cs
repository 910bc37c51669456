/*
 * Defines the WCF analysis query contract, published under the name Analysis, where each operation
 * takes one request object and returns one response object. Every operation carries ProtoBehavior,
 * so protobuf-net serializes its messages instead of the default data contract serializer, and
 * request and response types must be protobuf-serializable.
 */
using Calretec.ExpertEstimation.Dtos.Analysis.CostFlow;
using Calretec.ExpertEstimation.Dtos.Analysis.CurrencyAnalysis;
using Calretec.ExpertEstimation.Dtos.Analysis.EscalationAnalysis;
using Calretec.ExpertEstimation.Dtos.Analysis.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.Analysis.ProjectSummary;
using Calretec.ExpertEstimation.Dtos.Analysis.ResourceFlow;
using Calretec.ExpertEstimation.Dtos.Analysis.UserColumn;
using ProtoBuf;
using ProtoBuf.ServiceModel;
using System.ServiceModel;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
	/// <summary>
	/// Clients see the ServiceContract name rather than the interface name, so changing that name
	/// changes the contract they bind to.
	/// </summary>
	[ProtoContract]
	[ServiceContract(Name = "Analysis")]
	public interface IAnalysisQueryService
	{
		[OperationContract]
		[ProtoBehavior]
		ResourceFlowResponse  GetResourceFlow(GetResourceFlowRequest request);

		[OperationContract]
		[ProtoBehavior]
		CostFlowResponse GetCostFlow(CostFlowRequest request);

		/// <summary>
		/// Schedule and resource user column analyses share one request type, while the direct and
		/// overhead variants below take their own.
		/// </summary>
		[OperationContract]
		[ProtoBehavior]
		UserColumnAnalysisResponse GetScheduleUserColumnAnalysisResults(GetUserColumnAnalysisRequest request);

		[OperationContract]
		[ProtoBehavior]
		UserColumnAnalysisResponse GetResourceUserColumnAnalysisResults(GetUserColumnAnalysisRequest request);

		[OperationContract]
		[ProtoBehavior]
		UserColumnAnalysisResponse GetDirectUserColumnAnalysisResults(GetDirectUserColumnAnalysisRequest request);

		[OperationContract]
		[ProtoBehavior]
		UserColumnAnalysisResponse GetOverheadUserColumnAnalysisResults(GetOverheadUserColumnAnalysisRequest request);

		[OperationContract]
		[ProtoBehavior]
		GlobalDefineAnalysisResponse GetGlobalDefineAnalysisResults(GetGlobalDefinesAnalysisRequest request);

		[OperationContract]
		[ProtoBehavior]
		ProjectSummaryAnalysisResponse GetProjectSummaryAnalysisResult(GetProjectSummaryAnalysisRequest request);

		[OperationContract]
		[ProtoBehavior]
		GetCurrencyAnalysisResponse GetCurrencyAnalysisResults(GetCurrencyAnalysisRequest request);

		/// <summary>
		/// Operation names default to method names, so renaming this or any other method changes
		/// the operation clients call.
		/// </summary>
		[OperationContract]
		[ProtoBehavior]
		EscalationScheduleItemAnalysisResponse EscalationScheduleItemCalculationResult(GetEscalationScheduleItemAnalysisRequest request);
	}
}
