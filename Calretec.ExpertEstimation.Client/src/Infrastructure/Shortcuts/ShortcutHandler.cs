#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.ViewModels.Shell;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Commands;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.RibbonModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.ClientInfrastructure.UsageReporting;
using Calretec.InterApp.UsageReporting;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Shortcuts
{
    /// <summary>
    /// Binds the keyboard shortcuts ([Shortcut] on the action's type, each of them) of the ribbon
    /// actions of the screen on the current tab, then of the shell's own ribbon (no lock scope), to
    /// the shell's window: a key runs the first such action bound to it, while that action can
    /// execute, logged as a pressed shortcut. The bindings follow the tab shown.
    /// </summary>
    public class ShortcutHandler : IShortcutHandler, IHandle<TabActivatedClientMessage>
    {
        private readonly IClientEventBroker _clientEventBroker;
        private readonly IUsageLog _usageLog;
        private readonly List<KeyBinding> _bindings = new List<KeyBinding>();
        private readonly ConditionalWeakTable<RibbonItem, ActionDelegateCommand> _commands = new ConditionalWeakTable<RibbonItem, ActionDelegateCommand>();
        private UIElement? _view;

        public ShortcutHandler(IClientEventBroker clientEventBroker, IUsageLog usageLog)
        {
            _clientEventBroker = clientEventBroker;
            _usageLog = usageLog;
        }

        public void Initialize(ShellViewModel model)
        {
            // The window may not exist yet: the bindings are added once the shell's view is attached.
            if (model.GetView() is UIElement view)
            {
                AddBindings(view, model.ActiveItem?.ActiveItem?.LockScope);
                return;
            }

            model.ViewAttached += (_, e) =>
            {
                if (e.View is UIElement attachedView)
                {
                    AddBindings(attachedView, model.ActiveItem?.ActiveItem?.LockScope);
                }
            };
        }

        [HandleOnMainThread]
        public void Handle(TabActivatedClientMessage message)
        {
            if (_view != null)
            {
                AddBindings(_view, message.ViewModel.LockScope);
            }
        }

        private void AddBindings(UIElement view, Guid? screen)
        {
            _view = view;
            _bindings.ForEach(view.InputBindings.Remove);
            _bindings.Clear();
            var items = (screen == null ? Enumerable.Empty<RibbonItem>() : RibbonItems(screen.Value)).Concat(RibbonItems(Guid.Empty));
            foreach (var item in items.Where(i => i.Command is ActionDelegateCommand))
            {
                foreach (var shortcut in item.Action.GetType().GetCustomAttributes<ShortcutAttribute>()
                             .Where(s => !_bindings.Any(b => b.Key == s.Key && b.Modifiers == s.Modifiers)))
                {
                    var command = _commands.GetValue(item, i => new ActionDelegateCommand(((ActionDelegateCommand)i.Command).Owner, i.Action, _usageLog, UsageAction.KeyboardShortcutPressed));
                    var binding = new KeyBinding(command, shortcut.Key, shortcut.Modifiers);
                    _bindings.Add(binding);
                    view.InputBindings.Add(binding);
                }
            }
        }

        /// <summary>
        /// The items that the ribbon of the lock scope built (its commands run their actions for its screen).
        /// </summary>
        private IEnumerable<RibbonItem> RibbonItems(Guid lockScope)
        {
            var request = new GetRibbonActionForScopeScopedClientRequest(lockScope);
            _clientEventBroker.PublishClientRequest(request, false);
            return request.RibbonActions;
        }
    }
}
