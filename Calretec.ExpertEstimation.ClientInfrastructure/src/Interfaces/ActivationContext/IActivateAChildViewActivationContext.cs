using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext
{
	/// <summary>
	/// Indicates a specific Activation Context that when handled bring the target activation target to the front (brought into visibility), this is also often associated to SelectAPageActivationContext, which is an implementation of this specific context
	/// </summary>
	/// <see cref="SelectAPageActivationContext"/>
	public interface IActivateAChildViewActivationContext : IActivationContext
	{
		/// <summary>
		/// Brings the target child view to the front; the activator lets it activate further
		/// contexts.
		/// </summary>
		void ActivateChildView(IHaveActivationContext viewModel, IContextActivator contextActivator);
	}
}
