using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;

/// <summary>
/// Interface used for Combobox Button Action
/// </summary>
public interface IComboboxButtonAction : IRibbonAction
{
    /// <summary>   Gets the values. </summary>
    /// <value> The values. </value>
    IEnumerable<string> Values { get; }

    /// <summary>   Gets or sets the edit value. </summary>
    /// <value> The edit value. </value>
    string EditValue { get; set; }
}
