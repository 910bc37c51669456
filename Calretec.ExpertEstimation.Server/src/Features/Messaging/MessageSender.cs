/*
 * Pushes server messages to connected clients through each client's callback. Recipients are
 * chosen by the message's ClientId first, then by project for project-scoped messages, and
 * otherwise all clients get it. Single and batch sends fan out with Parallel.ForEach. The async
 * variants wrap the same work so that failures are logged with a caller-supplied prefix instead of
 * being thrown. A client that is not alive, or whose callback throws, is removed from the shared
 * connected-client manager, on both message sends and pings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Calretec.ExpertEstimation.Domain.Massaging;
using Calretec.ExpertEstimation.Dtos.MessageSubscription.Query;
using Calretec.ExpertEstimation.Infrastructure;
using Calretec.ExpertEstimation.Utils;
using Calretec.ExpertEstimation.WebServices.Messages;
using Serilog;

namespace Calretec.ExpertEstimation.Server.Features.Messaging
{
	public class MessageSender : IMessageSender
	{
		private readonly IConnectedClientManager _connectedClientManager;

		public MessageSender(IConnectedClientManager connectedClientManager)
		{
			_connectedClientManager = connectedClientManager;
		}

		public void SendMessageToClient(int clientId, Message message)
		{
			// An unknown or already removed client id drops the message silently.
			if (!_connectedClientManager.TryGetClient(clientId, out var client))
				return;

			Send(client, new[] {message}, VerboseLoggingEnabled);
		}

		public Task SendMessageToAllSubscribersAsync<T>(T message, string errorLogPrefix) where T : Message
		{
			return ServerTaskHelpers.RunAndCatchExceptions(() => { SendMessageToAllSubscribers(message); },
				actionExceptionAction: task => Log.Error(task.Exception, $"{errorLogPrefix} SendMessageToAllSubscribers Failed"));
		}

		public void SendMessageToAllSubscribers<T>(T message) where T : Message
		{
			// A targeted message skips project filtering: only the client with that id receives
			// it, and only if it is still connected.
			if (message.ClientId != null)
			{
				SendMessageToClient(message.ClientId.Value, message);
				return;
			}

			IReadOnlyCollection<IConnectedClient> connectedClients = (message is ProjectScopedMessage projectScopedMessage
				? _connectedClientManager.GetAllClientsForProject(projectScopedMessage.ProjectId)
				: _connectedClientManager.GetAllClients());

			if (connectedClients.Count == 0)
				return;

			// The log level is read once before the parallel loop, so the concurrent sends don't
			// each query the logger.
			bool verboseLoggingEnabled = VerboseLoggingEnabled;
			Parallel.ForEach(connectedClients,
				client => { Send(client, new Message[] {message}, verboseLoggingEnabled); });
		}

		public Task SendMessagesToAllSubscribersAsync(
			Message[] messages, string errorLogPrefix)
		{
			if (messages.Length == 0)
				return Task.CompletedTask;

			// A lone message is delegated so it follows the single-message routing, including the
			// ClientId shortcut, and logs under that method's failure text.
			if (messages.Length == 1)
				return SendMessageToAllSubscribersAsync(messages[0], errorLogPrefix);

			return ServerTaskHelpers.RunAndCatchExceptions(() => { SendMessagesToAllSubscribers(messages); },
				actionExceptionAction: task => Log.Error(task.Exception, $"{errorLogPrefix} SendMessagesToAllSubscribers Failed"));
		}

		public void SendMessagesToAllSubscribers(Message[] messages)
		{
			if (messages.Length == 0)
				return;

			if (messages.Length == 1)
			{
				SendMessageToAllSubscribers(messages[0]);
				return;
			}

			IReadOnlyCollection<IConnectedClient> connectedClients = _connectedClientManager.GetAllClients();

			if (connectedClients.Count == 0)
				return;

			bool verboseLoggingEnabled = VerboseLoggingEnabled;

			// Each client gets one ReceiveMessage call holding only its own messages. Example: A
			// is scoped to project 1, B has ClientId 7, and C is unscoped. Client 7 in project 2
			// receives [B, C], while client 3 in project 1 receives [A, C]. ToArray materialises
			// the lazy pairs before the parallel loop starts.
			Parallel.ForEach(GetMessagesPerClient(messages, connectedClients).ToArray(),
				clientMessages => { Send(clientMessages.Key, clientMessages.Value, verboseLoggingEnabled); });
		}

		private static IEnumerable<KeyValuePair<IConnectedClient, Message[]>> GetMessagesPerClient(
			Message[] messages, IReadOnlyCollection<IConnectedClient> connectedClients)
		{
			foreach (IConnectedClient client in connectedClients)
			{
				Message[] clientMessages = messages
					.Where(message => MessageIsForClient(message, client))
					.ToArray();

				// Clients with no matching message are skipped, so no empty batch is sent.
				if (clientMessages.Length > 0)
					yield return new KeyValuePair<IConnectedClient, Message[]>(client, clientMessages);
			}
		}

		private static bool MessageIsForClient(Message message, IConnectedClient client)
		{
			// Both filters must pass, so a project-scoped message that also carries a ClientId
			// needs the id and the project to match.
			if (message.ClientId.HasValue && message.ClientId != client.Id)
				return false;

			if (message is ProjectScopedMessage projectScopedMessage &&
			    projectScopedMessage.ProjectId != client.ProjectId)
				return false;
			return true;
		}

		public void PingAllSubscribers()
		{
			IConnectedClient[] clients = _connectedClientManager.GetAllClients().ToArray();

			if (clients.Length == 0)
				return;

			Log.Information("[MS][PingAllSubscribers] - Pinging {connectedClientCount} connected clients.",
				clients.Length);

			Parallel.ForEach(clients, client => { SendPing(client); });

			Log.Verbose("[MS][PingAllSubscribers] - Finished pinging all connected clients.");
		}

		#region Send

		private bool VerboseLoggingEnabled => Serilog.Log.IsEnabled(Serilog.Events.LogEventLevel.Verbose);

		/// <summary>
		/// Returns true on delivery and false once the client has been removed.
		/// </summary>
		private bool SendPing(IConnectedClient client)
		{
			if (client.IsAlive)
			{
				try
				{
					client.Callback.ReceivePingMessage(new PingMessageRequest {Message = new PingMessage()});
					return true;
				}
				catch (Exception exc)
				{
					Log.Error(exc, "[MS][SendPing] - Error sending PingMessage to {clientId}. Subscription: {subscriptionInfo}", client.Id, client);
				}
			}
			else
				Log.Warning("[MS][SendPing] - When attempting to send PingMessage Client {clientId} was no longer alive. Subscription: {subscriptionInfo}",
					client.Id, client);

			// Reached both for a client that is not alive and for a callback that threw, so either
			// outcome drops the client from the manager.
			_connectedClientManager.RemoveClient(client);
			return false;
		}

		/// <summary>
		/// CallerMemberName fills memberName with the calling method's name, so the logs show which
		/// send path failed.
		/// </summary>
		private bool Send(IConnectedClient client, Message[] messages, bool verboseLoggingEnabled,
			[CallerMemberName] string memberName = "")
		{
			if (client.IsAlive)
			{
				try
				{
					client.Callback.ReceiveMessage(new ReceiveMessageRequest {Messages = messages});
					return true;
				}
				catch (Exception exc)
				{
					Log.Error(exc,
						"[MS][Send] - Error sending {messageType} to {clientId}. Subscription: {subscriptionInfo} from {memberName}",
						GetMessageTypesForLogging(messages), client.Id, client, memberName);
				}
			}
			else
				Log.Warning(
					"[MS][Send] - When attempting to send {messageType} Client {clientId} was no longer alive. Subscription: {subscriptionInfo} from {memberName}",
					GetMessageTypesForLogging(messages), client.Id, client, memberName);

			// Removal happens for dead and failing clients alike. Its result is only reported when
			// verbose logging is on.
			bool clientRemoved = _connectedClientManager.RemoveClient(client);

			if (verboseLoggingEnabled)
			{
				Log.Verbose(
					"[MS][Send] - Finished sending {messageType} to {clientId}. Subscription: {subscriptionInfo} from {memberName}",
					GetMessageTypesForLogging(messages), client.Id, client, memberName);

				Log.Verbose("[MS][Send] - Client {clientId} was removed {removed}", client.Id, clientRemoved);
			}

			return false;
		}

		/// <summary>
		/// Two messages give their full type names joined by a comma, for example
		/// "Ns.TypeA,Ns.TypeB".
		/// </summary>
		private static string GetMessageTypesForLogging(Message[] messages) =>
			string.Join(",", messages.Select(message => message.GetType().FullName).ToArray());

		#endregion
	}
}
