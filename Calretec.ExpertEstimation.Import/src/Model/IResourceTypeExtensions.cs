/*
 * Exposes the resource subtype setting as a single string.
 */
namespace Calretec.ExpertEstimation.Import.Model
{
    public interface IResourceTypeExtensions
    {
        string RsSubtype { get; }
    }
}
