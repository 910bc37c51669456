/*
 * Saves and reapplies a pivot grid's layout string, produced and consumed by
 * PivotGridLayoutHelper, either into a layout model passed in by the view or into user settings
 * through the injected provider. Initialize records the pivot grid's freshly built layout as the
 * default and then applies any saved user layout. Store saves the current layout under a settings
 * property, and Restore reapplies the recorded default.
 */
using System;
using System.Linq.Expressions;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;

namespace Calretec.ExpertEstimation.Client.Infrastructure
{
    public class PivotGridLayoutManager : IPivotGridLayoutManager
    {
        private readonly IUserSettingsProvider _userSettingsProvider;
        
        public PivotGridLayoutManager(IUserSettingsProvider userSettingsProvider)
        {
            _userSettingsProvider = userSettingsProvider;
        }
        
        public void Restore(IHaveAPivotGrid view, IHAvePivotGridViewLayoutModel layoutModel)
        {
            PivotGridLayoutHelper.RestoreLayout(layoutModel.PivotGridLayout, view.PivotGrid);
        }

        public IHAvePivotGridViewLayoutModel Store(IHaveAPivotGrid view, IHAvePivotGridViewLayoutModel layoutModel)
        {
            var pivotGridLayout = PivotGridLayoutHelper.GetLayout(view.PivotGrid);
            layoutModel.PivotGridLayout = pivotGridLayout;
            return layoutModel;
        }

        public void Initialize(
            Expression<Func<UserSettingsModel, string>> defaultLayoutProperty, 
            Expression<Func<UserSettingsModel, string>> layoutProperty,
            IHaveAPivotGrid view)
        {
            var defaultLayout = _userSettingsProvider.GetSetting(defaultLayoutProperty);

            // This is read before the saved layout is applied, so the default reflects the pivot
            // grid as the view built it rather than the user's arrangement.
            var gridLayout = PivotGridLayoutHelper.GetLayout(view.PivotGrid);
            
            // The strings are compared with InvariantCulture. Any difference, or a blank default,
            // overwrites the stored default with the built layout.
            if (string.IsNullOrWhiteSpace(defaultLayout) || string.Compare(defaultLayout, gridLayout, StringComparison.InvariantCulture) != 0)
            {
                _userSettingsProvider.StoreSetting(defaultLayoutProperty, gridLayout);
            }

            var layout = _userSettingsProvider.GetSetting(layoutProperty);
            
            // A blank saved layout leaves the built layout in place.
            if (!string.IsNullOrWhiteSpace(layout))
            {
                PivotGridLayoutHelper.RestoreLayout(layout, view.PivotGrid);
            }
        }

        public void Store(Expression<Func<UserSettingsModel, string>> layoutProperty, IHaveAPivotGrid view)
        {
            var gridLayout = PivotGridLayoutHelper.GetLayout(view.PivotGrid);
            
            _userSettingsProvider.StoreSetting(layoutProperty, gridLayout);
        }

        public void Restore(Expression<Func<UserSettingsModel, string>> defaultLayoutProperty, IHaveAPivotGrid view)
        {
            var defaultLayout = _userSettingsProvider.GetSetting(defaultLayoutProperty);
            
            // Nothing is applied when the default setting is blank.
            if (!string.IsNullOrWhiteSpace(defaultLayout))
            {
                PivotGridLayoutHelper.RestoreLayout(defaultLayout, view.PivotGrid);
            }
        }
    }
}
