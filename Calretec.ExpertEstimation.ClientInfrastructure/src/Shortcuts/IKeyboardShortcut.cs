/*
 * A keyboard shortcut as a WPF key plus modifier keys, with a legacy flag.
 */
using System.Windows.Input;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;

public interface IKeyboardShortcut
{
    ModifierKeys Modifiers { get; }
    Key Key { get; }
    bool IsLegacyShortcut { get; }
}
