// Stand-in for System.Windows.Application of WPF's PresentationFramework (absent under Mono): there is
// no WPF application under Mono, so there is no current one, hence no dispatcher (the client's
// DispatcherHelper then raises no change notice). The start, exit and session-ending handlers that
// the client's App overrides are never raised.
namespace System.Windows
{
    public class Application : Threading.DispatcherObject
    {
        public static Application Current => null;

        protected virtual void OnStartup(StartupEventArgs e)
        {
        }

        protected virtual void OnExit(ExitEventArgs e)
        {
        }

        protected virtual void OnSessionEnding(SessionEndingCancelEventArgs e)
        {
        }
    }

    public class StartupEventArgs : EventArgs
    {
    }

    public class ExitEventArgs : EventArgs
    {
        public int ApplicationExitCode { get; set; }
    }

    public class SessionEndingCancelEventArgs : ComponentModel.CancelEventArgs
    {
    }
}
