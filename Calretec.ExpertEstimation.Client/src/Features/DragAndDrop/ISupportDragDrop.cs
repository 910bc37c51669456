/*
 * Offers the same drag and mouse event handlers as IDragDropManager, each returning Caliburn.Micro
 * IResult sequences. It also exposes the manager itself through DragDropManager.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Caliburn.Micro;

namespace Calretec.ExpertEstimation.Client.Features.DragAndDrop
{
    public interface ISupportDragDrop
    {
        IEnumerable<IResult> OnPreviewMouseDown(MouseButtonEventArgs e);
        IEnumerable<IResult> OnPreviewMouseMove(MouseEventArgs e);
        IEnumerable<IResult> OnMouseMove(MouseEventArgs e);
        IEnumerable<IResult> OnPreviewDrop(DragEventArgs e);
        IEnumerable<IResult> OnDragOver(DragEventArgs e);
        IEnumerable<IResult> OnDragLeave(DragEventArgs e);
        IEnumerable<IResult> OnGiveFeedback(GiveFeedbackEventArgs e);

        IDragDropManager DragDropManager { get; }
    }
}
