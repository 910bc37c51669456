using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.ViewModels.Shell;
using Calretec.ExpertEstimation.Client.ViewModels.Shell.StartRoutineStrategies;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.WebServiceClient;
using Serilog;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Results;

/// <summary>
/// Opens a project whose access check has passed (Workspace.OpenProjectWorkspace). A project on
/// another server than the connected one is opened by restarting the client for that server
/// (CloseApplicationForServerChangeClientRequest). Otherwise the project becomes the current
/// project and the start routine strategies run in their step order (subscribe, load, show ...).
/// The services are set by the bootstrapper's BuildUp before the step runs.
/// </summary>
public class OpenProjectWorkspace : ResultBase, IStartRoutineStrategyContext
{
    private readonly string _serverAddress;
    private readonly Guid _projectId;
    private readonly bool _isNew;
    private readonly bool _isReadOnly;

    public OpenProjectWorkspace(string serverAddress, Guid projectId, bool isNew, bool isReadOnly)
    {
        _serverAddress = serverAddress;
        _projectId = projectId;
        _isNew = isNew;
        _isReadOnly = isReadOnly;
        SuppressOnCompleted = true;
    }

    public ShellViewModel Shell { get; set; }

    public IClientEventBroker ClientEventBroker { get; set; }

    public ICurrentProject CurrentProject { get; set; }

    public IConnectedServerDetails ConnectedServerDetails { get; set; }

    public IEnumerable<IStartRoutineStrategy> StartRoutineStrategies { get; set; }

    public Screen Screen => Shell;

    public System.Threading.CancellationTokenSource CancellationTokenSource { get; } = new System.Threading.CancellationTokenSource();

    public override ResultCompletionEventArgs ExecuteAction(CoroutineExecutionContext context)
    {
        Log.Debug("[WS] - Opening project {projectId} on {serverAddress} (new: {isNew}, read-only: {isReadOnly})", _projectId, _serverAddress, _isNew, _isReadOnly);

        if (!IsConnectedServer(_serverAddress))
        {
            if (Shell != null)
            {
                Shell.OpeningProjectOnAlternativeServer = true;
            }

            ClientEventBroker.PublishClientRequest(new CloseApplicationForServerChangeClientRequest { ServerUri = _serverAddress, ProjectId = _projectId }, false);
            return Complete(new ResultCompletionEventArgs());
        }

        CurrentProject.Id = _projectId;
        CurrentProject.IsOpenedReadOnly = _isReadOnly;
        ClientEventBroker.PublishClientMessage(new CurrentProjectChangedClientMessage(_projectId));

        var strategies = (StartRoutineStrategies ?? Enumerable.Empty<IStartRoutineStrategy>())
            .OrderBy(strategy => strategy.Step)
            .ToList();

        if (strategies.Count == 0)
        {
            return Complete(Ready(new ResultCompletionEventArgs()));
        }

        // The steps are taken one after another as the routine runs, so a step sees what the
        // steps before it did.
        var routine = strategies.SelectMany(strategy => strategy.Execute(this));
        Coroutine.BeginExecute(routine.GetEnumerator(), context, (_, e) => Complete(Ready(e)));
        return new ResultCompletionEventArgs();
    }

    /// <summary>
    /// A start routine that ran to its end (not cancelled, no error) leaves the project ready to
    /// be worked on: the ribbon counts a project as open and the loading screen closes.
    /// </summary>
    private ResultCompletionEventArgs Ready(ResultCompletionEventArgs e)
    {
        if (!e.WasCancelled && e.Error == null && !CancellationTokenSource.IsCancellationRequested)
        {
            Caliburn.Micro.Execute.OnUIThread(() => ClientEventBroker.PublishClientMessage(new CurrentProjectReadyClientMessage()));
        }

        return e;
    }

    private ResultCompletionEventArgs Complete(ResultCompletionEventArgs e)
    {
        OnCompleted(e);
        return e;
    }

    private bool IsConnectedServer(string serverAddress)
    {
        if (string.IsNullOrWhiteSpace(serverAddress) || ConnectedServerDetails == null)
        {
            return true;
        }

        return string.Equals(serverAddress.TrimEnd('/'), ConnectedServerDetails.HostWithTransport.TrimEnd('/'), StringComparison.OrdinalIgnoreCase);
    }
}
