/*
 * Signals that user columns have loaded; it carries no data beyond its type.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectProperties
{
    public class UserColumnsLoadedClientMessage : ClientMessageBase
    {
        public UserColumnsLoadedClientMessage()
        {
        }
    }
}
