using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.DragAndDrop
{
    /// <summary>
    /// Data object content of overhead cost schedule lines dragged from the current project.
    /// </summary>
    public class OverheadCostScheduleDragDropData
    {
        public OverheadCostScheduleClipboardModel OverheadCostScheduleClipboardModel { get; set; }
    }
}
