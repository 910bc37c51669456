// Stand-in for System.Windows.MessageBoxImage of WPF's PresentationFramework (absent under Mono): the
// icon a message box shows, as the shell's message box service takes it.
namespace System.Windows
{
    public enum MessageBoxImage
    {
        None = 0,
        Hand = 16,
        Error = 16,
        Question = 32,
        Warning = 48,
        Information = 64
    }
}
