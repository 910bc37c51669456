namespace Calretec.ExpertEstimation.Domain.Entities
{
    /// <summary>
    /// Marks the objects of the domain model (entities, aggregates and their parts).
    /// </summary>
    public interface IDomainObject
    {
    }
}
