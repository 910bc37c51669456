/*
 * Declares only an empty public constructor, so it carries no data of its own.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.TakeOff
{
    public class TakeOffSetRemovedClientMessage : ClientMessageBase
    {
        public TakeOffSetRemovedClientMessage() { }
    }
}
