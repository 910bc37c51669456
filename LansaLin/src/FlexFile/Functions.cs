/*
 * Reads and writes big-endian integers in byte buffers, and checks memo data type codes against
 * the known set.
 */
using System;
using System.Text;

namespace LansaLin.FlexFile
{
	internal class Functions
	{
		public Functions() { }

		/**********************************************************************
 * Converts a 2-byte buffer to a short.
 **********************************************************************/
		internal static ushort FoxToShort(byte[] cFoxShort, int iOffSet)
		{
			// BitConverter uses the host's byte order, so the swapped bytes give a big-endian read
			// on little-endian hosts. Example: bytes 0x01, 0x02 give 0x0102, which is 258.
			return BitConverter.ToUInt16(
				new byte[]{
				  cFoxShort[iOffSet+1],cFoxShort[iOffSet]
				}
				,0);
		}

		/**********************************************************************
		 * Converts a 4-byte buffer to a long.
		 **********************************************************************/
		internal static uint FoxToLong(byte[] cFoxLong, int iOffSet)
		{
			// Same byte reversal over four bytes. Example: 00 00 01 00 reads as 256 on a
			// little-endian host.
			return BitConverter.ToUInt32(
				new byte[]{
				  cFoxLong[iOffSet+3],cFoxLong[iOffSet+2],cFoxLong[iOffSet+1],cFoxLong[iOffSet]
				}
				, 0);
		}

		/**********************************************************************
		 * Converts a short to a 2-byte buffer.
		 **********************************************************************/
		internal static void ShortToFox(ushort usValue, byte[] cFoxShort, int iOffSet)
		{
			// Stores the host-order bytes swapped, so on a little-endian host the high byte lands
			// first; 258 becomes 0x01, 0x02.
			byte[] temp = new byte[2];
			Array.Copy(BitConverter.GetBytes(usValue), temp, 2);
			cFoxShort[iOffSet + 1] = temp[0];
			cFoxShort[iOffSet + 0] = temp[1];
		}

		/**********************************************************************
		 * Converts a long to a 4-byte buffer.
		 **********************************************************************/
		internal static void LongToFox(uint ulValue, byte[] cFoxLong, int iOffSet)
		{
			// Mirror of FoxToLong: writing 256 and reading it back at the same offset returns 256.
			byte[] temp = new byte[4];
			Array.Copy(BitConverter.GetBytes(ulValue), temp, 4);
			cFoxLong[iOffSet + 3] = temp[0];
			cFoxLong[iOffSet + 2] = temp[1];
			cFoxLong[iOffSet + 1] = temp[2];
			cFoxLong[iOffSet + 0] = temp[3];
		}

		/// <summary>
		/// FPTDataToken.TokenType uses this to map unknown codes to FPT_ILLEGAL.
		/// </summary>
		public static bool IsValidDataType(FPT_DATATYPES dtDataType)
		{
			switch (dtDataType)
			{
				case FPT_DATATYPES.FPT_CHAR:
				case FPT_DATATYPES.FPT_OLEOBJECT:
				case FPT_DATATYPES.FPT_INDEXBLOCK:
				case FPT_DATATYPES.FPT_DELETED:
				case FPT_DATATYPES.FPT_16BIT_ARRAY:
				case FPT_DATATYPES.FPT_CL_OBJECT:
				case FPT_DATATYPES.FPT_32BIT_ARRAY:
				case FPT_DATATYPES.FPT_32BIT_OBJECT:
				case FPT_DATATYPES.FPT_NIL:
				case FPT_DATATYPES.FPT_TRUE:
				case FPT_DATATYPES.FPT_FALSE:
				case FPT_DATATYPES.FPT_JDATE:
				case FPT_DATATYPES.FPT_SCHAR:
				case FPT_DATATYPES.FPT_UCHAR:
				case FPT_DATATYPES.FPT_SSHORT:
				case FPT_DATATYPES.FPT_USHORT:
				case FPT_DATATYPES.FPT_SLONG:
				case FPT_DATATYPES.FPT_ULONG:
				case FPT_DATATYPES.FPT_DOUBLE:
				case FPT_DATATYPES.FPT_LDOUBLE:
				case FPT_DATATYPES.FPT_COMP_CHAR:
				case FPT_DATATYPES.FPT_32BIT_CHAR:
				case FPT_DATATYPES.FPT_32BIT_COMP_CHAR:
				case FPT_DATATYPES.FPT_DOUBLE_ITEM:
				case FPT_DATATYPES.FPT_LOGICAL:
				case FPT_DATATYPES.FPT_EMPTYSTRING:
					return true;
				// Any code not listed above is rejected.
				default:
					return false;
			}
		}


	}
}
