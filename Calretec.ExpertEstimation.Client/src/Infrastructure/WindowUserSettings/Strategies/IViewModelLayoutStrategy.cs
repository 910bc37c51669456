/*
 * Contract for a layout strategy of one ViewLayoutStrategyType. It initializes and stores a layout
 * through the shared context and states whether its initialization runs before the default layout.
 */
#nullable enable

namespace Calretec.ExpertEstimation.Client.Infrastructure.WindowUserSettings.Strategies
{
    public interface IViewModelLayoutStrategy
    {
        void InitializeLayout(ILayoutSettingManagementContext context);
        bool ProcessInitializeBeforeDefaultLayout { get; }
        ViewLayoutStrategyType Type { get; }
        void StoreLayout(ILayoutSettingManagementContext context);
    }

    /// <summary>
    /// The members have explicit numbers, so reordering them does not change any value.
    /// </summary>
    public enum ViewLayoutStrategyType
    {
        DynamicColumns = 0,
        Grid = 1,
        MultiGrids = 2,
        PivotGrid = 3,
        WindowSpecific = 4,
        Gantt = 5
    }
}
