/*
 * Holds IsOpen and OpenConversationId, which stay false and Guid.Empty until assigned.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.Conversation;

public class IsConversationOpenClientRequest : ClientRequestBase
{
    public Boolean IsOpen { get; set; }
    public Guid OpenConversationId { get; set; }
}
