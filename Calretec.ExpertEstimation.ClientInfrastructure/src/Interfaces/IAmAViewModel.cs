using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces
{
	/// <summary>
	/// Provides an interface for a view model to help clarify which view model classes are indeed view models and what members various things might require. 
	/// </summary>
	public interface IAmAViewModel
	{
		/// <summary>
		/// Indicates whether the view should perform display readonly. 
		/// </summary>
		bool IsReadOnly { get; }

        /// <summary>
        /// Gets a serialized generic view id, which is used toi provide a view id key in all cases where the view does not have its own dedicated unanimous view id. For example, in compound views, the primary view id is used rather than requiring the developer to define a view id for each and every serialized part.
        /// </summary>
        /// <returns></returns>
        Guid? GetViewId();
	}
}
