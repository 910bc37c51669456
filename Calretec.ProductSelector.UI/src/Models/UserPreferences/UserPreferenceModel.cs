using System;
using Calretec.ProductSelector.UI.Controls.WindowLayout;
using Calretec.ProductSelector.UI.Enums;

namespace Calretec.ProductSelector.UI.Models.UserPreferences;

/// <summary>
/// The per-user settings of the product selector: theme, upgrade prompts and reminders, and the
/// last extranet chosen when several are configured.
/// </summary>
public class UserPreferenceModel
{
    public string ApplicationThemeName { get; set; }

    public bool SuppressUpgradeWarning { get; set; }

    public string LastUsedExtranetUri { get; set; }

    public ProductUpgradeReminderType ProductUpgradeReminderType { get; set; } = ProductUpgradeReminderType.None;

    public DateTimeOffset ProductUpgradeReminderDueDate { get; set; }

    public string ProductUpgradeReminderShellVersion { get; set; }

    public string ProductUpgradeReminderServerVersion { get; set; }

    public bool ProductLauncherInvalidLicenceKeyRemindMeTomorrow { get; set; }

    public DateTimeOffset ProductLauncherReminderDueDate { get; set; }

    /// <summary>The main window's last size and position (null until it is first closed).</summary>
    public WindowPlacement? WindowPlacement { get; set; }

    /// <summary>
    /// Drops the versions saved for a next-version reminder.
    /// </summary>
    public void ClearProductReminderVersions()
    {
        ProductUpgradeReminderShellVersion = null;
        ProductUpgradeReminderServerVersion = null;
    }
}
