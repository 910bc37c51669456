/*
 * Caches preference models by type and saves each one as a JSON file, named after the type's full
 * name, in one folder, encrypted when asked. GetOrCreate reads a file the first time its type is
 * asked for. AddOrUpdate only changes the cache and marks the type pending, and nothing reaches
 * disk until Flush writes the pending types. Types saved as temporary stay in the cache but are
 * never written or exported. Export and import move unencrypted, non-temporary models through one
 * JSON object keyed by assembly-qualified type name, and one lock guards all cached state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Serilog;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Storage;

/// <summary>
/// Keeps each preference model as JSON in its own file under the user's data folder (encrypted
/// when asked, e.g. the licence information). Models are read once and kept; changes are written
/// when Flush runs (the client flushes on exit). Temporary preferences are kept in memory only.
/// </summary>
public class UserPreferenceStore : IUserPreferenceStore
{
    /// <summary>
    /// Replace makes deserialization overwrite collections that the model's constructor already
    /// filled, instead of appending to them.
    /// </summary>
    private static readonly JsonSerializerSettings SerializerSettings = new JsonSerializerSettings
    {
        ObjectCreationHandling = ObjectCreationHandling.Replace,
        NullValueHandling = NullValueHandling.Include
    };

    private readonly string _folder;
    private readonly object _lock = new object();
    private readonly Dictionary<Type, object> _models = new Dictionary<Type, object>();
    /// <summary>
    /// Holds, for each type, whether it was last read or saved encrypted, so Flush and Export treat
    /// it the same way.
    /// </summary>
    private readonly Dictionary<Type, bool> _encryptedTypes = new Dictionary<Type, bool>();
    /// <summary>
    /// Types changed since their last successful write; Flush removes each type once it is written.
    /// </summary>
    private readonly HashSet<Type> _pendingTypes = new HashSet<Type>();
    private readonly HashSet<Type> _temporaryTypes = new HashSet<Type>();

    public UserPreferenceStore()
        : this(Path.Combine(CommonConstants.UserDataPath, "Preferences"))
    {
    }

    public UserPreferenceStore(string folder)
    {
        _folder = folder;
    }

    public bool IsUsingTemporaryPreferences
    {
        get
        {
            lock (_lock)
            {
                // True as soon as any one type was last saved as temporary.
                return _temporaryTypes.Count > 0;
            }
        }
    }

    public T GetOrCreate<T>(bool decrypt = false) where T : class, IUserPreferenceStoreType, new()
    {
        lock (_lock)
        {
            // A cached model is returned whatever decrypt says now, so the flag matters only on
            // the first read of a type.
            if (_models.TryGetValue(typeof(T), out var cached))
            {
                return (T)cached;
            }

            // A missing or unreadable file gives a fresh default model, which is cached but not
            // marked pending, so it is not written until AddOrUpdate is called.
            var model = Read<T>(decrypt) ?? new T();
            _models[typeof(T)] = model;
            _encryptedTypes[typeof(T)] = decrypt;
            return model;
        }
    }

    public void AddOrUpdate<T>(T model, bool encrypt = false) where T : class, IUserPreferenceStoreType, new()
    {
        AddOrUpdate(model, encrypt, false);
    }

    public void AddOrUpdate<T>(T model, bool encrypt, bool isTemporary) where T : class, IUserPreferenceStoreType, new()
    {
        lock (_lock)
        {
            // A null model is stored as a new default instance.
            _models[typeof(T)] = model ?? new T();
            _encryptedTypes[typeof(T)] = encrypt;
            if (isTemporary)
            {
                _temporaryTypes.Add(typeof(T));
                // Saving as temporary drops any pending write, so an earlier non-temporary change
                // of the same type is not written either.
                _pendingTypes.Remove(typeof(T));
            }
            else
            {
                _temporaryTypes.Remove(typeof(T));
                _pendingTypes.Add(typeof(T));
            }
        }
    }

    public void Flush()
    {
        lock (_lock)
        {
            // Loops over a copy because each successful write removes its type from the set, while
            // a type whose write fails stays pending and is tried again on the next Flush.
            foreach (var type in _pendingTypes.ToArray())
            {
                try
                {
                    Write(type, _models[type], _encryptedTypes.TryGetValue(type, out var encrypt) && encrypt);
                    _pendingTypes.Remove(type);
                }
                catch (Exception e)
                {
                    Log.Error(e, "[UserPreferenceStore] Could not write the {preferenceType} preferences.", type.Name);
                }
            }
        }
    }

    /// <summary>
    /// Writes the stored (not encrypted) preferences to one file. Returns null when it worked,
    /// else why it failed.
    /// </summary>
    public string ExportUserPreferencesToFile(string exportFilePath)
    {
        try
        {
            // The export is taken from the cache, so only types read or saved during this run
            // appear in the file.
            Flush();
            var export = new JObject();
            lock (_lock)
            {
                foreach (var entry in _models.Where(m => !_temporaryTypes.Contains(m.Key) && !(_encryptedTypes.TryGetValue(m.Key, out var encrypted) && encrypted)))
                {
                    // Keys are assembly-qualified names so that import can resolve them back with
                    // Type.GetType.
                    export[entry.Key.AssemblyQualifiedName] = JToken.FromObject(entry.Value, JsonSerializer.Create(SerializerSettings));
                }
            }

            File.WriteAllText(exportFilePath, export.ToString(Formatting.Indented));
            return null;
        }
        catch (Exception e)
        {
            Log.Error(e, "[UserPreferenceStore] Could not export the preferences to {exportFilePath}.", exportFilePath);
            return e.Message;
        }
    }

    /// <summary>
    /// Replaces the preferences the file holds with its values and writes them. Returns null when
    /// it worked, else why it failed.
    /// </summary>
    public string ImportUserPreferencesFromFile(string filePath)
    {
        try
        {
            var import = JObject.Parse(File.ReadAllText(filePath));
            lock (_lock)
            {
                foreach (var property in import.Properties())
                {
                    var type = Type.GetType(property.Name, false);
                    // Names that no longer resolve, or that are not preference types, are skipped.
                    if (type == null || !typeof(IUserPreferenceStoreType).IsAssignableFrom(type))
                    {
                        continue;
                    }

                    _models[type] = property.Value.ToObject(type, JsonSerializer.Create(SerializerSettings));
                    _encryptedTypes[type] = false;
                    _temporaryTypes.Remove(type);
                    _pendingTypes.Add(type);
                }
            }

            Flush();
            return null;
        }
        catch (Exception e)
        {
            Log.Error(e, "[UserPreferenceStore] Could not import the preferences from {filePath}.", filePath);
            return e.Message;
        }
    }

    private string PathFor(Type type) => Path.Combine(_folder, type.FullName + ".json");

    private T Read<T>(bool decrypt) where T : class
    {
        var path = PathFor(typeof(T));
        if (!File.Exists(path))
        {
            return null;
        }

        try
        {
            var bytes = File.ReadAllBytes(path);
            if (decrypt)
            {
                bytes = bytes.Decrypt();
            }

            return JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(bytes), SerializerSettings);
        }
        catch (Exception e)
        {
            // Read errors are logged and turned into null, so GetOrCreate falls back to a default
            // model.
            Log.Error(e, "[UserPreferenceStore] Could not read {path}; defaults are used.", path);
            return null;
        }
    }

    private void Write(Type type, object model, bool encrypt)
    {
        Directory.CreateDirectory(_folder);
        var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(model, Formatting.Indented, SerializerSettings));
        if (encrypt)
        {
            bytes = bytes.Encrypt();
        }

        var path = PathFor(type);
        var temporaryPath = path + ".tmp";
        // The new content goes to a .tmp file first and replaces the old file only after it is
        // fully written, so if writing throws, the existing file is left as it was.
        File.WriteAllBytes(temporaryPath, bytes);
        if (File.Exists(path))
        {
            File.Delete(path);
        }

        File.Move(temporaryPath, path);
    }
}
