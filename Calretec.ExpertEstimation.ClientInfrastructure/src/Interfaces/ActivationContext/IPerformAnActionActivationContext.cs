using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext
{
	/// <summary>
	/// Indicates a specific Activation Context that when handled should perform an action on the target, for example save. An example of this would be a search bar in the Search form that searches and finds all items where and takes the user to the results, and performs the search immediately such that the search results are shown without requiring further action, as they would without this context. 
	/// </summary>
	public interface IPerformAnActionActivationContext : IActivationContext
	{
		/// <summary>
		/// Runs the action on the activated view model straight away, so the user needs no further
		/// step.
		/// </summary>
		void PerformAction(IHaveActivationContext viewModel);
	}
}
