// Stand-in for System.Windows.MessageBoxResult of WPF's PresentationFramework (absent under Mono): the
// button a message box was closed with, as the shell's message box service returns it.
namespace System.Windows
{
    public enum MessageBoxResult
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Yes = 6,
        No = 7
    }
}
