/*
 * Client message with no arguments or properties; subscribers act on its type alone.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Spreading
{
    public class SpreadResultItemModelsChangedClientMessage : ClientMessageBase
    {
        public SpreadResultItemModelsChangedClientMessage()
        {
        }
    }
}
