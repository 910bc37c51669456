/*
 * Exposes an integer line number, read-only.
 */
namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IHaveALineNumber
    {
        int LineNumber { get; }
    }
}
