using System.Windows.Media;

using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;

/// <summary>
/// Interface used for ColorEdit Action
/// </summary>
public interface IColorEditAction : IRibbonAction
{
    /// <summary>   Gets or sets the highlight. </summary>
    /// <value> The highlight. </value>
    Color Highlight { get; set; }

    /// <summary>   Gets or sets the default highlight. </summary>
    /// <value> The default highlight. </value>
    Color DefaultHighlight { get; set; }

    /// <summary>   Gets a value indicating whether this object is checked. </summary>
    /// <value> True if this object is checked, false if not. </value>
    bool IsChecked { get; }
}
