// Stand-in for ManagedEsent's Transaction: begins a (possibly nested) transaction on a session;
// disposing it without Commit rolls it back.
using System;
using Microsoft.Isam.Esent.Interop.Engine;

namespace Microsoft.Isam.Esent.Interop
{
    public class Transaction : IDisposable
    {
        private readonly JET_SESID _sesid;

        public Transaction(JET_SESID sesid)
        {
            _sesid = sesid;
            var session = HandleTable.GetSession(sesid);
            lock (session.Sync)
            {
                session.CheckOpen();
                session.BeginTransaction();
                Level = session.Levels.Count;
            }
            IsInTransaction = true;
        }

        internal int Level { get; }

        public bool IsInTransaction { get; private set; }

        /// <summary>
        /// The grbit is ignored here; in ESENT it chooses how the commit is flushed, such as a lazy
        /// flush.
        /// </summary>
        public void Commit(CommitTransactionGrbit grbit)
        {
            var session = Active();
            lock (session.Sync)
            {
                session.CommitTransaction();
            }
            IsInTransaction = false;
        }

        public void Rollback()
        {
            var session = Active();
            lock (session.Sync)
            {
                session.RollbackTransaction();
            }
            IsInTransaction = false;
        }

        private SessionCore Active()
        {
            if (!IsInTransaction)
            {
                throw new EsentErrorException("The transaction is not open", JET_err.NotInTransaction);
            }

            var session = HandleTable.GetSession(_sesid);
            // This is stricter than ManagedEsent, where Commit and Rollback act on the session's
            // innermost transaction whichever object calls them.
            if (session.Levels.Count != Level)
            {
                throw new EsentErrorException("An inner transaction is still open", JET_err.InvalidParameter);
            }
            return session;
        }

        public void Dispose()
        {
            if (!IsInTransaction)
            {
                return;
            }

            IsInTransaction = false;
            if (HandleTable.Sessions.TryGetValue(_sesid.Value, out var session))
            {
                lock (session.Sync)
                {
                    // An ended session has already dropped its transactions.
                    if (!session.Ended && session.Levels.Count >= Level)
                    {
                        while (session.Levels.Count >= Level)
                        {
                            session.RollbackTransaction();
                        }
                    }
                }
            }
        }
    }
}
