// Stands in for DevExpress.Xpf.Gantt as the client infrastructure (007) uses it: a grid of tasks
// whose view finds the row element under the mouse and can show a selection rectangle.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Xpf.Grid;

namespace DevExpress.Xpf.Gantt
{
    public class GanttView : DataViewBase
    {
        public bool ShowSelectionRectangle { get; set; }

        /// <summary>
        /// The element of the row the mouse event happened over (null outside rows).
        /// </summary>
        public FrameworkElement GetRowElementByMouseEventArgs(MouseEventArgs e)
        {
            var hit = e.OriginalSource as DependencyObject;
            while (hit != null && !(hit is Native.GanttRowControl) && !(hit is Native.GanttTaskInteractionAdornerControl))
            {
                hit = hit is Visual ? VisualTreeHelper.GetParent(hit) : LogicalTreeHelper.GetParent(hit);
            }

            return hit as FrameworkElement;
        }
    }

    public class GanttControl : GridControl
    {
        public GanttControl()
        {
            View = new GanttView();
        }

        public new GanttView View
        {
            get => (GanttView)base.View;
            set => base.View = value;
        }
    }
}

namespace DevExpress.Xpf.Gantt.Native
{
    public class GanttRowControl : Control
    {
    }

    public class GanttTaskInteractionAdornerControl : Control
    {
    }
}
