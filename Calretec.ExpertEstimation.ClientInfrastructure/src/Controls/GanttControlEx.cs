/*
 * Gantt control that decides on each mouse press whether dragging draws a selection rectangle.
 */
using DevExpress.Xpf.Grid;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Gantt;
using DevExpress.Xpf.Gantt.Native;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls
{
    public class GanttControlEx : GanttControl
    {
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            var rowElement = View.GetRowElementByMouseEventArgs(e);
            // Presses on a task row or its interaction adorner turn the rectangle off; the flag is
            // set before base handling processes the press.
            View.ShowSelectionRectangle = !(rowElement is GanttRowControl) &&
                                          !(rowElement is GanttTaskInteractionAdornerControl);
            base.OnPreviewMouseDown(e);
        }
    }
}
