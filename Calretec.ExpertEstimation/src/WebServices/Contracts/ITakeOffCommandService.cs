/*
 * WCF contract, named TakeOffCommand, with two protobuf-serialized operations: one updates a
 * take-off and one saves take-off attributes.
 */
using ProtoBuf;
using ProtoBuf.ServiceModel;
using System.ServiceModel;
using Calretec.ExpertEstimation.WebServices.TakeOff;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ProtoContract]
    [ServiceContract(Name = "TakeOffCommand")]
    public interface ITakeOffCommandService
    {
        [OperationContract]
        [ProtoBehavior]
        UpdateTakeOffResponse UpdateTakeOff(UpdateTakeOffRequest request);

        /// <summary>
        /// The save operation answers with SetTakeOffAttributesResponse, a name that differs from
        /// both its method and its request.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        SetTakeOffAttributesResponse SaveTakeOffAttributes(SaveTakeOffAttributesRequest request);

    }
}
