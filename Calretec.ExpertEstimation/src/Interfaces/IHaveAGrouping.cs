/*
 * Exposes a settable string that groups the item.
 */
namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IHaveAGrouping
    {
        string Grouping { get; set; }
    }
}
