/*
 * Persists option objects of a view through the settings provider, addressing each one by an
 * expression that selects a UserSettingsModel property. Caller delegates produce and consume the
 * values, and this class decides when they are read, compared and written.
 */
using System;
using System.Linq.Expressions;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;

namespace Calretec.ExpertEstimation.Client.Infrastructure
{
    public class LayoutManager : ILayoutManager
    {
        private readonly IUserSettingsProvider _userSettingsProvider;
        
        public LayoutManager(IUserSettingsProvider userSettingsProvider)
        {
            _userSettingsProvider = userSettingsProvider;
        }

        public void Store<T>(Expression<Func<UserSettingsModel, T>> optionsProperty, Func<T> optionsValue) where T : class, new()
        {
            // optionsValue is invoked only here, so the options are captured at the moment of
            // storing.
            _userSettingsProvider.StoreSetting(optionsProperty, optionsValue());
        }

        public void Restore<T>(Expression<Func<UserSettingsModel, T>> optionsProperty, Action<T> initialize) where T : class, new()
        {
            var viewOptions = _userSettingsProvider.GetSetting(optionsProperty);
            initialize?.Invoke(viewOptions);
        }

        public void Initialize<T>(Expression<Func<UserSettingsModel, T>> defaultOptionsProperty, Expression<Func<UserSettingsModel, T>> optionsProperty, Func<T> optionsValue, Func<T, T, bool> updateRequired, Action<T> initializer) where T : class, new()
        {
            var defaultViewOptions = _userSettingsProvider.GetSetting(defaultOptionsProperty);
            var viewOptions = optionsValue();
            if (updateRequired(defaultViewOptions, viewOptions))
            {
                _userSettingsProvider.StoreSetting(defaultOptionsProperty, viewOptions);
            }
            // The initializer receives the saved user options, not the defaults just stored.
            // updateRequired decides whether the current options replace the stored default.
            initializer(_userSettingsProvider.GetSetting(optionsProperty));
        }
    }
}
