/*
 * Exposes a read-only activation context from the implementing object.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels
{
    public interface IHaveActivationContext
    {
        Interfaces.ActivationContext.IActivationContext ActivationContext { get; }
    }
}
