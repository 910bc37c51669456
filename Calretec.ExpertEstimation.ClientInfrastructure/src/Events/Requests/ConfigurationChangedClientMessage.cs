namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
    /// <summary>
    /// Server configuration changed notification.
    /// </summary>
    public sealed class ConfigurationChangedClientMessage : ClientMessageBase
    {
    }
}
