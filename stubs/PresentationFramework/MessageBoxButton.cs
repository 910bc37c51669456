// Stand-in for System.Windows.MessageBoxButton of WPF's PresentationFramework (absent under Mono): the
// buttons a message box offers, as the shell's message box service takes them.
namespace System.Windows
{
    public enum MessageBoxButton
    {
        OK = 0,
        OKCancel = 1,
        YesNoCancel = 3,
        YesNo = 4
    }
}
