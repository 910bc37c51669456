// Stand-ins for System.Windows.Media.Visual, System.Windows.UIElement and ContentElement of WPF's
// PresentationCore (absent under Mono): the bases of the PresentationFramework stand-in's
// elements, so that the DevExpress stand-in's dock layout and ribbon types load and are built
// under Mono. Nothing is drawn: an element is visible while its Visibility says so.
namespace System.Windows.Media
{
    public abstract class Visual : DependencyObject
    {
    }

    /// <summary>
    /// The visual tree: nothing is drawn, so an element has no visual children.
    /// </summary>
    public static class VisualTreeHelper
    {
        public static int GetChildrenCount(DependencyObject reference) => 0;

        public static DependencyObject GetChild(DependencyObject reference, int childIndex) =>
            throw new ArgumentOutOfRangeException(nameof(childIndex));
    }
}

namespace System.Windows
{
    public enum Visibility
    {
        Visible,
        Hidden,
        Collapsed
    }

    public class UIElement : Media.Visual
    {
        public Visibility Visibility { get; set; }

        public bool IsVisible => Visibility == Visibility.Visible;

        public Input.InputBindingCollection InputBindings { get; } = new Input.InputBindingCollection();

        /// <summary>
        /// A key let go (the lookups handle it); no key is pressed under Mono.
        /// </summary>
        public event Input.KeyEventHandler PreviewKeyUp;

        /// <summary>
        /// Class handling of the mouse wheel (the zoomable grid zooms by it); no wheel turns under Mono.
        /// </summary>
        protected virtual void OnPreviewMouseWheel(Input.MouseWheelEventArgs e)
        {
        }
    }

    public class ContentElement : DependencyObject
    {
    }
}
