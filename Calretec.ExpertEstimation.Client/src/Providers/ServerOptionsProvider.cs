/*
 * Caches whether the server has chat enabled and fetches that value on first use. A server-side
 * ChatEnabledChangedMessage forces a fresh query. A client message is raised only when the fetched
 * value differs from the cached one.
 */
using System.Threading;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Conversation;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Dtos.ServerOptions.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages.Conversation;

namespace Calretec.ExpertEstimation.Client.Providers;

public class ServerOptionsProvider :
IServerOptionsProvider,
IModelDataProvider,
IHandle<ChatEnabledChangedMessage>
{
  private readonly IServerOptionsQueryService _serverOptionsQueryService;
  private readonly IClientEventBroker _clientEventBroker;
  private bool _chatEnabled;
  private bool _isLoaded;

  public bool IsLoaded { get => _isLoaded; }

  public ServerOptionsProvider(IServerOptionsQueryService serverOptionsQueryService, IClientEventBroker clientEventBroker)
  {
    _serverOptionsQueryService = serverOptionsQueryService;
    _clientEventBroker = clientEventBroker;
  }

  public bool GetChatState()
  {
    if (!_isLoaded)
    {
      // The first call queries the service before returning, and later calls use the cache until
      // Clear runs.
      Load(new CancellationToken(false));
    }
    return _chatEnabled;
  }

  public void Clear()
  {
    // Only the loaded flag resets; the cached value is kept so the next Load can tell whether the
    // state really changed.
    _isLoaded = false;
  }

  public void Load(CancellationToken cancelToken)
  {
    var newState = _serverOptionsQueryService.GetChatState(new GetChatStateRequest()).IsEnabled;
    // The cache starts false, so a first load returning false publishes nothing, while one
    // returning true publishes Enabled = true.
    if (_chatEnabled != newState)
    {
      _chatEnabled = newState;
      _clientEventBroker.PublishClientMessage(new ChatEnabledChangedClientMessage() { Enabled = _chatEnabled });
    }
    _isLoaded = true;
  }

  public void Handle(ChatEnabledChangedMessage message)
  {
    // Reloads at once instead of waiting for the next GetChatState, so subscribers hear about a
    // change right away.
    Clear();
    Load(new CancellationToken(false));
  }
}
