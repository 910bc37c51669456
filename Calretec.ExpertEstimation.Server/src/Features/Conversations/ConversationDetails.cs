/*
 * Holds a conversation's id together with matching arrays of participant display names and user
 * tokens, built from a dictionary that maps tokens to names.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Server.Features.Conversations
{
    public class ConversationDetails : IConversationDetails
    {
        public ConversationDetails(Guid conversationId, Dictionary<Guid, string> displayNamesByUserToken)
        {
            ConversationId = conversationId;
            // Keys and Values of the same unchanged Dictionary enumerate in the same order, so
            // DisplayNames[i] belongs to UserTokens[i].
            DisplayNames = displayNamesByUserToken.Values.ToArray();
            UserTokens = displayNamesByUserToken.Keys.ToArray();
        }

        public Guid ConversationId { get; set; }
        public string[] DisplayNames { get; set; }
        public Guid[] UserTokens { get; set; }

        public delegate ConversationDetails Factory(Guid conversationId, Dictionary<Guid, string> displayNamesByUserToken);
    }
}
