namespace Calretec.ExpertEstimation.ClientInfrastructure.Events
{
    /// <summary>
    /// Anything published through the client event broker.
    /// </summary>
    public interface IClientEvent
    {
    }

    /// <summary>
    /// A notification: every subscriber receives it and nobody answers.
    /// </summary>
    public interface IClientMessage : IClientEvent
    {
    }
}
