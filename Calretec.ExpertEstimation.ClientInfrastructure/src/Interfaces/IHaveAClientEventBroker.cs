using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces
{
    /// <summary>
    /// Gives access to the event broker an object publishes its client requests through.
    /// </summary>
    public interface IHaveAClientEventBroker
    {
        IClientEventBroker ClientEventBroker { get; }
    }
}
