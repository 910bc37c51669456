// Stand-ins for the drag-drop and mouse event types of WPF's PresentationCore (absent under Mono)
// that the client's drag-drop managers name in their signatures (IDragDropManager's handlers), so
// the cost estimate screens, which own one, load under Mono, and the wheel event the zoomable grid
// (007 ZoomableGridControl) handles, so that grid can be made. WPF raises these events only from a
// drawn grid, which Mono has not: they are never made here.
namespace System.Windows
{
    [Flags]
    public enum DragDropEffects
    {
        None = 0,
        Copy = 1,
        Move = 2,
        Link = 4
    }

    public sealed class DragEventArgs
    {
        private DragEventArgs()
        {
        }
    }

    public sealed class GiveFeedbackEventArgs
    {
        private GiveFeedbackEventArgs()
        {
        }
    }
}

namespace System.Windows.Input
{
    public class MouseEventArgs
    {
        internal MouseEventArgs()
        {
        }
    }

    public class MouseButtonEventArgs : MouseEventArgs
    {
        private MouseButtonEventArgs()
        {
        }
    }

    public class MouseWheelEventArgs : MouseEventArgs
    {
        private MouseWheelEventArgs()
        {
        }
    }
}
