/*
 * Exposes premargin adjustments as the raw PreAdj string.
 */
namespace Calretec.ExpertEstimation.Import.Model
{
    public interface IProjectPremarginAdjustments
    {
        string PreAdj { get; }
    }
}
