using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Infrastructure.Messaging;
using Calretec.ExpertEstimation.Client.ViewModels.Shell;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Results;

/// <summary>
/// Leaves the open project: closes every tab of the shell's workspace, unsubscribes from the
/// project's messages (so the server sends this client the closed project's changes no more),
/// clears the current project and its information (so the title names it no more) and tells the
/// client that the workspace is empty. The shell, broker, subscription, current project and its
/// information are set by the bootstrapper's BuildUp before the step runs.
/// </summary>
public class OpenEmptyWorkspace : ResultBase
{
    public ShellViewModel Shell { get; set; }

    public IClientEventBroker ClientEventBroker { get; set; }

    public ICurrentProject CurrentProject { get; set; }

    public ICurrentProjectInformationProvider CurrentProjectInformationProvider { get; set; }

    public IClientMessageSubscriptionManager ClientMessageSubscriptionManager { get; set; }

    public override ResultCompletionEventArgs ExecuteAction(CoroutineExecutionContext context)
    {
        // The open project's screens and ribbon learn that its workspace is closing before its tabs close.
        if (CurrentProject?.Id != null)
        {
            ClientEventBroker?.PublishClientMessage(new ProjectWorkspaceClosingClientMessage());
        }

        var workspace = Shell?.ActiveItem;
        if (workspace != null)
        {
            foreach (var tab in workspace.Items.ToList())
            {
                workspace.DeactivateItem(tab, true);
            }
        }

        if (CurrentProject?.Id != null)
        {
            ClientMessageSubscriptionManager?.UnsubscribeFromProject();
        }

        if (CurrentProject != null)
        {
            CurrentProject.Id = null;
            CurrentProject.IsOpenedReadOnly = false;
        }

        CurrentProjectInformationProvider?.ResetProjectInformation();

        ClientEventBroker?.PublishClientMessage(new CurrentProjectChangedClientMessage(null));
        ClientEventBroker?.PublishClientMessage(new EmptyWorkspaceLoadedClientMessage());

        return new ResultCompletionEventArgs();
    }
}
