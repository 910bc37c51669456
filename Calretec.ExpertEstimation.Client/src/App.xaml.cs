/*
 * Runs the WPF application inside a secondary AppDomain that a host shell creates; in the default
 * AppDomain the constructor throws. The constructor hooks both unhandled-exception sources, points
 * resources and configuration at this assembly, then loads the XAML. Launch stores the shell and
 * server details in static properties for the rest of the client, then runs the message loop. At
 * startup, class-wide handlers make text boxes take focus on their first click and select all
 * their text, except in certain editors or while a context menu is flagged open. Session end and
 * exit are logged.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.ErrorReporting;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Shell.Contracts;

namespace Calretec.ExpertEstimation.Client {

    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : IExpertEstimationEntryPoint {
        /// <summary>
        /// Set only by Launch. They are static so any code in the client can reach the host shell
        /// and server without holding this instance.
        /// </summary>
        public static IExpertEstimationShell CurrentShell { get; private set; }
        public static ServerDetails ServerDetails { get; private set; }
        /// <summary>
        /// The three-argument Launch sets this before Run, so it is already in place when
        /// AppBootstrapper.OnStartup checks it.
        /// </summary>
        public static Guid? StartupProjectId { get; set; }
        /// <summary>
        /// Shared by the class handlers below: OpenedPopupEdit sets it, ClosedPopupEdit clears it,
        /// and SelectAllText does nothing while it is true.
        /// </summary>
        private static bool IsPopupOpen { get; set; }

        public App() {
            // The AppDomain event covers exceptions on any thread, and
            // DispatcherUnhandledException covers the UI thread. Both are hooked first, so a
            // failure during the steps below is reported.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            DispatcherUnhandledException += OnDispatcherUnhandledException;

            // Inside a secondary domain, relative resource lookups are resolved against this
            // assembly, and the domain's configuration is switched to the file named by this
            // assembly's CodeBase plus ".config". In the default domain, InitializeComponent is
            // never reached.
            if (!AppDomain.CurrentDomain.IsDefaultAppDomain()) {
                ResourceAssembly = typeof(App).Assembly;
                AppConfig.Change(Assembly.GetExecutingAssembly().CodeBase + ".config");
            }
            else {
                throw new Exception("Unable to load Expert Estimation Client directly, open Expert Estimation Shell to connect to server.");
            }
            InitializeComponent();
        }

        public void Launch(IExpertEstimationShell shell, ServerDetails details) {
            CurrentShell = shell;
            ServerDetails = details;

            Clipboard.Clear();

            // Run starts the dispatcher loop, which raises Startup, and blocks until shutdown.
            // Launch therefore returns only when the client exits.
            Run();
        }

        public void Launch(IExpertEstimationShell shell, ServerDetails details, Guid projectId) {
            StartupProjectId = projectId;
            Launch(shell, details);
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e) {
            // Server-unavailable failures are only logged here; no error dialog is shown for them.
            if (e.ExceptionObject is Exceptions.ServerUnavailableException) {
                Serilog.Log.Error("ServerUnavailableException captured. No Error Handler Required.");
                return;
            }

            var ex = e.ExceptionObject as Exception;
            // An object that is not an Exception is wrapped so the handler gets an Exception. A
            // null ExceptionObject leaves ex null.
            if (ex == null && e.ExceptionObject != null) {
                ex = new Exceptions.ExpertEstimationException("A non-CLI exception occurred: {0}.".FormatWith(e.ExceptionObject));
            }

            // This is only logged. The handler below does not stop the termination.
            if (e.IsTerminating) {
                Serilog.Log.Error("[App][CurrentDomain_UnhandledException] Unhandled Exception application is in the process of terminating.");
            }

            // The dialog is started on a thread-pool task that is not awaited, so this handler
            // returns at once.
            System.Threading.Tasks.Task.Run(() => ApplicationErrorHandler.HandleErrorWithDialog(ex));
        }

        public static void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs args) {

            // Marking the exception handled keeps the dispatcher running. The method is public and
            // static so the bootstrapper's OnUnhandledException can forward to it.
            args.Handled = true;
            System.Threading.Tasks.Task.Run(() => ApplicationErrorHandler.HandleErrorWithDialog(args.Exception));

        }
        
        protected override void OnStartup(StartupEventArgs e) {
            // The final true registers for events that are already handled, so these run even when
            // a control has marked the event handled.
            EventManager.RegisterClassHandler(typeof(TextBox), UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(SelectivelyHandleMouseButton), true);
            EventManager.RegisterClassHandler(typeof(TextBox), UIElement.GotKeyboardFocusEvent, new RoutedEventHandler(SelectAllText), true);
            EventManager.RegisterClassHandler(typeof(TextBox), FrameworkElement.ContextMenuOpeningEvent, new RoutedEventHandler(OpenedPopupEdit), true);
            EventManager.RegisterClassHandler(typeof(PopupBaseEdit), FrameworkElement.ContextMenuClosingEvent, new RoutedEventHandler(ClosedPopupEdit), true);

            base.OnStartup(e);
        }

        protected override void OnSessionEnding(SessionEndingCancelEventArgs e) {
            base.OnSessionEnding(e);
            Serilog.Log.Warning("Client Closing - Windows session ended due to {ReasonSessionEnding}.", e.ReasonSessionEnding.ToString());
        }

        protected override void OnExit(ExitEventArgs e) {
            base.OnExit(e);
            if (e.ApplicationExitCode == 0) {
                Serilog.Log.Warning("Client exited successfully.");
            }
            else {
                Serilog.Log.Warning("Client exited unexpectedly with exit code: {ExitCode}.", e.ApplicationExitCode);
            }
        }

        /// <summary>
        /// When an unfocused <see cref="TextBox"/> is clicked, gives it focus instead of letting the click position the caret.
        /// </summary>
        private static void SelectivelyHandleMouseButton(object sender, MouseButtonEventArgs e) {
            // This only fires when the click lands on the internal text view of an unfocused box,
            // matched by its type name. Swallowing the click stops it placing the caret, so the
            // focus gained here leads SelectAllText to select the whole text.
            if (sender is TextBox tb && !tb.IsKeyboardFocusWithin && e.OriginalSource.GetType().Name == "TextBoxView") {
                e.Handled = true;
                tb.Focus();
            }
        }        

        /// <summary>
        /// When a <see cref="TextBox"/> gets keyboard focus, selects all its text automatically.
        /// </summary>
        private static void SelectAllText(object sender, RoutedEventArgs e) {
            // Text boxes inside a FormulaEditor or StringElementsEditor are skipped, and so is any
            // text box while IsPopupOpen is true.
            if (e.OriginalSource is TextBox tb && UIHelper.FindVisualParent<ClientInfrastructure.Controls.FormulaEditor>(tb) == null && UIHelper.FindVisualParent<ClientInfrastructure.Controls.StringElementsEditor>(tb) == null && !IsPopupOpen) {
                var dxText = UIHelper.FindVisualParent<TextEdit>(tb);
                // A DevExpress TextEdit whose Tag is "DoNotSelectAll" opts its inner text box out
                // of the selection.
                if (dxText != null && (string)dxText.Tag == "DoNotSelectAll") {
                    return;
                }
                tb.SelectAll();
            }
        }

        /// <summary>
        /// Handler to track when any <see cref="TextBox"/>'s context menu is opened.
        /// </summary>
        private static void OpenedPopupEdit(object sender, RoutedEventArgs e) {
            IsPopupOpen = true;
        }

        /// <summary>
        /// Handler to track when any <see cref="PopupBaseEdit"/>'s context menu is closed.
        /// </summary>
        private static void ClosedPopupEdit(object sender, RoutedEventArgs e) {
            IsPopupOpen = false;
        }

        private void OnAppStartup_UpdateThemeName(object sender, StartupEventArgs e) {
            ApplicationThemeHelper.UpdateApplicationThemeName();
        }
    }
}
