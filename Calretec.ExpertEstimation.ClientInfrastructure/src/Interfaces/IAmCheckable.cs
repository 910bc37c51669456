namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces
{
	/// <summary>
	/// Indicates a class that can be checked or unchecked. 
	/// </summary>
	public interface IAmCheckable
	{
		/// <summary>
		/// Two-way check state bound by pickers and search option lists.
		/// </summary>
		bool IsChecked { get; set; }
	}
}
