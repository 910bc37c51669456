// Stand-ins for System.Windows.FrameworkElement, FrameworkContentElement, Control, ContentControl
// and the buttons of WPF's PresentationFramework (absent under Mono): the bases of the DevExpress
// stand-in's dock layout and ribbon types, so that the client's tab manager and ribbon builders,
// which make them, run under Mono. Nothing is drawn and bindings are not evaluated.
using System.Windows.Data;
using System.Windows.Input;

namespace System.Windows
{
    public class FrameworkElement : UIElement
    {
        public object DataContext { get; set; }

        public object ToolTip { get; set; }

        public BindingExpressionBase SetBinding(DependencyProperty dp, BindingBase binding)
        {
            return null;
        }
    }

    public class FrameworkContentElement : ContentElement
    {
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
