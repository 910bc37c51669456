/*
 * Contract for a shortcut handler that is set up through Initialize with the shell view model.
 */
#nullable enable

using Calretec.ExpertEstimation.Client.ViewModels.Shell;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Shortcuts
{
    public interface IShortcutHandler
    {
        void Initialize(ShellViewModel model);
    }
}
