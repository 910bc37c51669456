/*
 * Exposes a project overlay as the raw PayVar string.
 */
namespace Calretec.ExpertEstimation.Import.Model
{
    public interface IOverlay
    {
        string PayVar { get; }
    }
}
