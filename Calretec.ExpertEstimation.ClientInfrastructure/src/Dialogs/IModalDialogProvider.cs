using System.Windows;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Dialogs
{
    /// <summary>
    /// Shows view models as modal dialogs and asks questions in message boxes.
    /// </summary>
    public interface IModalDialogProvider
    {
        /// <summary>
        /// Shows the view model modally; the dialog result (null when closed without one).
        /// </summary>
        bool? ShowModal(object viewModel);

        /// <summary>
        /// Resolves a TViewModel, lets the caller set it up, then shows it modally.
        /// </summary>
        bool? ShowModal<TViewModel>(Action<TViewModel> configure);

        MessageBoxResult ShowMessageBox(string message, string caption, MessageBoxButton button = MessageBoxButton.OK,
            MessageBoxImage image = MessageBoxImage.None, MessageBoxResult defaultResult = MessageBoxResult.None);
    }
}
