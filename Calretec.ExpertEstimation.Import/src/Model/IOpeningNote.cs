/*
 * Exposes a project's opening note as the OpenMsg string.
 */
namespace Calretec.ExpertEstimation.Import.Model
{
    public interface IOpeningNote
    {
        string OpenMsg { get; }
    }
}
