/*
 * Parameterless client message with no data; its type alone is the whole signal.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ResourceSearch
{
    public class ResourceSearchFocusSearchFieldClientMessage : ClientMessageBase
    {
        public ResourceSearchFocusSearchFieldClientMessage()
        {
        }
    }
}
