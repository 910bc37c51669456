using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext
{
	/// <summary>
	/// Indicates a specific Activation Context that when handled should highlight, or taking the user's focus too, an item, identified by <see cref="Id"/>, in a given view. 
	/// </summary>
	public interface IHighlightByIdActivationContext : IActivationContext
	{
		/// <summary>
		/// Id of the item to highlight and focus in the target view.
		/// </summary>
		Guid Id { get; }
	}
}
