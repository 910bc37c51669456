// Stands in for DevExpress.Mvvm.IMessageBoxService: a view service that shows a message box.
using System.Windows;

namespace DevExpress.Mvvm
{
    public interface IMessageBoxService
    {
        MessageBoxResult Show(
            string messageBoxText,
            string caption,
            MessageBoxButton button,
            MessageBoxImage icon = MessageBoxImage.None,
            MessageBoxResult defaultResult = MessageBoxResult.None);
    }
}
