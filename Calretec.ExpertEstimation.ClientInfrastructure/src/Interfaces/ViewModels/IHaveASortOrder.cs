namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels
{
	/// <summary>
	/// Indicates a viewmodel has a specific sort order, for example in the Project Properties tree. 
	/// </summary>
	public interface IHaveASortOrder
	{
		/// <summary>
		/// Position among siblings; a lower value sorts first.
		/// </summary>
		int SortOrder { get; set; }
	}
}
