/*
 * Client message whose constructor takes nothing; ResourcesThatChanged must be assigned afterwards
 * and stays null if it is not.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources
{
    using Calretec.ExpertEstimation.Dtos.Resources;

    public class ResourceUserColumnValuesChangedClientMessage : ClientMessageBase
    {
        public ResourceUserColumnValuesChangedClientMessage()
        {
        }

        public System.Guid[] ResourcesThatChanged { get; set; }
    }
}
