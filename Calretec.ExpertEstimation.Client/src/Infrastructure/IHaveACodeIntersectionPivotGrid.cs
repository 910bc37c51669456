/*
 * A pivot grid host that also exposes the pivot fields of two code sets.
 */
using DevExpress.Xpf.PivotGrid;

namespace Calretec.ExpertEstimation.Client.Infrastructure
{
    public interface IHaveACodeIntersectionPivotGrid : IHaveAPivotGrid
    {
        PivotGridField CodeSet1PivotGridField { get; }
        PivotGridField CodeSet2PivotGridField { get; }
    }
}
