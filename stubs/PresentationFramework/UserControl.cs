// Stand-ins for the WPF base types of the client's views and converters (PresentationFramework,
// absent under Mono): UserControl, Window and ComboBox, which views and controls derive from,
// IStyleConnector, which compiled views with handlers in templates implement (its Connect), and
// IValueConverter and IMultiValueConverter, which converters implement. Empty otherwise: views
// are not shown under Mono; these
// let the client's assembly scan (its Autofac modules) load every type.
namespace System.Windows
{
    public class Window : Controls.ContentControl
    {
    }
}

namespace System.Windows.Controls
{
    public class UserControl : ContentControl
    {
    }

    public class ComboBox : ItemsControl
    {
    }
}

namespace System.Windows.Data
{
    public interface IValueConverter
    {
    }

    public interface IMultiValueConverter
    {
    }
}

namespace System.Windows.Markup
{
    public interface IStyleConnector
    {
        void Connect(int connectionId, object target);
    }
}
