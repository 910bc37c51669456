namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces
{
    /// <summary>
    /// A view that holds more than one grid (e.g. a properties view with its user column values
    /// grid), so no single grid stands for the view's layout.
    /// </summary>
    public interface IHaveMultipleGrids
    {
    }
}
