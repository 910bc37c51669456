/*
 * Each preference type is stored as its own XML file, named after the type's short name and
 * written with XmlSerializer. Get returns the cached instance or reads the file, and falls back to
 * a new default instance when the file is missing or unreadable. Save writes the file and then
 * replaces the cache entry. One lock covers both, so reads, writes and cache updates never
 * interleave.
 */
namespace Calretec.ExpertEstimation.Shell.UI
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml.Serialization;
    using Serilog;

    /// <summary>
    /// The user's shell preferences, one XML file per preference type under the user's shell data
    /// folder. Read values are cached per type until bypassCache asks for a fresh read.
    /// </summary>
    public static class UserStore
    {
        private static readonly object _lock = new object();
        private static readonly Dictionary<Type, object> _cache = new Dictionary<Type, object>();

        public static T Get<T>(bool bypassCache) where T : class, new()
        {
            lock (_lock)
            {
                // A cache hit returns the same object each time, so a caller that changes it
                // changes what later Get calls see, even before any Save.
                if (!bypassCache && _cache.TryGetValue(typeof(T), out var cached))
                {
                    return (T)cached;
                }

                // A missing or unreadable file yields new T(), and that default is cached too, so
                // later cached calls keep returning it until a Save or a bypassing Get.
                var value = Read<T>() ?? new T();
                _cache[typeof(T)] = value;
                return value;
            }
        }

        public static void Save<T>(T value) where T : class, new()
        {
            lock (_lock)
            {
                var path = GetPath(typeof(T));
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                // File.Create truncates an existing file, so the previous contents are replaced,
                // not merged.
                using (var stream = File.Create(path))
                {
                    new XmlSerializer(typeof(T)).Serialize(stream, value);
                }

                // The cache is updated only after serialization succeeds; if Serialize throws, the
                // old cached value stays.
                _cache[typeof(T)] = value;
            }
        }

        private static T Read<T>() where T : class
        {
            var path = GetPath(typeof(T));
            if (!File.Exists(path))
            {
                return null;
            }

            try
            {
                using (var stream = File.OpenRead(path))
                {
                    return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
                }
            }
            catch (Exception e)
            {
                Log.Error(e, "[UserStore] Unable to read {Path}; defaults are used.", path);
                return null;
            }
        }

        /// <summary>
        /// Only Type.Name is used, without the namespace, so two preference types with the same
        /// short name map to the same file.
        /// </summary>
        private static string GetPath(Type type) => Path.Combine(Constants.UserShellDataPath, type.Name + ".xml");
    }
}
