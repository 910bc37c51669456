// Stand-in for ManagedEsent's ColumnStream: a stream over one column of the current record.
// Reading reads the prepared update's copy when there is one, else the record; writing needs a
// prepared update and changes its copy.
using System;
using System.IO;
using Microsoft.Isam.Esent.Interop.Engine;

namespace Microsoft.Isam.Esent.Interop
{
    public class ColumnStream : Stream
    {
        private readonly JET_SESID _sesid;
        private readonly JET_TABLEID _tableid;
        private readonly JET_COLUMNID _columnid;
        private byte[] _readCache;
        private long _position;

        public ColumnStream(JET_SESID sesid, JET_TABLEID tableid, JET_COLUMNID columnid)
        {
            _sesid = sesid;
            _tableid = tableid;
            _columnid = columnid;
            WithCursor(cursor => cursor.Table.GetColumn(columnid.Value));
        }

        public override bool CanRead => true;
        public override bool CanSeek => true;
        public override bool CanWrite => true;

        public override long Length => WithCursor(cursor =>
            WrittenStream(cursor)?.Length ?? ReadValue(cursor)?.Length ?? 0);

        public override long Position
        {
            get => _position;
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException(nameof(value));
                }
                _position = value;
            }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return WithCursor(cursor =>
            {
                var stream = WrittenStream(cursor);
                if (stream != null)
                {
                    stream.Position = Math.Min(_position, stream.Length);
                    var read = stream.Read(buffer, offset, count);
                    _position += read;
                    return read;
                }

                var value = ReadValue(cursor);
                if (value == null || _position >= value.Length)
                {
                    return 0;
                }
                var length = (int)Math.Min(count, value.Length - _position);
                Buffer.BlockCopy(value, (int)_position, buffer, offset, length);
                _position += length;
                return length;
            });
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            WithCursor(cursor =>
            {
                var stream = cursor.UpdateStream(_columnid.Value);
                stream.Position = _position;
                stream.Write(buffer, offset, count);
                _position += count;
                _readCache = null;
                return 0;
            });
        }

        public override void SetLength(long value)
        {
            WithCursor(cursor =>
            {
                cursor.UpdateStream(_columnid.Value).SetLength(value);
                _readCache = null;
                return 0;
            });
            if (_position > value)
            {
                _position = value;
            }
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            switch (origin)
            {
                case SeekOrigin.Begin:
                    Position = offset;
                    break;
                case SeekOrigin.Current:
                    Position = _position + offset;
                    break;
                default:
                    Position = Length + offset;
                    break;
            }
            return _position;
        }

        public override void Flush()
        {
        }

        /// <summary>
        /// The update's buffer of this column once it has been written to, else null.
        /// </summary>
        private MemoryStream WrittenStream(Cursor cursor)
        {
            return cursor.Update != null && cursor.Update.Streams.TryGetValue(_columnid.Value, out var stream) ? stream : null;
        }

        private byte[] ReadValue(Cursor cursor)
        {
            // Once read, the record's bytes are kept by this stream until a Write or SetLength;
            // ManagedEsent's ColumnStream fetches the column from ESENT on each call.
            return _readCache ?? (_readCache = cursor.RetrieveCopy(_columnid.Value));
        }

        private T WithCursor<T>(Func<Cursor, T> action)
        {
            var session = HandleTable.GetSession(_sesid);
            lock (session.Sync)
            {
                session.CheckOpen();
                return action(HandleTable.GetCursor(session, _tableid));
            }
        }
    }
}
