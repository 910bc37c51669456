// Stand-in for ManagedEsent's Update: prepares an insert or replace on a cursor; Save writes it,
// disposing it unsaved cancels it.
using System;

namespace Microsoft.Isam.Esent.Interop
{
    public class Update : IDisposable
    {
        private readonly JET_SESID _sesid;
        private readonly JET_TABLEID _tableid;
        private bool _open;

        public Update(JET_SESID sesid, JET_TABLEID tableid, JET_prep prep)
        {
            _sesid = sesid;
            _tableid = tableid;
            Api.PrepareUpdate(sesid, tableid, prep);
            _open = true;
        }

        /// <summary>
        /// ManagedEsent's Update also offers Save overloads that return the new record's bookmark;
        /// only this one exists here.
        /// </summary>
        public void Save()
        {
            if (!_open)
            {
                throw new EsentErrorException("The update is no longer prepared", JET_err.UpdateNotPrepared);
            }
            Api.SaveUpdate(sesid: _sesid, tableid: _tableid);
            _open = false;
        }

        public void Cancel()
        {
            if (!_open)
            {
                return;
            }
            _open = false;
            Api.CancelUpdate(_sesid, _tableid);
        }

        public void Dispose()
        {
            Cancel();
        }
    }
}
