// Stand-in for System.Windows.WindowState of WPF's PresentationFramework (absent under Mono): the
// state of a window, as the client's user settings store it.
namespace System.Windows
{
    public enum WindowState
    {
        Normal = 0,
        Minimized = 1,
        Maximized = 2
    }
}
