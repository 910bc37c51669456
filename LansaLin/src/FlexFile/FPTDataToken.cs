/*
 * Wraps the eight-byte header of a memo block: a big-endian data type in bytes 0 to 3 and a
 * big-endian length in bytes 4 to 7, read and written as one unit.
 */
using System.IO;

namespace LansaLin.FlexFile
{
	public class FPTDataToken
	{
		private byte[] m_tokenbytes;

		internal FPTDataToken()
		{
			m_tokenbytes = new byte[8];
		}
		/// <summary>
		/// Reads at the stream's current position.
		/// </summary>
		internal bool Read(FileStream pStream)
		{
			return Read(pStream, 0);
		}

		internal bool Read(FileStream pStream, long lOffset)
		{
			try
			{
				// An offset of 0 means "stay where the stream is", so a token at file start can't
				// be reached through this parameter.
				if (lOffset != 0)
				{
					pStream.Seek(lOffset, System.IO.SeekOrigin.Begin);
				}

				// A short read returns false; the buffer may then hold a mix of old and new bytes.
				return (pStream.Read(m_tokenbytes, 0, 8) == 8);
			}
			catch (IOException)
			{
				return false;
			}

		}
		internal bool Write(FileStream pStream)
		{
			return Write(pStream, 0);
		}

		internal bool Write(FileStream pStream, long lOffset)
		{
			try
			{
				if (lOffset != 0)
				{
					pStream.Seek(lOffset, System.IO.SeekOrigin.Begin);
				}
				pStream.Write(m_tokenbytes, 0, 8);
				return true;
			}
			catch (IOException)
			{
				return false;
			}

		}

		internal FPT_DATATYPES TokenType
		{
			get
			{
				// Type codes outside the known set come back as FPT_ILLEGAL rather than as raw
				// values.
				FPT_DATATYPES dtType = (FPT_DATATYPES)(Functions.FoxToLong(m_tokenbytes, 0));
				if (!Functions.IsValidDataType(dtType))
				{
					dtType = FPT_DATATYPES.FPT_ILLEGAL;
				}
				return dtType;
			}
			set
			{
				Functions.LongToFox((uint)value, m_tokenbytes, 0);
			}
		}
		internal uint Length
		{
			get
			{
				return Functions.FoxToLong(m_tokenbytes, 4);
			}
			set
			{
				Functions.LongToFox(value, m_tokenbytes, 4);
			}
		}
		internal void SetInvalid()
		{
			TokenType = FPT_DATATYPES.FPT_ILLEGAL;
			Length = 0;
		}

	}
}
