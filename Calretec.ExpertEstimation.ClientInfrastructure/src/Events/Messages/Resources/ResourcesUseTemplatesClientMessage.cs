/*
 * Client message with one AreUsed flag; the constructor parameter shares the property's name,
 * hence the this qualifier.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources
{
    public class ResourcesUseTemplatesClientMessage : ClientMessageBase
    {
        public ResourcesUseTemplatesClientMessage(bool AreUsed)
        {
            this.AreUsed = AreUsed;
        }

        public bool AreUsed { get; set; }
    }
}
