using System;
using System.Text;
using System.IO;

namespace LansaLin.FlexFile
{
	/// <summary>
	/// Eight-byte header stored in machine byte order: 4-byte data length, 1-byte signature, a
	/// 2-byte type slot of which only the first byte is used, then a length at offset 7. Only its
	/// low byte is stored; the buffer's one spare byte, never written, holds the high byte.
	/// </summary>
	class Flex2DataToken
	{
		const int LENGTHOFFSET = 0;
		const int SIGNATUREOFFSET = LENGTHOFFSET+4;
		const int TYPEOFFSET = SIGNATUREOFFSET+1;
		const int LENGTHOFFSET2 = TYPEOFFSET + 2;
		const int TOKENLENGTH = 8;

		private byte[] m_tokenbytes;

		internal Flex2DataToken()
		{
			m_tokenbytes = new byte[TOKENLENGTH + 1];
		}
		internal bool Read(FileStream pStream)
		{
			return Read(pStream, 0L);
		}

		internal bool Read(FileStream pStream, long lOffset)
		{
			try
			{
				// Offset 0 means use the current stream position, not seek to file start.
				if (lOffset != 0)
				{
					pStream.Seek(lOffset, System.IO.SeekOrigin.Begin);
				}

				m_tokenbytes[TOKENLENGTH] = 0;
				return (pStream.Read(m_tokenbytes, 0, TOKENLENGTH) == TOKENLENGTH);
			}
			catch (IOException)
			{
				return false;
			}

		}
		internal bool Write(FileStream pStream)
		{
			return Write(pStream, 0L);
		}

		internal bool Write(FileStream pStream, long lOffset)
		{
			try
			{
				if (lOffset != 0)
				{
					pStream.Seek(lOffset, System.IO.SeekOrigin.Begin);
				}
				pStream.Write(m_tokenbytes, 0, TOKENLENGTH);
				return true;
			}
			catch (IOException)
			{
				return false;
			}

		}

		internal uint DataLength
		{
			get
			{
				// BitConverter follows machine byte order, unlike the big-endian FPT header.
				return BitConverter.ToUInt32(m_tokenbytes, LENGTHOFFSET);
			}
			set
			{
				Array.Copy(BitConverter.GetBytes(value), 0, m_tokenbytes, LENGTHOFFSET, 4);
			}
		}
		internal byte Signature
		{
			get
			{
				return m_tokenbytes[SIGNATUREOFFSET];
			}
			set
			{
				m_tokenbytes[SIGNATUREOFFSET] = value;
			}
		}
		internal byte Type
		{
			get
			{
				return (m_tokenbytes[TYPEOFFSET]);
			}
			set 
			{
				m_tokenbytes[TYPEOFFSET] = value;
			}
		}

		internal ushort Length
		{
			get
			{
				// Offset 7, so this field shares no bytes with Type at offset 5.
				return BitConverter.ToUInt16(m_tokenbytes, LENGTHOFFSET2);
			}
			set
			{
				Array.Copy(BitConverter.GetBytes(value), 0, m_tokenbytes, LENGTHOFFSET2, 2);
			}
		}


	}
}
