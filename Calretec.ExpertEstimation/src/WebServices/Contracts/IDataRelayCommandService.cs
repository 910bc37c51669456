/*
 * Declares the DataRelayCommandService WCF contract. Two operations apply a data relay paste to a
 * direct or an overhead cost schedule, and two revert such operations. Each operation has its own
 * request and response types, and protobuf-net encodes all of them.
 */
using ProtoBuf;
using ProtoBuf.ServiceModel;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using System.ServiceModel;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ProtoContract]
    [ServiceContract(Name = "DataRelayCommandService")]
    public interface IDataRelayCommandService
    {
        [OperationContract]
        [ProtoBehavior]
        DirectDataRelayPasteResponse ExecuteDirectScheduleDataRelayOperation(DirectCostDataRelayPasteRequest request);

        [OperationContract]
        [ProtoBehavior]
        OverheadDataRelayPasteResponse ExecuteOverheadScheduleDataRelayOperation(OverheadCostDataRelayPasteRequest request);

        /// <summary>
        /// The contract declares no link between a revert and an earlier paste beyond what the
        /// revert request message carries.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        RevertDirectCostDataRelayOperationResponse RevertDirectCostDataRelayOperation(RevertDirectCostDataRelayOperationRequest request);

        [OperationContract]
        [ProtoBehavior]
        RevertOverheadCostDataRelayOperationResponse RevertOverheadCostDataRelayOperation(RevertOverheadCostDataRelayOperationRequest request);
    }
}
