namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;

/// <summary>
/// The line of a ribbon group an action sits on; the value is its order in the group.
/// </summary>
public enum RibbonGroupLinePosition
{
    FIRST = 0,
    SECOND = 1
}
