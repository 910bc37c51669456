using Calretec.ExpertEstimation.ClientInfrastructure.Events;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    /// <summary>
    /// The connection to the server came back.
    /// </summary>
    public class OnlineClientMessage : ClientMessageBase
    {    }
}
