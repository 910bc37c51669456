using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.Conversation;

/// <summary>
/// Sends a request to the conversation service to start a new conversation for 2 participants (the current user and the user with the <see cref="TargetUserToken"/>)
/// </summary>
public class OpenConversationClientRequest : ClientRequestBase
{
    /// <summary>
    /// Note that the argument order is display name then user name.
    /// </summary>
    public OpenConversationClientRequest(Guid targetUserToken, String displayName, String userName)
    {
        TargetUserToken = targetUserToken;
        UserName = userName;
        DisplayName = displayName;
    }
        
    public Guid TargetUserToken { get; }
    public String UserName { get; }
    public String DisplayName { get; }
}
