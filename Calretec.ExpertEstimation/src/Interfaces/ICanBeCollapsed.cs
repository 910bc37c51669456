/*
 * Exposes a settable flag telling whether an item is collapsed.
 */
namespace Calretec.ExpertEstimation.Interfaces
{
    public interface ICanBeCollapsed
    {
        bool IsCollapsed { get; set; }
    }
}
