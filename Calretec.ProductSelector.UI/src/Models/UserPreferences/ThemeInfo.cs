/*
 * One theme entry: its theme name, display text and dark flag.
 */
namespace Calretec.ProductSelector.UI.Models.UserPreferences;

public class ThemeInfo
{
    public string ThemeName { get; set; }
    public string DisplayName { get; set; }
    public bool IsDark { get; set; }
}
