/*
 * Group presentation kinds: none, drop-down, drop-down combo box or drop-down split; None is the
 * default.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

public enum GroupType
{
    None,
    DropDown,
    DropDownComboBox,
    DropDownSplit
}
