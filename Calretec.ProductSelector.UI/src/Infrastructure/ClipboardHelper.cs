/*
 * Sets clipboard text, retrying up to ten times with a 10 ms pause after each failure. It gives up
 * silently if every attempt throws.
 */
using System.Threading;
using System.Windows;

namespace Calretec.ProductSelector.UI.Infrastructure;

public static class ClipboardHelper
{
    public static void CopyToClipboard(string text)
    {
        var retryCount = 0;

        while (retryCount < 10)
        {
            try
            {
                Clipboard.SetText(text);
                break;
            }
            catch
            {
                // ignored
            }

            Thread.Sleep(10);

            retryCount++;
        }
    }
}
