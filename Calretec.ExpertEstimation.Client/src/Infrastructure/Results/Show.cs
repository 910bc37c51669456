using System.Windows;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Results;

/// <summary>
/// Builds the dialog steps that screens yield from their coroutines (message box, save-file
/// dialog); the caller reads the answer from the step after it has run.
/// </summary>
public static class Show
{
    public static ShowMessageBox MessageBox(string text, string caption, MessageBoxButton buttons, MessageBoxImage icon, MessageBoxResult defaultResult = MessageBoxResult.None)
    {
        return new ShowMessageBox(text, caption, buttons, icon, defaultResult);
    }

    public static ShowSaveFileDialog SaveFileDialog()
    {
        return new ShowSaveFileDialog();
    }
}
