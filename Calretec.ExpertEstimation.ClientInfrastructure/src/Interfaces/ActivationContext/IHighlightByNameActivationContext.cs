namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext
{
	/// <summary>
	/// Indicates a specific Activation Context that when handled should highlight, or taking the user's focus too, an item, identified by <see cref="Name"/>, in a given view. 
	/// </summary>
	public interface IHighlightByNameActivationContext : IActivationContext
	{
		/// <summary>
		/// Name of the item to highlight and focus in the target view.
		/// </summary>
		string Name { get; }
	}
}
