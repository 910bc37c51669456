/*
 * Activation context whose handling applies a filter to a view exposing a grid.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext
{
    public interface IFilterActivationContext : IActivationContext
    {
        void ApplyFilter(IHaveAGrid view);
    }
}
