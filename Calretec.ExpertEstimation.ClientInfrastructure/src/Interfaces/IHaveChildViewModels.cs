using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces
{
	/// <summary>
	/// Provides an interface to declare a view has child views active. 
	/// </summary>
	public interface IHaveChildViewModels
	{
		/// <summary>
		/// Returns the child view models currently active under this view.
		/// </summary>
		ViewModel[] GetChildViewModels();
	}
}
