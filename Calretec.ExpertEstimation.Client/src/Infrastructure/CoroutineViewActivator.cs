using System.Windows;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Infrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.Commands;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.Infrastructure
{
    /// <summary>
    /// The steps that commands of the client infrastructure (e.g. Close Project) yield to open
    /// screens, ask the user, show the File menu or empty the workspace; the client's own results
    /// do the work.
    /// </summary>
    public class CoroutineViewActivator : ICoroutineViewActivator, IWorkspaceActivator
    {
        private readonly IClientEventBroker _clientEventBroker;

        public CoroutineViewActivator(IClientEventBroker clientEventBroker)
        {
            _clientEventBroker = clientEventBroker;
        }

        public IResult ShowTab<T>() where T : ViewModel
        {
            return new ShowTab<T>(null);
        }

        public IResult ShowModal<T>() where T : PopupViewModel
        {
            return new ShowModal<T>(null);
        }

        public IResult ShowFileMenu()
        {
            return new PublishShowProjectsBackstagePage(_clientEventBroker);
        }

        public ShowMessageBox MessageBox(string message, string caption, MessageBoxButton buttons)
        {
            return Show.MessageBox(message, caption, buttons, MessageBoxImage.None);
        }

        public IResult OpenEmptyWorkspace()
        {
            return Workspace.OpenEmptyWorkspace();
        }

        /// <summary>
        /// Asks the shell to show the File (backstage) menu on its projects page.
        /// </summary>
        private sealed class PublishShowProjectsBackstagePage : ResultBase
        {
            private readonly IClientEventBroker _clientEventBroker;

            public PublishShowProjectsBackstagePage(IClientEventBroker clientEventBroker)
            {
                _clientEventBroker = clientEventBroker;
            }

            public override ResultCompletionEventArgs ExecuteAction(CoroutineExecutionContext context)
            {
                _clientEventBroker.PublishClientMessage(new ShowProjectsBackstagePageClientMessage());
                return new ResultCompletionEventArgs();
            }
        }
    }
}
