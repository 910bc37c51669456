/*
 * Exposes a project's pre- and post-adjustment data as raw strings.
 */
namespace Calretec.ExpertEstimation.Import.Model
{
    public interface IAdjustments
    {
        string PreAdj { get; }

        string PostAdj { get; }
    }
}
