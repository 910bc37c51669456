#nullable enable

using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Calretec.ExpertEstimation.Client.ViewModels.Shell;
using Calretec.ExpertEstimation.ClientInfrastructure.Commands;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Shortcuts
{
    /// <summary>
    /// Binds the keyboard shortcuts ([Shortcut] on the command's type) of the application-wide
    /// commands to the shell's window, so they work whichever screen has the focus.
    /// </summary>
    public class ShortcutHandler : IShortcutHandler
    {
        private readonly IEnumerable<IApplicationWideCommand> _commands;

        public ShortcutHandler(IEnumerable<IApplicationWideCommand> commands)
        {
            _commands = commands;
        }

        public void Initialize(ShellViewModel model)
        {
            // The window may not exist yet: the bindings are added once the shell's view is attached.
            if (model.GetView() is UIElement view)
            {
                AddBindings(view);
                return;
            }

            model.ViewAttached += (_, e) =>
            {
                if (e.View is UIElement attachedView)
                {
                    AddBindings(attachedView);
                }
            };
        }

        private void AddBindings(UIElement view)
        {
            foreach (var command in _commands)
            {
                foreach (var shortcut in command.GetType().GetCustomAttributes<ShortcutAttribute>().OrderBy(s => s.Order))
                {
                    view.InputBindings.Add(new KeyBinding(command, shortcut.Key, shortcut.Modifiers));
                }
            }
        }
    }
}
