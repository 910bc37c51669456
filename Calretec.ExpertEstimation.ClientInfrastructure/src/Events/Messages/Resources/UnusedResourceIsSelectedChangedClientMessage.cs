/*
 * Parameterless client message carrying no data; receivers react to its type alone.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources
{
    public class UnusedResourceIsSelectedChangedClientMessage : ClientMessageBase
    {
        public UnusedResourceIsSelectedChangedClientMessage()
        {
        }
    }
}
