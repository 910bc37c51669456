using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;

/// <summary>
/// Shown as a plain ribbon button.
/// </summary>
public interface IButtonAction : IRibbonAction
{
}

/// <summary>
/// Shown as a button with a line of description under its caption.
/// </summary>
public interface IButtonWithDescriptionAction : IRibbonAction
{
}

/// <summary>
/// Shown as a split button: clicking runs its first child, the arrow opens all children.
/// </summary>
public interface ISplitButtonAction : IRibbonAction
{
}

/// <summary>
/// Shown as a separator between items of a menu.
/// </summary>
public interface ISplitterItemAction : IRibbonAction
{
}
