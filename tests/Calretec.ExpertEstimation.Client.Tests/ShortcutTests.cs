using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using Calretec.ExpertEstimation.Client.Infrastructure.Shortcuts;
using Calretec.ExpertEstimation.Client.ViewModels.Resources;
using Calretec.ExpertEstimation.Client.ViewModels.Shell;
using Calretec.ExpertEstimation.Client.ViewModels.CodeDetail;
using Calretec.ExpertEstimation.Client.ViewModels.GlobalDefines.UsageTree;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Autofac;
using Serilog;
using Serilog.Core;
using Serilog.Events;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// Keyboard shortcuts in the client as it joins them: its own container (as AppBootstrapper
    /// builds it, against a server copy), the shell's window with the shortcut handler started as the
    /// start does, screens opened on the workspace's tabs. WPF runs the command of the window's key
    /// binding that matches the key pressed, when that command can execute; the test does the same.
    /// The usage log (the client's log) tells which action ran.
    /// </summary>
    [Collection(nameof(ServerFixture))]
    public class ShortcutTests : IClassFixture<ServerFixture>, ILogEventSink, IDisposable
    {
        private readonly ServerFixture _fixture;
        private readonly List<string> _used = new List<string>();
        private ClientShell _client;

        public ShortcutTests(ServerFixture fixture)
        {
            _fixture = fixture;
        }

        public void Dispose()
        {
            _client?.Dispose();
            Log.Logger = Serilog.Core.Logger.None;
        }

        /// <summary>
        /// F5 refreshes the code set's codes and, on its own screen, the define usage tree: with both
        /// screens open, F5 on the usage tree's tab (the one opened last) runs the usage tree's Refresh.
        /// </summary>
        [Fact]
        public void A_shortcut_runs_the_action_of_the_screen_on_the_current_tab_only()
        {
            var (window, broker, workspace) = Shell();
            broker.PublishClientRequest(new ViewClientRequest(typeof(CodeDetailViewModel), new ViewRequestParameter("codeSetId", Guid.NewGuid())));
            Assert.True(SpinWait.SpinUntil(() => Binding(window, ModifierKeys.None, Key.F5).CanExecute(null), 30000));
            broker.PublishClientRequest(new ViewClientRequest(typeof(GlobalDefineUsageTreeViewModelViewModel)));
            Assert.IsType<GlobalDefineUsageTreeViewModelViewModel>(workspace.ActiveItem.ChildViewModel);

            Assert.True(SpinWait.SpinUntil(() => Binding(window, ModifierKeys.None, Key.F5).CanExecute(null), 30000));
            Press(window, ModifierKeys.None, Key.F5);

            Assert.Equal(new[] { "Usage: \"GlobalDefineUsageTreeViewModelViewModel.RefreshDataAction\" \"KeyboardShortcutPressed\"" }, _used);
        }

        /// <summary>
        /// The client runs unlicensed here, as the read-only edition: Add Resource (Ctrl+Shift+Plus)
        /// can't run on the resource screen.
        /// </summary>
        [Fact]
        public void A_shortcut_whose_action_cannot_execute_runs_nothing()
        {
            var (window, broker, workspace) = Shell();
            broker.PublishClientRequest(new ViewClientRequest(typeof(ResourceExplorerViewModel)));
            Assert.True(SpinWait.SpinUntil(() => workspace.ActiveItem.ChildViewModel.IsReady, 30000));

            Press(window, ModifierKeys.Control | ModifierKeys.Shift, Key.OemPlus);

            Assert.Empty(_used);
        }

        /// <summary>
        /// The shell, shown in its window, with the shortcut handler started as AppBootstrapper starts it.
        /// </summary>
        private (UIElement, IClientEventBroker, WorkspaceViewModel) Shell()
        {
            _client = new ClientShell(_fixture);
            Log.Logger = new LoggerConfiguration().MinimumLevel.Debug().WriteTo.Sink(this).CreateLogger();
            IoC.Container.Resolve<IShortcutHandler>().Initialize(_client.Shell);
            return (_client.Window, _client.Broker, _client.Shell.ActiveItem);
        }

        private static ICommand Binding(UIElement window, ModifierKeys modifiers, Key key) =>
            window.InputBindings.OfType<KeyBinding>().Single(b => b.Key == key && b.Modifiers == modifiers).Command;

        private static void Press(UIElement window, ModifierKeys modifiers, Key key)
        {
            var command = Binding(window, modifiers, key);
            if (command.CanExecute(null))
            {
                command.Execute(null);
            }
        }

        public void Emit(LogEvent logEvent)
        {
            if (logEvent.MessageTemplate.Text.StartsWith("Usage:"))
            {
                _used.Add(logEvent.RenderMessage());
            }
        }
    }
}
