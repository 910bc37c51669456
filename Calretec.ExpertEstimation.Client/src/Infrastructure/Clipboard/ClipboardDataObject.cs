/*
 * Wraps one read of the clipboard as an optional WPF data object plus a cache keyed by format.
 * GetData and GetDataPresent look in the cache first and only then in the data object, while
 * GetFormats returns the formats of both. GetDataOfTypeEx turns a protobuf stream or byte array
 * into a model and caches the result, so later reads of that format get the model itself.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Clipboard
{
    /// <summary>
    /// The clipboard contents read once: the formats and data of a WPF data object, overlaid by a
    /// cache of formats already read or set in this process. Clipboard models that arrive as a
    /// stream (copied in another process) are read back with protobuf.
    /// </summary>
    public class ClipboardDataObject : IClipboardDataObject
    {
        /// <summary>
        /// This may be null; the cache then answers every call on its own.
        /// </summary>
        private readonly IDataObject? _dataObject;
        /// <summary>
        /// Both UpdateCache and deserialization fill this cache. An entry here wins over the data
        /// object's data of the same format.
        /// </summary>
        private readonly Dictionary<string, object> _cache = new Dictionary<string, object>();

        public ClipboardDataObject(IDataObject? dataObject)
        {
            _dataObject = dataObject;
        }

        public string[] GetFormats()
        {
            var formats = _dataObject?.GetFormats() ?? Array.Empty<string>();
            // Union drops duplicates. For example, data object formats {"Text","M"} and cache keys
            // {"M"} give {"Text","M"}.
            return formats.Union(_cache.Keys).ToArray();
        }

        public void UpdateCache(Dictionary<string, object> dataCache, string[] formats)
        {
            // Only the listed formats are copied. A listed format missing from dataCache is
            // skipped, and an existing cache entry of the same format is overwritten.
            foreach (var format in formats)
            {
                if (dataCache.TryGetValue(format, out var data))
                {
                    _cache[format] = data;
                }
            }
        }

        public object GetData(string format)
        {
            if (_cache.TryGetValue(format, out var cached))
            {
                return cached;
            }

            // A format that neither the cache nor the data object holds gives null, despite the
            // non-null return type.
            return _dataObject != null && _dataObject.GetDataPresent(format) ? _dataObject.GetData(format)! : null!;
        }

        public bool GetDataPresent(string format)
        {
            return _cache.ContainsKey(format) || (_dataObject?.GetDataPresent(format) ?? false);
        }

        public string GetDataOfTypeString(string format)
        {
            // Data that is not a string gives null.
            return (GetData(format) as string)!;
        }

        public T GetDataOfTypeEx<T>(string format) where T : class, IAmAClipboardModel
        {
            var data = GetData(format);
            switch (data)
            {
                case T model:
                    return model;
                case MemoryStream stream:
                    // The position is rewound so that reading starts at the beginning even if the
                    // stream has been read before.
                    stream.Position = 0;
                    var deserialized = ProtoBuf.Serializer.Deserialize<T>(stream);
                    // Putting the model in place of the stream means the next call matches case T
                    // and does not deserialize again.
                    _cache[format] = deserialized;
                    return deserialized;
                case byte[] bytes:
                    // Protobuf reads from a stream, so the bytes are wrapped in one.
                    using (var byteStream = new MemoryStream(bytes))
                    {
                        var fromBytes = ProtoBuf.Serializer.Deserialize<T>(byteStream);
                        _cache[format] = fromBytes;
                        return fromBytes;
                    }
                default:
                    // Data of any other type, or a format that is not present, gives null.
                    return null!;
            }
        }
    }
}
