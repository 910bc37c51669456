/*
 * Saves and reapplies the column layouts of data grids, either into layout model objects passed in
 * by views or into user settings through the injected settings provider. Multi-grid views are
 * matched to their saved layouts by comparing each grid's Name with each model's Label.
 * GridLayoutHelper produces and consumes the layout strings, and this class decides which string
 * goes to which grid and when. For settings-backed grids, Initialize records the untouched layout
 * as the default that the settings-based Restore later reapplies, so it needs to run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.Infrastructure
{
    public class GridLayoutManager : IGridLayoutManager
    {
        private readonly IUserSettingsProvider _userSettingsProvider;
        
        public GridLayoutManager(IUserSettingsProvider userSettingsProvider)
        {
            _userSettingsProvider = userSettingsProvider;
        }
        
        public void Restore(IHaveAGrid view, IHaveGridViewLayoutModel layoutModel)
        {
            GridLayoutHelper.RestoreLayout(layoutModel.GridLayout, view.Grid);
        }

        public void RestoreAllGrids(IMultipleGrids grids, IHaveManyGridViewLayoutModels gridsLayoutModel)
        {
            foreach (var grid in grids.Grids)
            {
                var gridName = grid.Name;
                // If several models share a label, only the first is used, and a grid with no
                // matching model keeps its current layout.
                var layout = gridsLayoutModel.LabelledGridViewLayoutModels.FirstOrDefault(gl => gl.Label == gridName);
                
                if (layout is null) continue;

                GridLayoutHelper.RestoreLayout(layout.GridLayout, grid);
                // A model saved without a font size restores to the client default instead of
                // leaving the grid's current size.
                grid.GridFontSize = layout.GridFontSize ?? ClientConstants.DefaultGridFontSize;
            }
        }

        public void RestoreSpecificGrids(IMultipleGrids grids, IHaveManyGridViewLayoutModels gridsLayoutModel, Func<LabelledGridViewLayoutModel, bool> specificLayoutDelegate)
        {
            // When the model or its list is null, layouts is null, and the emptiness check below
            // ends the method.
            var layouts = gridsLayoutModel?.LabelledGridViewLayoutModels?.Where(specificLayoutDelegate);

            if (layouts.IsNullOrEmpty()) return;
            
            foreach (var layout in layouts)
            {
                // The loop runs over the filtered models, not the grids. A layout whose label
                // matches no grid is skipped, and two models with the same label are both applied
                // to one grid, with the later one winning.
                var grid = grids?.Grids?.FirstOrDefault(g => g.Name == layout.Label);

                if (grid is null) continue;
                
                GridLayoutHelper.RestoreLayout(layout.GridLayout, grid);
                grid.GridFontSize = layout.GridFontSize ?? ClientConstants.DefaultGridFontSize;
            }
        }

        public void StoreAllGrids(IMultipleGrids grids, IHaveManyGridViewLayoutModels gridsLayoutModel)
        {
            var models = new List<LabelledGridViewLayoutModel>();
            
            foreach (var grid in grids.Grids)
            {
                // Each grid's filter criteria are cleared before its layout is captured, so
                // storing also removes any active filter from the live grid.
                grid.FilterCriteria = null;
                
                var gridName = grid.Name;

                models.Add(new LabelledGridViewLayoutModel
                {
                    Label = gridName, GridLayout = GridLayoutHelper.GetLayout(grid),
                    GridFontSize = !(Math.Abs(grid.FontSize - ClientConstants.DefaultGridFontSize) < 0) ? grid.GridFontSize : null
                });
            }

            // The model's list is replaced outright, so layouts for grids that are no longer
            // present are dropped.
            gridsLayoutModel.LabelledGridViewLayoutModels = models.ToArray();
        }

        public IHaveGridViewLayoutModel Store(IHaveAGrid view, IHaveGridViewLayoutModel layoutModel)
        {
            var gridLayout = GridLayoutHelper.GetLayout(view.Grid);

            layoutModel.GridLayout = gridLayout;

            return layoutModel;
        }

        public void Initialize(
            Expression<Func<UserSettingsModel, string>> defaultLayoutProperty, 
            Expression<Func<UserSettingsModel, string>> layoutProperty,
            IHaveAGrid view)
        {
            var defaultLayout = _userSettingsProvider.GetSetting(defaultLayoutProperty);

            // This is captured before any saved layout is applied, so it reflects the grid as the
            // view built it. Swapping these steps would record the user's layout as the default.
            var gridLayout = GridLayoutHelper.GetLayout(view.Grid);
            
            // A missing default or one that differs from the built layout is overwritten, so after
            // this call the stored default matches the layout the grid had when first built.
            if (string.IsNullOrWhiteSpace(defaultLayout) || string.Compare(defaultLayout, gridLayout, StringComparison.InvariantCulture) != 0)
            {
                _userSettingsProvider.StoreSetting(defaultLayoutProperty, gridLayout);
            }

            var layout = _userSettingsProvider.GetSetting(layoutProperty);
            
            if (!string.IsNullOrWhiteSpace(layout))
            {
                GridLayoutHelper.RestoreLayout(layout, view.Grid);
            }
        }

        public void Store(Expression<Func<UserSettingsModel, string>> layoutProperty, IHaveAGrid view)
        {
            if (view == null) return;

            var gridLayout = GridLayoutHelper.GetLayout(view.Grid);
            
            _userSettingsProvider.StoreSetting(layoutProperty, gridLayout);
        }

        public void Restore(Expression<Func<UserSettingsModel, string>> defaultLayoutProperty, IHaveAGrid view)
        {
            if (view == null) return;

            // Reads the default captured by Initialize; a blank setting leaves the grid unchanged.
            var defaultLayout = _userSettingsProvider.GetSetting(defaultLayoutProperty);
            
            if (!string.IsNullOrWhiteSpace(defaultLayout))
            {
                GridLayoutHelper.RestoreLayout(defaultLayout, view.Grid);
            }
        }
    }
}
