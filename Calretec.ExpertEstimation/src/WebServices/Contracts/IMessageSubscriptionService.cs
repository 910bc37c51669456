/*
 * Declares the duplex subscription contract. Clients register and unregister, subscribe and
 * unsubscribe for a project's messages, and subscribe to or update linked-project subscriptions.
 * The server delivers messages back through the IMessageSubscriber callback, and all calls here
 * are protobuf-serialized request/response operations.
 */
using System.ServiceModel;

using ProtoBuf;
using ProtoBuf.ServiceModel;

using Calretec.ExpertEstimation.Dtos.MessageSubscription.Query;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    /// <summary>
    /// SessionMode.Required ties the callback channel to a session, so the binding must support
    /// both sessions and duplex communication.
    /// </summary>
    [ServiceContract(CallbackContract = typeof(IMessageSubscriber), SessionMode = SessionMode.Required)]
    [ProtoContract]
    public interface IMessageSubscriptionService
    {
        [OperationContract]
        [ProtoBehavior]
        RegisterClientResponse RegisterClient(RegisterClientRequest request);

        [OperationContract]
        [ProtoBehavior]
        UnregisterClientResponse UnregisterClient(UnregisterClientRequest request);

        [OperationContract]
        [ProtoBehavior]
        SubscribeForProjectMessagesResponse SubscribeForProjectMessages(SubscribeForProjectMessagesRequest request);

        [OperationContract]
        [ProtoBehavior]
        UnsubscribeForProjectMessagesResponse UnsubscribeForProjectMessages(UnsubscribeForProjectMessagesRequest request);

        [OperationContract]
        [ProtoBehavior]
        SubscribeToLinkedProjectsResponse SubscribeToLinkedProjects(SubscribeToLinkedProjectsRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateLinkedProjectSubscriptionsResponse UpdateLinkedProjectSubscriptions(UpdateLinkedProjectSubscriptionsRequest request);
    }
}
