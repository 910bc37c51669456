namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;

/// <summary>   Interface for ribbon item generation strategy. </summary>
public interface IRibbonItemGenerationStrategy
{
    /// <summary>
    /// Supplies the ribbon item definitions that this strategy contributes to the ribbon.
    /// </summary>
    IEnumerable<RibbonItemDefinition> GetRibbonItemDefinitions();
}
