/*
 * Tab kinds of the shell view: main, licence key, progress and advanced.
 */
namespace Calretec.ProductSelector.Core.Enums;

public enum ShellViewTabType
{
    Main = 0,
    LicenceKey,
    Progress,
    Advanced
}
