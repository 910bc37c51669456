using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
    /// <summary>
    /// Asks the screen of the scope to apply a saved layout configuration.
    /// </summary>
    public class LoadConfigurationClientMessage<TConfigurationStorageModel> : ScopedClientMessageBase
    {
        public LoadConfigurationClientMessage(Guid scopeId, TConfigurationStorageModel configuration) : base(scopeId)
        {
            Configuration = configuration;
        }

        public TConfigurationStorageModel Configuration { get; }
    }
}
