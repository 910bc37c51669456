/*
 * Exposes the project's WBS field sets as an array.
 */
namespace Calretec.ExpertEstimation.Import.Model
{
    public interface IWbs
    {
        WbsFields[] WbsFields { get; }
    }
}
