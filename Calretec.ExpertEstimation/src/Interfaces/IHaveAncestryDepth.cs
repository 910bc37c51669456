/*
 * Exposes the ancestry depth as a nullable integer.
 */
namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IHaveAncestryDepth
    {
        int? AncestryDepth { get; }
    }
}
