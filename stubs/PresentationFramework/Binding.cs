// Stand-ins for the bindings of WPF's PresentationFramework (absent under Mono), as the client's
// ribbon pages and item template make them: a binding keeps its path, source and mode; it is not
// evaluated (nothing is drawn). DoNothing is what the client's converters hand back to leave a
// source as it is.
namespace System.Windows.Data
{
    public enum BindingMode
    {
        TwoWay,
        OneWay,
        OneTime,
        OneWayToSource,
        Default
    }

    public enum RelativeSourceMode
    {
        PreviousData,
        TemplatedParent,
        Self,
        FindAncestor
    }

    public class RelativeSource
    {
        public RelativeSource(RelativeSourceMode mode)
        {
            Mode = mode;
        }

        public RelativeSourceMode Mode { get; set; }

        public Type AncestorType { get; set; }
    }

    public abstract class BindingBase
    {
        public object FallbackValue { get; set; }
    }

    public class Binding : BindingBase
    {
        public static readonly object DoNothing = new object();

        public Binding(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public RelativeSource RelativeSource { get; set; }

        public BindingMode Mode { get; set; }
    }

    public abstract class BindingExpressionBase
    {
        public bool IsDirty { get; protected set; }

        public virtual void UpdateSource()
        {
        }
    }

    /// <summary>
    /// An element's binding expressions: SetBinding makes none here (bindings are not evaluated),
    /// so an element's property has none.
    /// </summary>
    public static class BindingOperations
    {
        public static BindingExpressionBase GetBindingExpressionBase(DependencyObject target, DependencyProperty dp) => null;
    }
}
