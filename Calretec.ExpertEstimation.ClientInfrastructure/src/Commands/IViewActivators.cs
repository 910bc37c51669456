using System.Windows;
using System.Windows.Input;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Commands
{
    /// <summary>
    /// Coroutine steps that open screens in the shell.
    /// </summary>
    public interface ICoroutineViewActivator
    {
        /// <summary>Opens (or brings forward) the tab of T.</summary>
        IResult ShowTab<T>() where T : ViewModel;

        /// <summary>Shows T as a modal dialog.</summary>
        IResult ShowModal<T>() where T : PopupViewModel;

        /// <summary>Opens the file (backstage) menu.</summary>
        IResult ShowFileMenu();

        /// <summary>Asks a question; the step's Result holds the answer.</summary>
        ShowMessageBox MessageBox(string message, string caption, MessageBoxButton buttons);
    }

    /// <summary>
    /// Coroutine steps that change the shell's workspace.
    /// </summary>
    public interface IWorkspaceActivator
    {
        /// <summary>Closes the project's screens and shows the empty workspace.</summary>
        IResult OpenEmptyWorkspace();
    }

    /// <summary>
    /// A command that opens a screen, optionally only while a project is open.
    /// </summary>
    public interface IActivateViewCommand : ICommand
    {
        bool RequiresProject { get; set; }

        string ToolTip { get; set; }
    }
}
