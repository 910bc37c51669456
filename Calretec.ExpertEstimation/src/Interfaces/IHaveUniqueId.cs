/*
 * Exposes an integer UniqueId, read-only.
 */
namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IHaveUniqueId
    {
        int UniqueId { get; }
    }
}
