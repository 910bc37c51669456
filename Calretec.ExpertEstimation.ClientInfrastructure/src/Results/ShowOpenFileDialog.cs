/*
 * Lets the user pick a file with the standard open-file dialog and exposes the chosen path.
 */
using Caliburn.Micro;
using Microsoft.Win32;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Results
{
    public class ShowOpenFileDialog : ResultBase
    {
        public string FileName { get; private set; }

        public override ResultCompletionEventArgs ExecuteAction(CoroutineExecutionContext context)
        {
            var dialog = new OpenFileDialog();
            // ShowDialog returns a nullable bool, and only true counts as a choice. On false or
            // null the step is cancelled and FileName stays unset.
            if (dialog.ShowDialog() == true)
            {
                FileName = dialog.FileName;
                return new ResultCompletionEventArgs();
            }
            return new ResultCompletionEventArgs {WasCancelled = true};
        }
    }
}
