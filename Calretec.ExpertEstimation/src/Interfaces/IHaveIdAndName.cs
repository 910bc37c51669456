namespace Calretec.ExpertEstimation.Interfaces
{
    /// <summary>
    /// Has an Id and a Name.
    /// </summary>
    public interface IHaveIdAndName : IIdentifiable, IHaveAName
    {
    }
}
