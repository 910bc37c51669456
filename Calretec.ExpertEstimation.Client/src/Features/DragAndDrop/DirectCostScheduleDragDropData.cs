using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.DragAndDrop
{
    /// <summary>
    /// Data object content of direct cost schedule lines dragged from the current project.
    /// </summary>
    public class DirectCostScheduleDragDropData
    {
        public DirectCostScheduleClipboardModel DirectCostScheduleClipboardModel { get; set; }
    }
}
