using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Events;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker
{
	/// <summary>
	/// Routes server messages, client messages and client requests to subscribed handlers; only
	/// requests report back whether a handler took them.
	/// </summary>
	public interface IClientEventBroker
	{
        /// <summary>
        /// Adds a subscriber to the collection
        /// </summary>
        /// <param name="instance"></param>
		void Subscribe(IHandle instance);

        /// <summary>
        /// Removes the subscriber from the subscription collection.
        /// </summary>
        /// <param name="instance"></param>
		void UnSubscribe(IHandle instance);

        /// <summary>
        /// Removes all subscriptions.
        /// </summary>
		void UnSubscribeAll();
		
		/// <summary>
		/// Publish a message from the server to the UI.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="serverMessage"></param>
		void PublishServerMessage<T>(T serverMessage) where T : IMessage;

        /// <summary>
        /// Publish a message from or to the client (ie not originating from the server).
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="clientMessage"></param>
        void PublishClientMessage<T>(T clientMessage) where T : IClientMessage;

		/// <summary>
		/// Sends a request to the client expecting it to be handled. If the request is not marked as handled, it "bubbles" back up the view structure as this is where most request in the client are handled.
		/// Server requests are not handled by the UI ever.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <returns></returns>
        /// <param name="clientRequest"></param>
        /// <param name="raiseExceptionWhenNotHandled"></param>
        bool PublishClientRequest<T>(T clientRequest, bool raiseExceptionWhenNotHandled = true) where T : IClientRequest;
    }
}
