/*
 * Exposes a project's terms and conditions as one string.
 */
namespace Calretec.ExpertEstimation.Import.Model
{
    public interface ITermsAndConditions
    {
        string Terms { get; }
    }
}
