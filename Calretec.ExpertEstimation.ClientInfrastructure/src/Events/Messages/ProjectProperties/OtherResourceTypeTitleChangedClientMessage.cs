/*
 * Signals a title change with no payload; only the message type carries meaning.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectProperties
{
    public class OtherResourceTypeTitleChangedClientMessage : ClientMessageBase
    {
        public OtherResourceTypeTitleChangedClientMessage()
        {

        }
    }
}
