/*
 * Exposes a project's currency as a single string.
 */
namespace Calretec.ExpertEstimation.Import.Model
{
    public interface IProjectCurrency
    {
        string Currency { get; }
    }
}
