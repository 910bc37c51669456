namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels
{
	/// <summary>
	/// Indicates the view has a grid that can be directly manipulated by a parent viewmodel, for example it can be effectively forced to complete the grid editing when the parent is saving or finalizing its own view. 
	/// </summary>
	public interface IAmAChildViewWithAGrid
	{
		/// <summary>
		/// Commits any pending grid edit so a parent saves the latest value.
		/// </summary>
		void CompleteGridEdit();
	}
}
