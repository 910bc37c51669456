using Calretec.ExpertEstimation.ClientInfrastructure.Events;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    /// <summary>
    /// The items of the current screen were reloaded.
    /// </summary>
    public class ItemsRefreshedClientMessage : ClientMessageBase
    {    }
}
