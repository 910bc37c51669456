// Stand-ins for System.Windows.FrameworkElement, FrameworkContentElement, Control, ContentControl
// and the buttons of WPF's PresentationFramework (absent under Mono): the bases of the DevExpress
// stand-in's dock layout, ribbon and grid types (with the grid's property metadata), so that the
// client's tab manager and ribbon builders, which make them, and the reports' filter grids run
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
    }

    /// <summary>
    /// The metadata the DevExpress stand-in's grid registers its two-way dependency properties with.
    /// </summary>
    public class FrameworkPropertyMetadata : PropertyMetadata
    {
        public FrameworkPropertyMetadata(object defaultValue, FrameworkPropertyMetadataOptions flags) : base(defaultValue)
        {
        }
    }

    [Flags]
    public enum FrameworkPropertyMetadataOptions
    {
        None = 0,
        BindsTwoWayByDefault = 256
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
