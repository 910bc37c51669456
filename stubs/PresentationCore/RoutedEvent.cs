// Stand-ins for WPF PresentationCore types that the client's views and controls name in their
// fields and handlers (absent under Mono), so that Mono can load those types when the client's
// modules scan its assemblies. No event is routed and nothing is painted.
namespace System.Windows
{
    public sealed class RoutedEvent
    {
    }

    public class RoutedEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public enum SizeToContent
    {
        Manual,
        Width,
        Height,
        WidthAndHeight
    }

    public interface IDataObject
    {
        object GetData(string format);

        bool GetDataPresent(string format);

        string[] GetFormats();

        void SetData(string format, object data);
    }

    [Flags]
    public enum DragDropKeyStates
    {
        None = 0,
        LeftMouseButton = 1,
        RightMouseButton = 2,
        ShiftKey = 4,
        ControlKey = 8,
        MiddleMouseButton = 16,
        AltKey = 32
    }
}

namespace System.Windows.Input
{
    public class KeyEventArgs : RoutedEventArgs
    {
    }

    public delegate void KeyEventHandler(object sender, KeyEventArgs e);
}

namespace System.Windows.Media
{
    public abstract class Brush : DependencyObject
    {
    }

    public sealed class SolidColorBrush : Brush
    {
    }
}
