/*
 * Shows a Windows Forms folder picker as a coroutine result. The description can be set beforehand
 * through WithDescription, which returns the same instance for chaining. Choosing OK stores the
 * selected path in FolderPath. Any other outcome reports the result as cancelled and leaves
 * FolderPath unchanged.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Results;

public class ShowFolderBrowserDialog : ResultBase
{
    private string _description;

    /// <summary>
    /// Null until a run ends with OK.
    /// </summary>
    public string FolderPath { get; private set; }

    public override ResultCompletionEventArgs ExecuteAction(CoroutineExecutionContext context)
    {
        System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog()
        {
            Description = this._description
        };
        if (folderBrowserDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            return new ResultCompletionEventArgs()
            {
                WasCancelled = true
            };
        this.FolderPath = folderBrowserDialog.SelectedPath;
        return new ResultCompletionEventArgs();
    }

    public ShowFolderBrowserDialog WithDescription(string description)
    {
        this._description = description;
        return this;
    }
}
