/*
 * Keeps a conversation's participants, each user's last-viewed time keyed by SDDL string, and its
 * messages. All adds and reads of the message list take one lock, and readers get array snapshots.
 * AddMessages skips any message whose id is already stored and returns only the ones it added. The
 * constructor sends its initial messages through that same path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.ConnectedClients;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ConnectedClients
{
	public class ConversationModel : IConversationModel
	{
		private readonly IList<IConversationMessageModel> _messages = new List<IConversationMessageModel>();
		private readonly object _messagesLock = new object();

		public ConversationModel(ConversationDto conversation)
		{
			Id = conversation.Id;
			// A null token list becomes an empty array, so ConversationUserIds is never null after
			// construction.
			ConversationUserIds = conversation.UserTokens ?? Array.Empty<Guid>();
			// Copied into a new dictionary, so later updates do not write back into the DTO.
			LastViewedByUserSddl = conversation.LastReadByUserId?.ToDictionary(k => k.Key, v => v.Value) ?? new Dictionary<string, DateTime>();
			if (conversation.ConversationMessages.IsNullOrEmpty())
			{
				return;
			}

			// Initial messages go through AddMessages, so duplicate ids already stored are
			// dropped.
			AddMessages(conversation.ConversationMessages.Select(m => new ConversationMessageModel(m)));
		}

		public Dictionary<string, DateTime> LastViewedByUserSddl { get; set; }

		public DateTime? GetLastOpenedForUser(string windowsUserSddl)
		{
			// A null SDDL or one with no entry gives null instead of throwing.
			return windowsUserSddl != null && LastViewedByUserSddl.TryGetValue(windowsUserSddl, out var lastViewed) ? lastViewed : (DateTime?)null;
		}

		public Guid Id { get; set; }

		public Guid[] ConversationUserIds { get; }

		/// <summary>
		/// True for zero, one or two participants.
		/// </summary>
		public bool IsDirectMessage => ConversationUserIds?.Length <= 2;

		public IEnumerable<IConversationMessageModel> Messages
		{
			get
			{
				lock (_messagesLock)
				{
					// Returns an array snapshot taken under the lock.
					return _messages.ToArray();
				}
			}
		}

		public void SetLastOpenedToNow(string windowsUserSddl)
		{
			var now = DateTime.Now;
			// Adds the entry or overwrites it with the current local time; a null SDDL throws from
			// the dictionary.
			if (LastViewedByUserSddl.ContainsKey(windowsUserSddl))
			{
				LastViewedByUserSddl[windowsUserSddl] = now;
				return;
			}

			LastViewedByUserSddl.Add(windowsUserSddl, now);
		}

		public IEnumerable<IConversationMessageModel> AddMessages(IEnumerable<ConversationMessageModel> messageModels)
		{
			// The existing ids are read once before the loop. For example, with {A} stored and a
			// batch of [A, B], only B is added and returned. Because the set does not grow during
			// the loop, two messages that share a new id in one batch are both added.
			var currentIds = GetMessageIds();
			var addedMessages = new List<IConversationMessageModel>();
			lock (_messagesLock)
			{
				foreach (var message in messageModels)
				{
					if (!currentIds.Contains(message.MessageId))
					{
						_messages.Add(message);
						addedMessages.Add(message);
					}
				}
			}

			// Returns only the newly added messages, in input order.
			return addedMessages.ToArray();
		}

		private ISet<Guid> GetMessageIds()
		{
			lock (_messagesLock)
			{
				return _messages.Select(m => m.MessageId).ToHashSet();
			}
		}
	}
}
