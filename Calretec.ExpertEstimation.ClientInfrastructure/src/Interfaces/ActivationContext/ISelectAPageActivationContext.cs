using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext
{

    /// <summary>
    /// Indicates a specific Activation Context that when handled should change the selected page on the viewmodel, provided by the <see cref="IActivationContext.RequestedContextOrigin"/>.
    /// </summary>
    public interface ISelectAPageActivationContext : IActivationContext
    {
        /// <summary>
        /// Changes the view model's selected page to the one this context requests.
        /// </summary>
        void SetSelectedPage(IHaveActivationContext viewModel);
    }
}
