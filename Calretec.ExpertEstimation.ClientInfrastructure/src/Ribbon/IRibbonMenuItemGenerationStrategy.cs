namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;

/// <summary>   Interface for ribbon menu item generation strategy. </summary>
public interface IRibbonMenuItemGenerationStrategy
{
    /// <summary>
    /// Supplies the ribbon menu item definitions that this strategy contributes to menus.
    /// </summary>
    IEnumerable<RibbonMenuItemDefinition> GetRibbonMenuItemDefinitions();
}
