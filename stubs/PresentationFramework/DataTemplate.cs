// Stand-ins for the data templates of WPF's PresentationFramework (absent under Mono), as the
// client's ribbon item template selector builds its template in code: a template keeps the tree
// of element factories it draws (a factory its element type, bound and set properties and
// children); nothing is drawn.
using System.Collections.Generic;
using System.Windows.Data;

namespace System.Windows
{
    public class FrameworkElementFactory
    {
        public FrameworkElementFactory(Type type)
        {
            Type = type;
        }

        public Type Type { get; }

        public IDictionary<DependencyProperty, object> Values { get; } = new Dictionary<DependencyProperty, object>();

        public IList<FrameworkElementFactory> Children { get; } = new List<FrameworkElementFactory>();

        public void SetBinding(DependencyProperty dp, BindingBase binding) => Values[dp] = binding;

        public void SetValue(DependencyProperty dp, object value) => Values[dp] = value;

        public void AppendChild(FrameworkElementFactory child) => Children.Add(child);
    }

    public abstract class FrameworkTemplate
    {
        public FrameworkElementFactory VisualTree { get; set; }

        public bool IsSealed { get; private set; }

        public void Seal() => IsSealed = true;
    }

    public class DataTemplate : FrameworkTemplate
    {
    }
}

namespace System.Windows.Controls
{
    public class DataTemplateSelector
    {
        public virtual DataTemplate SelectTemplate(object item, DependencyObject container) => null;
    }

    public class Panel : FrameworkElement
    {
    }

    public class StackPanel : Panel
    {
    }

    public class TextBlock : FrameworkElement
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text", typeof(string), typeof(TextBlock));

        public static readonly DependencyProperty TextWrappingProperty = DependencyProperty.Register(
            "TextWrapping", typeof(TextWrapping), typeof(TextBlock));
    }
}
