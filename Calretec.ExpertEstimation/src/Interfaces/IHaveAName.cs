/*
 * Exposes a read-only string Name.
 */
namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IHaveAName
    {
        string Name { get; }
    }
}
