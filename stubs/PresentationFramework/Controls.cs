// Stand-ins for the WPF controls that the client's views, report views and controls (and the
// DevExpress stand-in's editors and grid columns) hold as named parts or derive from, and the
// converters' ValueConversion attribute (PresentationFramework, absent under Mono), so that Mono can load those
// types when the client's modules scan its assemblies. Empty: views are not shown under Mono.
namespace System.Windows
{
    public enum HorizontalAlignment
    {
        Left,
        Center,
        Right,
        Stretch
    }

    public class Style
    {
    }
}

namespace System.Windows.Controls
{
    public class TextBox : Control
    {
    }

    public class PasswordBox : Control
    {
    }

    public class ProgressBar : Control
    {
    }

    public class ItemsControl : Control
    {
    }

    public class ListBox : ItemsControl
    {
    }

    public class ListView : ListBox
    {
    }

    public class TabControl : ItemsControl
    {
    }

    public class DataGrid : ItemsControl
    {
    }

    public abstract class DataGridColumn : DependencyObject
    {
    }

    public class DataGridComboBoxColumn : DataGridColumn
    {
    }

    public class CheckBox : Primitives.ToggleButton
    {
    }

    public class RadioButton : Primitives.ToggleButton
    {
    }

    public class Grid : Panel
    {
    }

    public class DockPanel : Panel
    {
    }

    public class WebBrowser : FrameworkElement
    {
    }

    public class ScrollChangedEventArgs : RoutedEventArgs
    {
    }

    public delegate void ScrollChangedEventHandler(object sender, ScrollChangedEventArgs e);
}

namespace System.Windows.Controls.Primitives
{
    public class Popup : FrameworkElement
    {
    }

    public class ToggleButton : ButtonBase
    {
    }
}

namespace System.Windows.Data
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class ValueConversionAttribute : Attribute
    {
        public ValueConversionAttribute(Type sourceType, Type targetType)
        {
        }
    }
}
