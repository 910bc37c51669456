/*
 * Read-only view of one conversation: its id, plus participant token ids and display names as
 * arrays.
 */
using System;

namespace Calretec.ExpertEstimation.Server.Features.Conversations
{
    public interface IConversationDetails
    {
        Guid[] UserTokens { get; }

        string[] DisplayNames { get; }

        Guid ConversationId { get; }
    }
}
