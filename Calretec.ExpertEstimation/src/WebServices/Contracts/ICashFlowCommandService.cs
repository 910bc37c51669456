/*
 * Defines the WCF command contract for cash flow scenarios, named CashFlowCommandService:
 * creating, importing, deleting, reinserting, duplicating and activating scenarios, editing their
 * name, description and options, and editing activity dates, predecessors and quantities. Each
 * operation takes one request and returns its own response type, serialized by protobuf-net
 * through ProtoBehavior.
 */
using ProtoBuf;
using ProtoBuf.ServiceModel;
using Calretec.ExpertEstimation.WebServices.Cashflow;
using System.ServiceModel;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
	/// <summary>
	/// The ServiceContract name, not the interface name, is the contract name clients bind to.
	/// </summary>
	[ProtoContract]
	[ServiceContract(Name = "CashFlowCommandService")]
	public interface ICashFlowCommandService
	{
		[OperationContract]
		[ProtoBehavior]
		CreateScenarioResponse CreateScenario(CreateScenarioRequest request);

		[OperationContract]
		[ProtoBehavior]
		ImportScenarioResponse ImportScenario(ImportScenarioRequest request);

		[OperationContract]
		[ProtoBehavior]
		DeleteScenariosResponse DeleteScenarios(DeleteScenariosRequest request);

		[OperationContract]
		[ProtoBehavior]
		ReinsertScenariosResponse ReInsertScenarios(ReInsertScenariosRequest request);

		[OperationContract]
		[ProtoBehavior]
		UpdateScenarioNameResponse UpdateScenarioName(UpdateScenarioNameRequest request);

		[OperationContract]
		[ProtoBehavior]
		UpdateScenarioDescriptionResponse UpdateScenarioDescription(UpdateScenarioDescriptionRequest request);

		[OperationContract]
		[ProtoBehavior]
		UpdateScenarioOptionsResponse UpdateScenarioOptions(UpdateScenarioOptionsRequest request);

		/// <summary>
		/// Start and finish dates can be set together here, or separately by the next two
		/// operations.
		/// </summary>
		[OperationContract]
		[ProtoBehavior]
		UpdateStartAndFinishDatesResponse UpdateActivityStartAndFinishDates(UpdateActivityStartAndFinishDatesRequest request);

		[OperationContract]
		[ProtoBehavior]
		UpdateActivityStartDateResponse UpdateActivityStartDate(UpdateActivityStartDateRequest request);

		[OperationContract]
		[ProtoBehavior]
		UpdateActivityFinishDateResponse UpdateActivityFinishDate(UpdateActivityFinishDateRequest request);

		[OperationContract]
		[ProtoBehavior]
		UpdateActivityPredecessorsResponse UpdateActivityPredecessors(UpdateActivityPredecessorsRequest request);

		/// <summary>
		/// Single and batch quantity updates are separate operations with separate request and
		/// response types.
		/// </summary>
		[OperationContract]
		[ProtoBehavior]
		UpdateActivityQuantityResponse UpdateActivityQuantity(UpdateActivityQuantityRequest requests);

		[OperationContract]
		[ProtoBehavior]
		UpdateActivityQuantitiesResponse UpdateActivityQuantities(UpdateActivityQuantitiesRequest requests);

		[OperationContract]
		[ProtoBehavior]
		UpdateActivitiesResponse UpdateActivities(UpdateActivitiesRequest requests);

		[OperationContract]
		[ProtoBehavior]
		SetActiveScenarioResponse SetActiveScenario(SetActiveScenarioRequest request);

		[OperationContract]
		[ProtoBehavior]
		DuplicateScenarioResponse DuplicateScenario(DuplicateScenarioRequest request);
	}
}
