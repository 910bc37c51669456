using System.Windows.Input;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;

/// <summary>
/// A keyboard shortcut of an action. An action may have several; the lowest Order is shown.
/// ToString gives the text shown beside the caption, e.g. "Ctrl+Shift+W".
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class ShortcutAttribute : Attribute, IKeyboardShortcut
{
    public ShortcutAttribute(ModifierKeys modifiers, Key key, bool isLegacyShortcut = false)
    {
        Modifiers = modifiers;
        Key = key;
        IsLegacyShortcut = isLegacyShortcut;
    }

    public ModifierKeys Modifiers { get; }

    public Key Key { get; }

    /// <summary>
    /// A shortcut kept from older versions alongside the current one.
    /// </summary>
    public bool IsLegacyShortcut { get; }

    public int Order { get; set; }

    public override string ToString()
    {
        var parts = new List<string>();
        if (Modifiers.HasFlag(ModifierKeys.Control)) parts.Add("Ctrl");
        if (Modifiers.HasFlag(ModifierKeys.Shift)) parts.Add("Shift");
        if (Modifiers.HasFlag(ModifierKeys.Alt)) parts.Add("Alt");
        if (Modifiers.HasFlag(ModifierKeys.Windows)) parts.Add("Win");
        parts.Add(new KeyConverter().ConvertToString(Key));
        return string.Join("+", parts);
    }
}
