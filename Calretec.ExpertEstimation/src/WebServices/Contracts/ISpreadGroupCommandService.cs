/*
 * WCF command contract for spread groups: adding a group, removing and reinserting groups, and
 * updating a group's allocation, name, description and unit. Request and response types resolve
 * through this file's using directives, and each operation is sent with protobuf-net
 * serialization.
 */
using ProtoBuf;
using ProtoBuf.ServiceModel;
using System.ServiceModel;
using Calretec.ExpertEstimation.WebServices.SpreadGroup;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ProtoContract]
    [ServiceContract(Name = "SpreadGroupCommandService")]
    public interface ISpreadGroupCommandService
    {
        [OperationContract]
        [ProtoBehavior]
        AddSpreadGroupResponse AddSpreadGroup(AddSpreadGroupRequest request);

        [OperationContract]
        [ProtoBehavior]
        RemoveGroupsResponse RemoveGroups(RemoveGroupsRequest request);

        [OperationContract]
        [ProtoBehavior]
        ReInsertGroupsResponse ReInsertGroups(ReInsertGroupsRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateSpreadGroupAllocationResponse UpdateSpreadGroupAllocation(UpdateSpreadGroupAllocationRequest request);

        /// <summary>
        /// UpdateName and UpdateDescription share simple type names with the take-off set command
        /// contract, and this file's usings decide which types bind here.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        UpdateNameResponse UpdateName(UpdateNameRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateDescriptionResponse UpdateDescription(UpdateDescriptionRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateUnitResponse UpdateUnit(UpdateUnitRequest request);
    }
}
