/*
 * Contract for reading the clipboard as an IClipboardDataObject and writing format-keyed data to
 * it.
 */
#nullable enable

using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Clipboard
{
    public interface IClipboardManager
    {
        IClipboardDataObject GetCurrentClipboardContents();

        void SetClipboardData(Dictionary<string, object> clipboardData);
    }
}
