/*
 * Parameterless client message with no data; the type alone carries the notice.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Spreading
{
    public class SpreadOutOfDateClientMessage : ClientMessageBase
    {
        public SpreadOutOfDateClientMessage()
        {
        }
    }
}
