// Stand-ins for System.Windows.FrameworkElement, FrameworkContentElement, FrameworkPropertyMetadata,
// Control, ContentControl and the buttons of WPF's PresentationFramework (absent under Mono): the
// bases of the DevExpress stand-in's dock layout, ribbon and grid types, so that the client's tab
// manager, ribbon builders and grid helpers, which make them, and the reports' filter grids run
// under Mono. Nothing is drawn and bindings are not evaluated.
using System.Windows.Data;
using System.Windows.Input;

namespace System.Windows
{
    public class FrameworkElement : UIElement
    {
        public object DataContext { get; set; }

        public object ToolTip { get; set; }

        public event RoutedEventHandler Loaded;

        public BindingExpressionBase SetBinding(DependencyProperty dp, BindingBase binding)
        {
            return null;
        }
    }

    public class FrameworkContentElement : ContentElement
    {
        public string Name { get; set; }

        public Style Style { get; set; }

        public object Tag { get; set; }
    }

    [Flags]
    public enum FrameworkPropertyMetadataOptions
    {
        None = 0,
        BindsTwoWayByDefault = 256
    }

    public class FrameworkPropertyMetadata : PropertyMetadata
    {
        public FrameworkPropertyMetadata(object defaultValue, FrameworkPropertyMetadataOptions flags) : base(defaultValue)
        {
        }

        public FrameworkPropertyMetadata(object defaultValue, FrameworkPropertyMetadataOptions flags, PropertyChangedCallback propertyChangedCallback)
            : base(defaultValue, propertyChangedCallback)
        {
        }

        public FrameworkPropertyMetadata(object defaultValue, FrameworkPropertyMetadataOptions flags, PropertyChangedCallback propertyChangedCallback,
            CoerceValueCallback coerceValueCallback)
            : base(defaultValue, propertyChangedCallback, coerceValueCallback)
        {
        }
    }
}

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
    }

    public class ContentControl : Control
    {
        public object Content { get; set; }

        public DataTemplateSelector ContentTemplateSelector { get; set; }
    }

    public class Button : Primitives.ButtonBase
    {
    }
}

namespace System.Windows.Controls.Primitives
{
    public abstract class ButtonBase : ContentControl
    {
        public ICommand Command { get; set; }
    }
}
