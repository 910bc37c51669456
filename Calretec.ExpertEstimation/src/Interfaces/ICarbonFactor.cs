/*
 * Named, persisted carbon factor with a description, unit and grouping label.
 */
namespace Calretec.ExpertEstimation.Interfaces
{
    public interface ICarbonFactor : IEntity, IGetPersisted, IHaveAName
    {
        string Description { get; }
        string Unit { get; }
        string Grouping { get; }
    }
}
