namespace Calretec.ExpertEstimation.Interfaces
{
    /// <summary>
    /// An entity: identified by its Id.
    /// </summary>
    public interface IEntity : IIdentifiable
    {
    }
}
