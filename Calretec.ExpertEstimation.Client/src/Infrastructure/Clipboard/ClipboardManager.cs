#nullable enable

using System.Collections.Generic;
using System.IO;
using System.Windows;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Clipboard
{
    /// <summary>
    /// Puts copied data on the system clipboard and reads it back. Text goes as it is (so other
    /// programs can paste it); clipboard models go as protobuf streams under their format names, so a
    /// paste in another client process can read them. Models set by this process are kept and handed
    /// back as they are while the clipboard still holds them.
    /// </summary>
    public class ClipboardManager : IClipboardManager
    {
        private Dictionary<string, object> _lastSetData = new Dictionary<string, object>();
        private IDataObject? _lastSetDataObject;

        public IClipboardDataObject GetCurrentClipboardContents()
        {
            var current = System.Windows.Clipboard.GetDataObject();
            var contents = new ClipboardDataObject(current);

            if (_lastSetDataObject != null && System.Windows.Clipboard.IsCurrent(_lastSetDataObject))
            {
                contents.UpdateCache(_lastSetData, new List<string>(_lastSetData.Keys).ToArray());
            }

            return contents;
        }

        public void SetClipboardData(Dictionary<string, object> clipboardData)
        {
            var dataObject = new DataObject();
            foreach (var entry in clipboardData)
            {
                if (entry.Value is IAmAClipboardModel)
                {
                    var stream = new MemoryStream();
                    ProtoBuf.Serializer.NonGeneric.Serialize(stream, entry.Value);
                    stream.Position = 0;
                    dataObject.SetData(entry.Key, stream);
                }
                else
                {
                    dataObject.SetData(entry.Key, entry.Value);
                }
            }

            System.Windows.Clipboard.SetDataObject(dataObject, true);
            _lastSetData = new Dictionary<string, object>(clipboardData);
            _lastSetDataObject = dataObject;
        }
    }
}
