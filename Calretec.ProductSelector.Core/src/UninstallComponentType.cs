/*
 * Component choice for uninstall. Exit has the explicit value 9999, which keeps it apart from the
 * sequential values 0 to 2.
 */
namespace Calretec.ProductSelector.Core;

public enum UninstallComponentType
{
    Server,
    Shell,
    All,
    Exit = 9999
}
