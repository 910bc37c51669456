/*
 * Callback interface through which the server pushes messages and pings to clients registered via
 * IMessageSubscriptionService.
 */
using System.ServiceModel;

using ProtoBuf;
using ProtoBuf.ServiceModel;

using Calretec.ExpertEstimation.Dtos.MessageSubscription.Query;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ServiceKnownType("GetKnownTypes", typeof(MessageTypesResolver))]
    [ProtoContract]
    public interface IMessageSubscriber
    {
        /// <summary>
        /// Because the call is one-way, the server's call returns without waiting for the client,
        /// and a failure in the client's handler is not reported back.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        [ProtoBehavior]
        void ReceiveMessage(ReceiveMessageRequest request);

        [OperationContract(IsOneWay = true)]
        [ProtoBehavior]
        void ReceivePingMessage(PingMessageRequest request);
    }
}
