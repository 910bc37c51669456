namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;

/// <summary>   Interface for have ribbon group. </summary>
public interface IHaveRibbonGroup
{
    /// <summary>   Gets the ribbon location. </summary>
    /// <value> The ribbon location. </value>
    RibbonLocationGroup RibbonLocation { get; }
}
