/*
 * Kinds of action on a component: install, upgrade, uninstall, or none.
 */
namespace Calretec.ProductSelector.Core.Engine.Models;

public enum InstallActionType
{
    Install = 0,
    Upgrade,
    Uninstall,
    None
}
