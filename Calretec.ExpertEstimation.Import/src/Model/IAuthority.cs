/*
 * Exposes a project's authority as a single string.
 */
namespace Calretec.ExpertEstimation.Import.Model
{
    public interface IAuthority
    {
        string Authority { get; }
    }
}
