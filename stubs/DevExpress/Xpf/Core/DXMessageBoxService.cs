// Stands in for DevExpress.Xpf.Core.DXMessageBoxService: an IMessageBoxService that, once attached
// to a view, shows its message boxes owned by that view's window.
using System.Windows;
using DevExpress.Mvvm;

namespace DevExpress.Xpf.Core
{
    public class DXMessageBoxService : IMessageBoxService
    {
        public DependencyObject AssociatedObject { get; private set; }

        public void Attach(DependencyObject associatedObject)
        {
            AssociatedObject = associatedObject;
        }

        public void Detach()
        {
            AssociatedObject = null;
        }

        public MessageBoxResult Show(
            string messageBoxText,
            string caption,
            MessageBoxButton button,
            MessageBoxImage icon = MessageBoxImage.None,
            MessageBoxResult defaultResult = MessageBoxResult.None)
        {
            var owner = AssociatedObject == null ? null : AssociatedObject as Window ?? Window.GetWindow(AssociatedObject);
            return DXMessageBox.Show(owner, messageBoxText, caption, button, icon, defaultResult);
        }
    }
}
