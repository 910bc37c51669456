/*
 * Reports the focused element and, separately, the keyboard-focused element, which can differ in
 * WPF.
 */
using System.Windows;

namespace Calretec.ExpertEstimation.Client.Features.KeyboardShortcuts
{
    public interface IInputElementInspector
    {
        IInputElement GetCurrentFocusedControl();
        IInputElement GetCurrentKeyboardFocusedControl();
    }
}
