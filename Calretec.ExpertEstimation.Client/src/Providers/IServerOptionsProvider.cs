/*
 * Provider of server options; its one method returns the chat state as a bool.
 */
#nullable enable

using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;

namespace Calretec.ExpertEstimation.Client.Providers
{
    public interface IServerOptionsProvider : IModelDataProvider
    {
        bool GetChatState();
    }
}
