/*
 * Records when the user with a given SDDL string last viewed a conversation; Conversation looks
 * entries up by exact string match.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.ConversationEntities
{
    public class ConversationViewStatus
    {
        public ConversationViewStatus(string windowsSddl, DateTime lastViewedConversation)
        {
            WindowsSddl = windowsSddl;
            LastViewedConversation = lastViewedConversation;
        }

        public string WindowsSddl { get; set; }
        public DateTime LastViewedConversation { get; set; }
    }
}
