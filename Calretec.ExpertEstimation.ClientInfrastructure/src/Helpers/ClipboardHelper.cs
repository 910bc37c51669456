/*
 * Puts text on the system clipboard, retrying because another process can hold the clipboard for a
 * moment.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;

using Serilog;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Helpers;

public static class ClipboardHelper
{
    /// <summary>
    /// Makes up to 10 attempts, 10 ms apart, which is about 100 ms at worst and blocks the calling
    /// thread. Each failure is logged with the caller's member name, and false comes back only
    /// after every attempt has failed.
    /// </summary>
    public static bool SetClipboardTextWithRetry(string text, [CallerMemberName]string memberName = "")
    {
        const int retryCount = 10;
        const int threadSleepTimeMilliseconds = 10;

        for (var i = 0; i < retryCount; i++)
        {
            try
            {
                Clipboard.SetText(text);
                return true;
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "[ClipboardHelper][SetClipboardTextWithRetry] called from {memberName} failed.",
                    memberName);
            }

            Thread.Sleep(threadSleepTimeMilliseconds);
        }

        return false;
    }
}
