/*
 * Exposes a DevExpress Gantt control and a settable read-only flag.
 */
using DevExpress.Xpf.Gantt;

namespace Calretec.ExpertEstimation.Client.Infrastructure
{
    public interface IHaveAGanttControl
    {
        GanttControl GanttControl { get; }
        bool IsReadOnly { get; set; }
    }
}
