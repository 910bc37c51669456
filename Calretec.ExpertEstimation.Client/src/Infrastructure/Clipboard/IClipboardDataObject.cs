/*
 * Contract for clipboard contents: the available formats, a cache update, and reads of the data by
 * format.
 */
#nullable enable

using System.Collections.Generic;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Clipboard
{
    public interface IClipboardDataObject
    {
        string[] GetFormats();
        void UpdateCache(Dictionary<string, object> dataCache, string[] formats);
        object GetData(string format);
        bool GetDataPresent(string format);
        string GetDataOfTypeString(string format);
        /// <summary>
        /// The generic read accepts only reference types that implement IAmAClipboardModel.
        /// </summary>
        T GetDataOfTypeEx<T>(string format) where T : class, IAmAClipboardModel;
    }
}
