/*
 * State carried through one drag/drop operation: the dragged data object, the drop position, the
 * current project, the grid view, and settable strings for the operation, source data, target and
 * failure reason. Key states are read-only, unlike the other members.
 */
using System;
using System.Windows;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.Client.Features.DragAndDrop
{
    public interface IDragDropContext
    {
        string FailReason { get; set; }
        string DropOperation { get; set; }
        string SourceData { get; set; }
        string DropTarget { get; set; }
        DropPosition DropPosition { get; set; }
        IDataObject Data { get; set; }
        Guid? CurrentProjectId { get; set; }
        IHaveAGrid View { get; set; }

        DragDropKeyStates KeyStates { get; }
        bool HasControlKeyPressed { get; }
    }
}
