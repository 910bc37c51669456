/*
 * Answers conversation queries from the conversation repository. Most methods only read, but
 * GetConversationForUsers also creates and stores a new conversation through the update service
 * when no stored one matches the given users, so calling it can change the stored data.
 */
using Calretec.ExpertEstimation.Domain.ConversationEntities;
using Calretec.ExpertEstimation.Domain.Repositories.Conversations;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
	public class ConversationQueryDomainService : IConversationQueryDomainService
	{
		private readonly IConversationRepository _conversationRepository;

		private readonly IConversationUpdateDomainService _conversationUpdateDomainService;

		public ConversationQueryDomainService(IConversationRepository conversationRepository, IConversationUpdateDomainService conversationUpdateDomainService)
		{
			_conversationRepository = conversationRepository;
			_conversationUpdateDomainService = conversationUpdateDomainService;
		}

		public Conversation GetConversationForUsers(Guid[] userIds)
		{
			// Loads every conversation and takes the first one whose UserTokens pass ContainsAll
			// against userIds, so the result depends on the repository's order when several match.
			var conversation = _conversationRepository.GetAll().FirstOrDefault(i => i.UserTokens.ContainsAll(userIds));
			if (conversation is null)
			{
				// Nothing matched, so a conversation holding exactly the requested tokens is added
				// and the stored result is returned.
				conversation = _conversationUpdateDomainService.AddConversation(new Conversation { UserTokens = userIds });
			}
			return conversation;
		}

		/// <summary>
		/// Filters all conversations in memory, keeping each one whose tokens include userId.
		/// </summary>
		public Conversation[] GetConversationsForUser(Guid userId)
		{
			return _conversationRepository.GetAll().Where(i => i.UserTokens.Contains(userId)).ToArray();
		}

		public Conversation[] GetConversations()
		{
			return _conversationRepository.GetAll();
		}

		public Conversation GetConversation(Guid conversationId)
		{
			return _conversationRepository.Get(conversationId);
		}
	}
}
