using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Caliburn.Micro;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.CopyPaste;
using Calretec.ExpertEstimation.Client.ViewModels.TodoList;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Commands;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Security;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// A dialog shown through the client's modal dialog provider (registered as ProvidersModule
    /// does) goes to the window manager inside an overlay (007 OverlayViewModel, the only model the
    /// client's ThemedWindowManager shows modally), with its popup window settings, and the answer
    /// the dialog closes with reaches the window. The window manager here stands in for the
    /// ThemedWindowManager (its windows need WPF): like Caliburn's, it activates the model, and it
    /// returns the dialog result the overlay hands its window (the overlay's TryClose, which
    /// Caliburn turns into the window's DialogResult; the overlay is the client's class, proxied
    /// only to see that call).
    /// </summary>
    public class ModalDialogTests
    {
        private static readonly ProxyGenerator Generator = new ProxyGenerator();

        /// <summary>
        /// The paste column assignment dialog, shown as the paste strategies show it: it opens in
        /// an overlay with its popup settings; Continue answers true (and runs the caller's
        /// continue step), Cancel answers false.
        /// </summary>
        [Fact]
        public void TheDialogOpensInAnOverlayAndItsAnswerReachesTheCaller()
        {
            var pressContinue = true;
            var window = new DialogWindows(overlay =>
            {
                var dialog = Assert.IsType<PasteDataColumnAssignmentViewModel>(overlay.ActiveItem);
                dialog.AssignField(dialog.Columns.First(), nameof(ToDoListFields.Description));
                if (pressContinue)
                {
                    dialog.Continue();
                }
                else
                {
                    dialog.Cancel();
                }
            });
            var builder = new ContainerBuilder();
            builder.RegisterInstance(new IMessageInterceptor[0]).As<IEnumerable<IMessageInterceptor>>();
            builder.RegisterType<ClientEventBroker>().As<IClientEventBroker>().SingleInstance();
            builder.RegisterType<ModalDialogProvider>().AsImplementedInterfaces().InstancePerDependency()
                .OnActivated(c => c.Context.InjectUnsetProperties(c.Instance));
            builder.RegisterInstance(window).As<IWindowManager>();
            builder.Register(c => (OverlayViewModel)Generator.CreateClassProxy(typeof(OverlayViewModel),
                new object[] { c.Resolve<IViewModelUserSettingsManager>(), c.Resolve<CloseProjectCommand>() }, window));
            builder.RegisterType<ViewModelUserSettingsManager>().As<IViewModelUserSettingsManager>().SingleInstance();
            builder.RegisterType<CloseProjectCommand>();
            builder.RegisterType<PasteDataColumnAssignmentViewModel>();
            foreach (var type in new[] { typeof(IUserSettingsProvider), typeof(ICoroutineViewActivator), typeof(IWorkspaceActivator),
                         typeof(ICurrentProject), typeof(Calretec.InterApp.UsageReporting.IUsageLog), typeof(ISecurityProvider) })
            {
                builder.Register(_ => Generator.CreateInterfaceProxyWithoutTarget(type, new Answers(_ => null))).As(type);
            }

            using (var container = builder.Build())
            {
                var provider = container.Resolve<IModalDialogProvider>();
                var continued = false;
                bool? Show(params string[][] cells) => provider.ShowModal<PasteDataColumnAssignmentViewModel>(v =>
                    v.RefreshData(new MulticolumnPasteModel(), typeof(ToDoListFields), cells, typeof(ToDoListItemClipboardModel), "the to-do list", () => continued = true));

                Assert.True(Show(new[] { "Check rates", "2" }));
                Assert.True(continued);
                var shown = Assert.Single(window.Shown);
                Assert.Equal(false, shown.Settings["ShowInTaskbar"]);
                Assert.Equal("NoResize", shown.Settings["ResizeMode"].ToString());

                pressContinue = continued = false;
                Assert.False(Show(new[] { "Order steel", "1" }));
                Assert.False(continued);
            }
        }

        /// <summary>
        /// Shows each model as Caliburn's window manager does (activating it) and lets the user
        /// act on it; the dialog result is what the overlay's TryClose hands the window.
        /// </summary>
        private sealed class DialogWindows : IWindowManager, IInterceptor
        {
            private readonly Action<OverlayViewModel> _user;
            private Shown _current;

            public DialogWindows(Action<OverlayViewModel> user) => _user = user;

            public List<Shown> Shown { get; } = new List<Shown>();

            public bool? ShowDialog(object rootModel, object context = null, IDictionary<string, object> settings = null)
            {
                var overlay = Assert.IsAssignableFrom<OverlayViewModel>(rootModel);
                Assert.NotNull(overlay.ViewModel);
                Shown.Add(_current = new Shown { Settings = settings });
                ((IActivate)overlay).Activate();
                _user(overlay);
                return _current.DialogResult;
            }

            public void Intercept(IInvocation invocation)
            {
                if (invocation.Method.Name == nameof(Screen.TryClose) && _current != null)
                {
                    _current.DialogResult = (bool?)invocation.Arguments[0];
                }

                invocation.Proceed();
            }

            public void ShowWindow(object rootModel, object context = null, IDictionary<string, object> settings = null) => throw new NotSupportedException();

            public Task<bool?> ShowDialogAsync(object rootModel, object context = null, IDictionary<string, object> settings = null) => throw new NotSupportedException();

            public Task ShowWindowAsync(object rootModel, object context = null, IDictionary<string, object> settings = null) => throw new NotSupportedException();
        }

        private sealed class Shown
        {
            public IDictionary<string, object> Settings { get; set; }

            public bool? DialogResult { get; set; }
        }
    }
}
