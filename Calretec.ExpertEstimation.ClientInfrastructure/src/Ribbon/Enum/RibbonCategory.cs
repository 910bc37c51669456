using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;

/// <summary>   Values that represent RibbonCategory. </summary>
public enum RibbonCategory
{
    /// <summary>
    /// Unknown is 0, so an unset RibbonCategory value reads as Unknown rather than Default.
    /// </summary>
    [RibbonCaption("Unknown")] Unknown = 0,

    // For Generic/Common Commands
    [RibbonCaption("Default Category")] Default = 1,

    [RibbonCaption("Contextual")] Contextual = 2
}
