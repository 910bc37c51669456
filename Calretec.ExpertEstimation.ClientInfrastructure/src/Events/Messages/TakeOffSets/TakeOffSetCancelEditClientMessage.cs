/*
 * Declares only an empty public constructor, so it carries no data of its own.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.TakeOffSets
{
    public class TakeOffSetCancelEditClientMessage : ClientMessageBase
    {
        public TakeOffSetCancelEditClientMessage() { }    
    }
}
