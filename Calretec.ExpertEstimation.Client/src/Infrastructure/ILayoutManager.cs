/*
 * Contract for saving and restoring per-user layout options held in properties of
 * UserSettingsModel. Each property is picked by an expression, so an implementation can locate
 * that property.
 */
#nullable enable

using System;
using System.Linq.Expressions;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;

namespace Calretec.ExpertEstimation.Client.Infrastructure
{
    public interface ILayoutManager
    {
        void Store<T>(Expression<Func<UserSettingsModel, T>> optionsProperty, Func<T> optionsValue)
            where T : class, new();
        void Restore<T>(Expression<Func<UserSettingsModel, T>> optionsProperty, Action<T> initialize)
            where T : class, new();
        /// <summary>
        /// Initialize takes a default property and a current property, plus a producer of the
        /// present value. It also takes a comparer that decides whether an update is required, and
        /// an initializer that receives the options.
        /// </summary>
        void Initialize<T>(Expression<Func<UserSettingsModel, T>> defaultOptionsProperty, Expression<Func<UserSettingsModel, T>> optionsProperty, Func<T> optionsValue, Func<T, T, bool> updateRequired, Action<T> initializer)
            where T : class, new();
    }
}
