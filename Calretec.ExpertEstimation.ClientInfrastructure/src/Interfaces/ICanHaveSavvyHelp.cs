/*
 * Exposes one settable WPF ICommand, HelpMeSavvyCommand, on the implementing type.
 */
using System.Windows.Input;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces
{
    public interface ICanHaveSavvyHelp
    {
        ICommand HelpMeSavvyCommand { get; set; }
    }
}
