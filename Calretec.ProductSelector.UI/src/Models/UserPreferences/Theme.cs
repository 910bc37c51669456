/*
 * Fixed list of selectable themes, each pairing a theme name with the text shown to the user;
 * three entries are flagged dark. The collection is static and observable, so any change to it is
 * seen by every reader of Theme.Themes.
 */
using System.Collections.ObjectModel;

namespace Calretec.ProductSelector.UI.Models.UserPreferences;

public static class Theme
{
    public static ObservableCollection<ThemeInfo> Themes { get; } = new(new[]
    {
        new ThemeInfo { ThemeName = "Win11Light",          DisplayName = "Windows 11 (Light)" },
        new ThemeInfo { ThemeName = "Win11Dark",           DisplayName = "Windows 11 (Dark)",     IsDark = true },
        new ThemeInfo { ThemeName = "Win10Light",          DisplayName = "Windows 10 (Light)" },
        new ThemeInfo { ThemeName = "Win10Dark",           DisplayName = "Windows 10 (Dark)",     IsDark = true },
        new ThemeInfo { ThemeName = "Office2019Colorful",  DisplayName = "Office 2019 (Colorful)" },
        new ThemeInfo { ThemeName = "Office2019Black",     DisplayName = "Office 2019 (Black)",   IsDark = true },
        new ThemeInfo { ThemeName = "Office2019White",     DisplayName = "Office 2019 (White)" },
    });
}
