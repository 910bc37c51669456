/*
 * Gives byte-range and page-pointer access to a file cached by BufferedFileStream in 1024-byte
 * pages. Non-shared reads and writes walk page by page, copying out of pages from readpX or into
 * pages from readpUpdateX, while shared access seeks the stream and transfers directly. The static
 * _hardFlush_ setting is shared by every instance and decides whether commit also forces the
 * FileStream to disk.
 */
using System;
using System.IO;
using Sytarix.Runtime;

namespace LansaLin.DBFCDX_Internal
{
	unsafe internal class BufferFile : CmxFile
	{
		static private int _hardFlush_ = 0;
		/// <summary>
		/// Runs only while a stream is open, and flushes pages with the same argument discard()
		/// uses before the base close.
		/// </summary>
		public void Close() { if (fd_ != null) { flush(1); base.d(); } }
		public void commit()
		{
			BufferedFileStream.PageFlush(fd_, true);
			// Flush(true) also clears operating-system buffers, and runs only after hardFlush was
			// given a nonzero value.
			if (_hardFlush_ != 0) ((FileStream)fd_).Flush(true);
		}
		public void discard() { flush(1); }
		public void flush() { flush(0); }
		/// <summary>
		/// A zero argument passes true to PageFlush, and any nonzero one passes false.
		/// </summary>
		public void flush(int discard) { byte d0 = (byte)(discard == 0 ? 1 : 0); BufferedFileStream.PageFlush(fd_, d0 != 0); }
		public static void hardFlush(int hardFlush) { _hardFlush_ = hardFlush; }
		public static int hardFlush() { return _hardFlush_; }
		public uint len() { return (uint)((FileStream)fd_).Length; }
		public uint read(int ofs, void* buf, uint len) { return read(ofs, buf, len, 1); }
		public uint read(int ofs, void* buf, uint len, int shared)
		{
			uint i, cbCopied, cbToCopy;
			int offsetBegin;

			if (shared != 0)
			{
				Int64 here = (UInt32)ofs;
				fd_.Seek(here, SeekOrigin.Begin);
				// On a short read, ErrorInfo.Throw(1110, 1) is raised, and whenever it returns,
				// the seek and read repeat until the full length arrives.
				if (read(buf, len) != len)
				{
					for (; ; )
					{
						ErrorInfo.Throw(1110, 1);
						fd_.Seek(here, SeekOrigin.Begin);
						if (read(buf, len) == len)
						{
							break;
						}
					}
				}
			}
			else
			{
				// Example: ofs 1500 with len 700 gives page 1024 and in-page offset 476, so the
				// first pass copies 548 bytes and the next starts at page 2048 at offset 0 and
				// copies the last 152.
				offsetBegin = ofs & -1024;
				cbCopied = 0;
				if (0 < len)
				{
					for (i = (uint)(ofs & 1023); ;)
					{
						var pagex = readpX(offsetBegin);
						cbToCopy = 1024 - i;
						if (cbToCopy > (len - cbCopied)) cbToCopy = len - cbCopied;
						Module1.CopyBytesReturnEnd(cbCopied + (sbyte*)buf, i + (sbyte*)pagex, cbToCopy);
						cbCopied += cbToCopy;
						offsetBegin += 1024;
						i = 0;
						if (len <= cbCopied) break;
					}
				}
			}
			return len;
		}
		public void* readp(int ofs)
		{
			uint i = (uint)(ofs & 1023);
			var ptr = (sbyte*)BufferedFileStream.XPageRead(fd_, (uint)ofs & 0xfffffc00U, 1024) + i;
			// The page must hold at least 512 bytes from the requested offset, else error 1206 is
			// thrown; for example, ofs 1030 needs 518 bytes got.
			if (BufferedFileStream.GetPageGot() < i + 512) ErrorInfo.Throw(1206);
			return ptr;
		}
		public void* readpX(int ofs) { return BufferedFileStream.XPageRead(fd_, (uint)ofs, 1024); }
		public void* readpUpdate(int ofs) 
		{
			uint i = (uint)(ofs & 1023);
			var ptr = (sbyte*)BufferedFileStream.XPageUpdate(fd_, (uint)ofs & 0xfffffc00U, 1024) + i;
			if (BufferedFileStream.GetPageGot() < i + 512) ErrorInfo.Throw(1206);
			return ptr;
		}
		public void* readpUpdateX(int ofs) { return BufferedFileStream.XPageUpdate(fd_, (uint)ofs, 1024); }
		public void* readpAppend(int ofs) { return BufferedFileStream.PageAppend(fd_, (uint)ofs, 1024); }
		/// <summary>
		/// Cached pages are flushed before the length changes.
		/// </summary>
		public void setLen(uint len) { BufferedFileStream.PageFlush(fd_, false); base.setLen(len); }
		public uint write(int ofs, void* buf, uint len)
		{
			uint cbWrited = len;

			fd_.Seek((UInt32)ofs, SeekOrigin.Begin);
			if (write(buf, len) != len) { ErrorInfo.Throw(1111, 0); cbWrited = 0; }
			return cbWrited;
		}
		public uint write(int ofs, void* buf, uint len, int shared)
		{
			uint i, cbCopied, cbToCopy;
			int offsetBegin;

			if (shared != 0)
			{
				fd_.Seek((UInt32)ofs, SeekOrigin.Begin);
				if (write(buf, len) != len) { ErrorInfo.Throw(1111, 0); len = 0; }
			}
			else
			{
				offsetBegin = ofs & -1024;
				cbCopied = 0;
				if (0 < len)
				{
					for (i = (uint)(ofs & 1023); ;)
					{
						// Data goes into the buffered page taken for update, not straight to the
						// stream.
						var pagex = readpUpdateX(offsetBegin);
						cbToCopy = 1024 - i;
						if (cbToCopy > (len - cbCopied)) cbToCopy = len - cbCopied;
						Module1.CopyBytesReturnEnd(i + (sbyte*)pagex, cbCopied + (sbyte*)buf, cbToCopy);
						cbCopied += cbToCopy;
						offsetBegin += 1024;
						i = 0;
						if (len <= cbCopied) break;
					}
				}
			}
			return len;
		}
	}
}
