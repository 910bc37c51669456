/*
 * Exposes the global defines of a project as one raw string.
 */
namespace Calretec.ExpertEstimation.Import.Model
{
    public interface IGlobalDefines
    {
        string GlobDef { get; }
    }
}
