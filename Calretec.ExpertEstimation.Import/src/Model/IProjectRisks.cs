/*
 * Exposes a project's risks as one raw string.
 */
namespace Calretec.ExpertEstimation.Import.Model
{
    public interface IProjectRisks
    {
        string Risk { get; }
    }
}
