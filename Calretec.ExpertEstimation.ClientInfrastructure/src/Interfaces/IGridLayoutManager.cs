using System;
using System.Linq.Expressions;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces
{
	/// <summary>
	/// Provides an ability to capture a grids visual structure (layout, ie column widths, visibility, sorts, groups etc). 
	/// </summary>
	public interface IGridLayoutManager
	{
		/// <summary>
		/// Initializes the manager with the specified grid for registered viewmodels with standard user settings and grid
		/// </summary>
		/// <param name="defaultLayoutProperty">Property on the userSettings that holds the layout for view that have not yet had a layout stored for during windows sesssion</param>
		/// <param name="layoutProperty">Property on the userSettings that holds the layout on a per viewModel basis during windows session</param>
		/// <param name="view">the window</param>
		void Initialize(Expression<Func<UserSettingsModel, string>> defaultLayoutProperty, Expression<Func<UserSettingsModel, string>> layoutProperty, IHaveAGrid view);
	    
		/// <summary>
		/// Stores the specified grid visual structural components.
		/// </summary>
	    /// <param name="view"></param>
	    /// <param name="layoutProperty"></param>
		void Store(Expression<Func<UserSettingsModel, string>> layoutProperty, IHaveAGrid view);

        /// <summary>
        /// Restores the specified grid, if a custom layout has previously been stored, not registered with a <see cref="Initialize"/>
        /// </summary>
        /// <param name="view"></param>      
        /// <param name="defaultLayoutProperty"></param>
        void Restore(Expression<Func<UserSettingsModel, string>> defaultLayoutProperty, IHaveAGrid view);

		/// <summary>
		/// Stores the specified grid visual structural components.
		/// </summary>
		/// <param name="view"></param>
		/// <param name="layoutModel">The layout model such as <see cref="GridViewLayoutModel"/>.</param>
		IHaveGridViewLayoutModel Store(IHaveAGrid view, IHaveGridViewLayoutModel layoutModel);

		/// <summary>
		/// Restores the specified grid visual structural components.
		/// </summary>
		/// <param name="view"></param>
		/// <param name="layoutModel">The model such as <see cref="GridViewLayoutModel"/>.</param>
		void Restore(IHaveAGrid view, IHaveGridViewLayoutModel layoutModel);

		/// <summary>
		/// Restores every grid from the labelled layouts held in the model.
		/// </summary>
		void RestoreAllGrids(IMultipleGrids grids, IHaveManyGridViewLayoutModels gridsLayoutModel);
		/// <summary>
		/// Restores only those grids whose labelled layout satisfies the delegate, leaving the
		/// others unchanged.
		/// </summary>
		void RestoreSpecificGrids(IMultipleGrids grids, IHaveManyGridViewLayoutModels gridsLayoutModel, Func<LabelledGridViewLayoutModel, bool> specificLayoutDelegate);
		/// <summary>
		/// Captures the layout of every grid into the model for saving.
		/// </summary>
		void StoreAllGrids(IMultipleGrids grids, IHaveManyGridViewLayoutModels gridsLayoutModel);
	}
}
