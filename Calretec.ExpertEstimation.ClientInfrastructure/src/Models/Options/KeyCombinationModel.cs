/*
 * Holds a WPF key plus the modifier keys pressed with it, as a shortcut.
 */
using System.Windows.Input;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Options
{
    public class KeyCombinationModel
    {
        public ModifierKeys Modifiers { get; set; }

        public Key Key { get; set; }
    }
}
