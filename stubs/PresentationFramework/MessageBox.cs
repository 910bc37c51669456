// Stand-in for System.Windows.MessageBox of WPF's PresentationFramework (absent under Mono), as the
// DevExpress stand-in's DXMessageBox calls it: nothing is shown and no user answers, so the box is
// closed with its default button, as Enter closes it (the first button when none is given).
namespace System.Windows
{
    public sealed class MessageBox
    {
        private MessageBox()
        {
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return Show(messageBoxText, caption, button, icon, MessageBoxResult.None);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            if (defaultResult != MessageBoxResult.None)
            {
                return defaultResult;
            }

            return button == MessageBoxButton.YesNo || button == MessageBoxButton.YesNoCancel ? MessageBoxResult.Yes : MessageBoxResult.OK;
        }

        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            return Show(messageBoxText, caption, button, icon, defaultResult);
        }
    }
}
