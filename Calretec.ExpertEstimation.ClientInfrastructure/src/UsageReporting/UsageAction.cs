/*
 * String constants for usage reporting; nameof makes each value its own member name, so
 * ButtonClick is "ButtonClick".
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageReporting;

public static class UsageAction
{
    public const string ButtonClick = nameof(ButtonClick);
    public const string Started = nameof(Started);
    public const string BackstageTabClicked = nameof(BackstageTabClicked);
    public const string RibbonClicked = nameof(RibbonClicked);
    public const string KeyboardShortcutPressed = nameof(KeyboardShortcutPressed);
}
