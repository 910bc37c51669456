namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels
{
    /// <summary>
    /// Marks a screen whose grid offers its actions (those not marked
    /// [AppearsOnContextMenu(false)]) as a context menu.
    /// </summary>
    public interface IHaveContextMenuItems
    {
    }
}
