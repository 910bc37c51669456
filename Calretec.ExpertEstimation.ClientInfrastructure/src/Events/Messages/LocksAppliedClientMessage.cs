using Calretec.ExpertEstimation.ClientInfrastructure.Events;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    /// <summary>
    /// The server applied the locks this client asked for.
    /// </summary>
    public class LocksAppliedClientMessage : ClientMessageBase
    {    }
}
