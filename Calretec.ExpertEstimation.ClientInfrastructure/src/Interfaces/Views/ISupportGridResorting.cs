/*
 * Exposes a single parameterless request to re-sort a view's grid.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.Views
{
    public interface ISupportGridResorting
    {
        void ResortGrid();
    }
}
