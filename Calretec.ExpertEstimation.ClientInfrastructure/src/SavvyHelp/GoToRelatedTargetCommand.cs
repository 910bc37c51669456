using System;
using System.Windows.Input;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.SavvyHelp;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp
{
    /// <summary>
    /// Follows one of the "related topics" links of the Savvy help panel: the parameter is the
    /// RelatedSavvyHelpTarget, whose topic the help provider then shows.
    /// </summary>
    public class GoToRelatedTargetCommand : ICommand
    {
        private readonly IClientEventBroker _clientEventBroker;

        public GoToRelatedTargetCommand(IClientEventBroker clientEventBroker)
        {
            _clientEventBroker = clientEventBroker;
        }

        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object parameter) => parameter is RelatedSavvyHelpTarget;

        public void Execute(object parameter)
        {
            if (parameter is RelatedSavvyHelpTarget related)
            {
                _clientEventBroker.PublishClientRequest(new ViewSavvyHelpClientRequest(related.Target));
            }
        }
    }
}
