/*
 * Exposes a parsed overall margin as a decimal value.
 */
namespace Calretec.ExpertEstimation.Import.Mappers
{
    public interface IResourceTypeMarginParser
    {
        decimal OverallMargin { get; }
    }
}
