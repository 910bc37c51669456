/*
 * Handles the mouse and drag events of a grid view, and also has a lock scope. Each handler
 * returns a Caliburn.Micro IResult sequence for the caller to run.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.Client.Features.DragAndDrop
{
    public interface IDragDropManager : IHaveLockScope
    {
        IHaveAGrid View { get; set; }

        /// <summary>
        /// Preview and plain mouse-move handlers are separate members, so the tunnelling and
        /// bubbling WPF events can be handled apart.
        /// </summary>
        IEnumerable<IResult> OnPreviewMouseDown(MouseButtonEventArgs e);
        IEnumerable<IResult> OnPreviewMouseMove(MouseEventArgs e);
        IEnumerable<IResult> OnMouseMove(MouseEventArgs e);
        IEnumerable<IResult> OnPreviewDrop(DragEventArgs e);
        IEnumerable<IResult> OnDragOver(DragEventArgs e);
        IEnumerable<IResult> OnDragLeave(DragEventArgs e);
        IEnumerable<IResult> OnGiveFeedback(GiveFeedbackEventArgs e);
    }
}
