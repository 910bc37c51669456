using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;

/// <summary>
/// Interface used for Checkbutton Action
/// </summary>
public interface ICheckButtonAction : IRibbonAction
{
    /// <summary>   Gets or sets a value indicating whether this object is checked. </summary>
    /// <value> True if this object is checked, false if not. </value>
    bool IsChecked { get; set; }
}
