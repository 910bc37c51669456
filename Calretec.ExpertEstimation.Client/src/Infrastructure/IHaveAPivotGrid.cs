/*
 * Exposes a DevExpress pivot grid control.
 */
using DevExpress.Xpf.PivotGrid;

namespace Calretec.ExpertEstimation.Client.Infrastructure
{
    public interface IHaveAPivotGrid
    {
        PivotGridControl PivotGrid { get; }
    }
}
