// Stand-in for ManagedEsent's Instance and InstanceParameters. An instance holds the databases
// attached to it and its sessions; disposing it ends the sessions and detaches the databases.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Isam.Esent.Interop.Engine;

namespace Microsoft.Isam.Esent.Interop
{
    /// <summary>
    /// Settings of an instance. Folders are created at Init when CreatePathIfNotExist is set;
    /// MaxSessions and MaxCursors (when above zero) limit the open sessions and tables. The other
    /// settings tune ESENT's own log and cache and are kept only to be read back.
    /// </summary>
    public class InstanceParameters
    {
        public string AlternateDatabaseRecoveryDirectory { get; set; }
        public string LogFileDirectory { get; set; }
        public string SystemDirectory { get; set; }
        public string TempDirectory { get; set; }
        public bool CircularLog { get; set; }
        public bool CreatePathIfNotExist { get; set; }
        public bool NoInformationEvent { get; set; }
        public bool EnableIndexChecking { get; set; }
        public int DbExtensionSize { get; set; }
        public int MaxCursors { get; set; }
        public int MaxSessions { get; set; }
        public int MaxVerPages { get; set; }
        public int LogFileSize { get; set; }
        public int MaxTemporaryTables { get; set; }
    }

    public class Instance : IDisposable
    {
        private readonly object _sync = new object();
        private readonly Dictionary<string, DatabaseFile> _attached = new Dictionary<string, DatabaseFile>(StringComparer.Ordinal);
        private readonly List<SessionCore> _sessions = new List<SessionCore>();
        private bool _initialised;
        private bool _disposed;

        public Instance(string name)
        {
            Name = name;
            // This is a plain settings object, whereas ManagedEsent's InstanceParameters is bound
            // to its instance and hands each value to the engine as the property is set; here a
            // value counts only where Init, BeginSession or CheckCursorLimit reads it.
            Parameters = new InstanceParameters();
        }

        public string Name { get; }

        public InstanceParameters Parameters { get; }

        /// <summary>
        /// Unlike ESENT's JetInit, which writes log files and runs recovery, this Init only creates
        /// the folders and marks the instance ready.
        /// </summary>
        public void Init()
        {
            lock (_sync)
            {
                CheckNotDisposed();
                if (_initialised)
                {
                    throw new EsentErrorException($"Instance '{Name}' is already initialised", JET_err.AlreadyInitialized);
                }

                if (Parameters.CreatePathIfNotExist)
                {
                    foreach (var folder in new[] { Parameters.LogFileDirectory, Parameters.SystemDirectory, Parameters.TempDirectory })
                    {
                        if (!string.IsNullOrEmpty(folder))
                        {
                            Directory.CreateDirectory(folder);
                        }
                    }
                }

                _initialised = true;
            }
        }

        public void Dispose()
        {
            List<SessionCore> sessions;
            lock (_sync)
            {
                if (_disposed)
                {
                    return;
                }
                _disposed = true;
                sessions = _sessions.ToList();
            }

            foreach (var session in sessions)
            {
                lock (session.Sync)
                {
                    session.End();
                }
            }

            lock (_sync)
            {
                _sessions.Clear();
                foreach (var file in _attached.Values)
                {
                    file.Release();
                }
                _attached.Clear();
            }
        }

        private void CheckNotDisposed()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("Instance " + Name);
            }
        }

        internal SessionCore BeginSession()
        {
            lock (_sync)
            {
                CheckNotDisposed();
                if (!_initialised)
                {
                    throw new EsentErrorException($"Instance '{Name}' is not initialised", JET_err.NotInitialized);
                }

                _sessions.RemoveAll(s => s.Ended);
                if (Parameters.MaxSessions > 0 && _sessions.Count >= Parameters.MaxSessions)
                {
                    throw new EsentErrorException($"Instance '{Name}' has no session left", JET_err.OutOfSessions);
                }

                var session = new SessionCore(this);
                _sessions.Add(session);
                HandleTable.Sessions[session.Id] = session;
                return session;
            }
        }

        internal void CheckCursorLimit()
        {
            lock (_sync)
            {
                if (Parameters.MaxCursors > 0 && _sessions.Sum(s => s.Cursors.Count) >= Parameters.MaxCursors)
                {
                    throw new EsentErrorException($"Instance '{Name}' has no cursor left", JET_err.OutOfCursors);
                }
            }
        }

        internal void Attach(string path, bool deleteCorruptIndexes)
        {
            lock (_sync)
            {
                CheckNotDisposed();
                var fullPath = DatabaseFile.FullPath(path);
                if (_attached.ContainsKey(fullPath))
                {
                    return;
                }
                _attached[fullPath] = DatabaseFile.Attach(fullPath, deleteCorruptIndexes);
            }
        }

        internal DatabaseFile Create(string path)
        {
            lock (_sync)
            {
                CheckNotDisposed();
                var file = DatabaseFile.Create(path, Parameters.CreatePathIfNotExist);
                _attached[file.Path] = file;
                return file;
            }
        }

        internal DatabaseFile GetAttached(string path)
        {
            lock (_sync)
            {
                if (!_attached.TryGetValue(DatabaseFile.FullPath(path), out var file))
                {
                    throw new EsentErrorException($"The database '{path}' is not attached", JET_err.DatabaseNotFound);
                }
                return file;
            }
        }

        internal void Detach(string path)
        {
            lock (_sync)
            {
                var file = GetAttached(path);
                if (_sessions.Any(s => !s.Ended && s.HasOpen(file)))
                {
                    throw new EsentErrorException($"The database '{path}' is still open", JET_err.DatabaseInUse);
                }
                _attached.Remove(file.Path);
                file.Release();
            }
        }
    }
}
