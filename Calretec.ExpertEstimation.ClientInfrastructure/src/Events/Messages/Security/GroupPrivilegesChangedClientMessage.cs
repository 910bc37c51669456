/*
 * Parameterless client message with no properties; its arrival is the whole notification.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Security
{
    public class GroupPrivilegesChangedClientMessage : ClientMessageBase
    {
        public GroupPrivilegesChangedClientMessage()
        {
        }
    }
}
