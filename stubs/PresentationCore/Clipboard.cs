// Stands in for WPF's clipboard (System.Windows.Clipboard and DataObject, absent under Mono): one
// clipboard for the process, holding the data object last set, as the system clipboard holds what a
// program last put on it; text goes as UnicodeText.
using System.Collections.Generic;
using System.Linq;

namespace System.Windows
{
    public class DataObject : IDataObject
    {
        private readonly Dictionary<string, object> _data = new Dictionary<string, object>();

        public DataObject()
        {
        }

        public DataObject(string format, object data)
        {
            SetData(format, data);
        }

        public object GetData(string format) => _data.TryGetValue(format, out var data) ? data : null;

        public bool GetDataPresent(string format) => _data.ContainsKey(format);

        public string[] GetFormats() => _data.Keys.ToArray();

        public void SetData(string format, object data) => _data[format] = data;
    }

    public static class Clipboard
    {
        private static IDataObject _current;

        public static void SetDataObject(object data, bool copy) => _current = data as IDataObject ?? new DataObject(data.GetType().FullName, data);

        public static IDataObject GetDataObject() => _current ?? new DataObject();

        public static bool IsCurrent(IDataObject data) => ReferenceEquals(data, _current);

        public static void SetText(string text) => SetDataObject(new DataObject(DataFormats.UnicodeText, text), true);

        public static string GetText() => GetDataObject().GetData(DataFormats.UnicodeText) as string ?? string.Empty;

        public static void Clear() => _current = null;
    }
}
