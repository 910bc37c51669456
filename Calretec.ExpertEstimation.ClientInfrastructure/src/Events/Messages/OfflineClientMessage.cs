using Calretec.ExpertEstimation.ClientInfrastructure.Events;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    /// <summary>
    /// The connection to the server was lost.
    /// </summary>
    public class OfflineClientMessage : ClientMessageBase
    {    }
}
