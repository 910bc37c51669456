using System;
using System.Windows.Input;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.SavvyHelp;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp
{
    /// <summary>
    /// The "help me, Savvy" command of grids and views: shows the Savvy help of the target given
    /// as parameter (a help target, or a grid column that names one) by asking the help provider
    /// through a ViewSavvyHelpClientRequest.
    /// </summary>
    public class HelpMeSavvyCommand : ICommand
    {
        private readonly IClientEventBroker _clientEventBroker;

        public HelpMeSavvyCommand(IClientEventBroker clientEventBroker)
        {
            _clientEventBroker = clientEventBroker;
        }

        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object parameter) => GetTarget(parameter).HasValue;

        public void Execute(object parameter)
        {
            var target = GetTarget(parameter);
            if (target.HasValue)
            {
                _clientEventBroker.PublishClientRequest(new ViewSavvyHelpClientRequest(target.Value));
            }
        }

        private static SavvyHelpTarget? GetTarget(object parameter)
        {
            switch (parameter)
            {
                case SavvyHelpTarget target:
                    return target;
                case GridColumnWithSavvyHelpTarget column:
                    return column.SavvyHelpTarget;
                case RelatedSavvyHelpTarget related:
                    return related.Target;
                default:
                    return null;
            }
        }
    }
}
