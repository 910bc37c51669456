/*
 * Carries one settable IsOpen flag, which stays false until something assigns it.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.Conversation;

public class CheckIsSavvyChatOpenClientRequest : ClientRequestBase
{
    public bool IsOpen { get; set; }
}
