namespace Calretec.ExpertEstimation.ClientInfrastructure.Docking
{
    /// <summary>
    /// Where a tool window first appears in the shell's dock layout.
    /// </summary>
    public enum DockingState
    {
        Floating,
        DockedLeft,
        DockedRight,
        DockedTop,
        Bottom
    }

    /// <summary>
    /// A screen shown as a dockable tool window (e.g. the properties pane) rather than a tab.
    /// </summary>
    public interface IAmAToolWindow
    {
        DockingState InitialDockState { get; }
    }
}
