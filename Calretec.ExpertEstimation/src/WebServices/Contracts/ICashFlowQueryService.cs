/*
 * Defines the WCF query contract for cash flow scenarios, named CashFlowQueryService: fetching the
 * active scenario, fetching all scenarios and exporting activities, with each operation serialized
 * by protobuf-net through ProtoBehavior.
 */
using ProtoBuf;
using ProtoBuf.ServiceModel;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
using System.ServiceModel;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
	[ProtoContract]
	[ServiceContract(Name = "CashFlowQueryService")]
	public interface ICashFlowQueryService
	{
		[OperationContract]
		[ProtoBehavior]
		GetActiveCashFlowScenarioResponse GetActiveScenario(GetActiveCashFlowScenarioRequest request);

		[OperationContract]
		[ProtoBehavior]
		GetAllCashFlowScenarioResponse GetAllScenarios(GetAllCashFlowScenariosRequest request);

		[OperationContract]
		[ProtoBehavior]
		ExportCashFlowActivitiesToExcelResponse ExportActivitiesToExcel(ExportCashFlowActivitiesToExcelRequest request);
    }
}
