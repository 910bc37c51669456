/*
 * WCF command contract, named TakeOffSetCommand, for take-off sets. It adds them either plainly or
 * with details, removes, reinserts and pastes them, updates their fields, name, description and
 * reference name, and asks whether defines are in use. Each operation is a single
 * protobuf-serialized request/response call, with types drawn through the file's take-off set,
 * take-off and web service using directives.
 */
using ProtoBuf;
using ProtoBuf.ServiceModel;
using System.ServiceModel;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.WebServices.TakeOffSets;
using Calretec.ExpertEstimation.Dtos.TakeOffs.Query;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ProtoContract]
    [ServiceContract(Name = "TakeOffSetCommand")]
    public interface ITakeOffSetCommandService
    {
        [OperationContract]
        [ProtoBehavior]
        AddTakeOffSetResponse AddTakeOffSet(AddTakeOffSetRequest request);

        /// <summary>
        /// AddTakeOffSetWithDetails takes a CreateTakeOffSetRequest rather than a request named
        /// after the method.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        AddTakeOffSetWithDetailsResponse AddTakeOffSetWithDetails(CreateTakeOffSetRequest request);

        [OperationContract]
        [ProtoBehavior]
        RemoveTakeOffSetsResponse RemoveTakeOffSets(RemoveTakeOffSetsRequest request);

        [OperationContract]
        [ProtoBehavior]
        ReInsertTakeOffSetsResponse ReInsertTakeOffSets(ReInsertTakeOffSetsRequest request);

        [OperationContract]
        [ProtoBehavior]
        PasteTakeOffSetsResponse PasteTakeOffSets(PasteTakeOffSetsRequest request);
        
        /// <summary>
        /// On the wire the operation is UpdateFields, the method name, not a name derived from its
        /// UpdateTakeOffSets message types.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        UpdateTakeOffSetsResponse UpdateFields(UpdateTakeOffSetsRequest request);
        
        [OperationContract]
        [ProtoBehavior]
        UpdateNameResponse UpdateName(UpdateNameRequest request);
        
        [OperationContract]
        [ProtoBehavior]
        UpdateDescriptionResponse UpdateDescription(UpdateDescriptionRequest request);
        
        [OperationContract]
        [ProtoBehavior]
        UpdateReferenceNameResponse UpdateReferenceName(UpdateReferenceNameRequest request);

        [OperationContract]
        [ProtoBehavior]
        AreDefinesInUseResponse AreDefinesInUse(AreDefinesInUseRequest request);
    }
}
