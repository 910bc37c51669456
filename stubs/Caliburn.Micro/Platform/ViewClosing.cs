// Stands in for the part of Caliburn.Micro's platform layer that closes a screen's view: a window is closed
// (a dialog gets its dialog result), a view inside a window the framework generated closes that window, a
// popup is shut.
using System;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Caliburn.Micro
{
    internal static class ViewClosing
    {
        /// <summary>Closes what shows the view; false when nothing closable holds it.</summary>
        public static bool TryClose(object view, bool? dialogResult)
        {
            switch (view)
            {
                case Window window:
                    Close(window, dialogResult);
                    return true;
                case Popup popup:
                    popup.IsOpen = false;
                    return true;
                case DependencyObject element:
                    var host = Window.GetWindow(element);
                    if (host != null && View.GetIsGenerated(host))
                    {
                        Close(host, dialogResult);
                        return true;
                    }

                    return false;
                default:
                    return false;
            }
        }

        private static void Close(Window window, bool? dialogResult)
        {
            if (dialogResult != null)
            {
                try
                {
                    // Setting the result of a modal window closes it.
                    window.DialogResult = dialogResult;
                    return;
                }
                catch (InvalidOperationException)
                {
                    // Not shown as a dialog: closed below.
                }
            }

            window.Close();
        }
    }
}
