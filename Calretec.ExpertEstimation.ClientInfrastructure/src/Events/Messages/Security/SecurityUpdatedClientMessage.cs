/*
 * Client message with no data; its type is the only information it carries.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Security
{
    public class SecurityUpdatedClientMessage : ClientMessageBase
    {
        public SecurityUpdatedClientMessage()
        {
        }
    }
}
