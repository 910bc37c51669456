/*
 * Stores and restores DevExpress Gantt control layouts. A layout is kept either in a
 * UserSettingsModel string property chosen by expression or in a layout model object.
 */
using System;
using System.Linq.Expressions;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;

namespace Calretec.ExpertEstimation.Client.Infrastructure
{
    public interface IGanttViewLayoutManager
    {
        /// <summary>
        /// Takes both the default layout property and the working layout property.
        /// </summary>
        void Initialize(Expression<Func<UserSettingsModel, string>> defaultLayoutProperty, Expression<Func<UserSettingsModel, string>> layoutProperty, IHaveAGanttControl view);

        void Store(Expression<Func<UserSettingsModel, string>> layoutProperty, IHaveAGanttControl view);

        void Restore(Expression<Func<UserSettingsModel, string>> defaultLayoutProperty, IHaveAGanttControl view);

        /// <summary>
        /// This overload returns a layout model rather than writing to a settings property.
        /// </summary>
        IHaveGanttViewLayoutModel Store(IHaveAGanttControl view, IHaveGanttViewLayoutModel layoutModel);

        void Restore(IHaveAGanttControl view, IHaveGanttViewLayoutModel layoutModel);
    }
}
