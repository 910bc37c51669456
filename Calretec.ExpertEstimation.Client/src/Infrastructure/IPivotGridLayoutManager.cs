/*
 * Contract for storing and restoring the pivot grid layout of a view. A layout is kept either as a
 * string property of UserSettingsModel picked by expression, or as a layout model object.
 */
#nullable enable

using System;
using System.Linq.Expressions;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;

namespace Calretec.ExpertEstimation.Client.Infrastructure
{
    public interface IPivotGridLayoutManager
    {
        /// <summary>
        /// Initialize takes both the default and the current layout property, while Restore here
        /// takes only the default property.
        /// </summary>
        void Initialize(Expression<Func<UserSettingsModel, string>> defaultLayoutProperty,
            Expression<Func<UserSettingsModel, string>> layoutProperty, IHaveAPivotGrid view);
        void Store(Expression<Func<UserSettingsModel, string>> layoutProperty, IHaveAPivotGrid view);
        void Restore(Expression<Func<UserSettingsModel, string>> defaultLayoutProperty, IHaveAPivotGrid view);

        /// <summary>
        /// The model-based pair bypasses user settings: Store takes a layout model and returns one,
        /// and Restore applies a given model to the view.
        /// </summary>
        IHAvePivotGridViewLayoutModel Store(IHaveAPivotGrid view, IHAvePivotGridViewLayoutModel layoutModel);
        void Restore(IHaveAPivotGrid view, IHAvePivotGridViewLayoutModel layoutModel);
    }
}
