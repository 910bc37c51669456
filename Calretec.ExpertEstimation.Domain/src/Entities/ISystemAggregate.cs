/*
 * Marks an aggregate with a settable integer schema version.
 */
namespace Calretec.ExpertEstimation.Domain.Entities
{
    public interface ISystemAggregate
    {
        int SchemaVersion { get; set; }
    }
}
