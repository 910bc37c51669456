namespace Calretec.ProductSelector.UI.Models.UserPreferences;

/// <summary>
/// The licence settings, kept machine-wide so every user of the computer shares the key.
/// </summary>
public class LicencePreferenceModel
{
    public string LicenceKey { get; set; }
}
