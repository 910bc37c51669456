// Stand-in for ManagedEsent's Session: a session of an instance; it converts to JET_SESID.
using System;
using Microsoft.Isam.Esent.Interop.Engine;

namespace Microsoft.Isam.Esent.Interop
{
    public class Session : IDisposable
    {
        private readonly SessionCore _core;

        public Session(Instance instance)
        {
            if (instance == null)
            {
                throw new ArgumentNullException(nameof(instance));
            }
            _core = instance.BeginSession();
        }

        public JET_SESID JetSesid => new JET_SESID(_core.Id);

        public static implicit operator JET_SESID(Session session) => session.JetSesid;

        /// <summary>
        /// Ends the session: an open transaction is rolled back and its tables are closed.
        /// </summary>
        public void End()
        {
            lock (_core.Sync)
            {
                _core.End();
            }
        }

        public void Dispose()
        {
            End();
        }
    }
}
