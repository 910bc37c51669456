/*
 * Exposes IsParent as a nullable bool, so it has three states.
 */
namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IHaveParentalStatus
    {
        bool? IsParent { get; }
    }
}
