/*
 * Exposes a read-only string Name, the same shape as IHaveAName.
 */
namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IName
    {
        string Name { get; }
    }
}
