/*
 * Describes one memo field reference: its block number, whether it points at flex2 data, and
 * lengths and type that default to "unknown" until set. A block number of 0 means the field holds
 * no data.
 */
using System;

namespace LansaLin.FlexFile
{
	public class DBFMemoInfo
	{
		uint m_ulBlockNumber;
		bool m_bIsFlex2Data;
		/// <summary>
		/// UInt32.MaxValue until a caller sets it, meaning the length is not yet known.
		/// </summary>
		uint m_ulDataLen;   // this IS the actual data length
		uint m_ulRawDataLen; // this INCLUDES the header/extra stuff
		FPT_DATATYPES m_dtDataType;

		public DBFMemoInfo()
		{
			SetNoData();
		}

		public DBFMemoInfo(uint ulBlockNumber)
		{
			Set(ulBlockNumber);
		}

		public DBFMemoInfo(DBFMemoInfo mi)
		{
			m_bIsFlex2Data = mi.m_bIsFlex2Data;
			m_ulBlockNumber = mi.m_ulBlockNumber;
			m_ulDataLen = mi.m_ulDataLen;
			m_ulRawDataLen = mi.m_ulRawDataLen;
			m_dtDataType = mi.m_dtDataType;
		}

		public uint BlockNumber
		{
			get
			{
				return m_ulBlockNumber;
			}
		}
		/// <summary>
		/// Encodes the flex2 flag in the top bit of the stored block number, so block numbers must
		/// stay below 0x80000000.
		/// </summary>
		public uint GetFlex2PreparedBlockNumber()
		{
			return (m_ulBlockNumber) | (m_bIsFlex2Data ? 0x80000000u : 0);
		}

		public uint DataLen
		{
			get
			{
				return m_ulDataLen;
			}
			set
			{
				m_ulDataLen = value;
			}
		}
		public uint RawDataLen
		{
			get
			{
				return m_ulRawDataLen;
			}
			set
			{
				m_ulRawDataLen = value;
			}
		}
		internal FPT_DATATYPES DataType
		{
			get
			{
				return m_dtDataType;
			}
			set
			{
				m_dtDataType = value;
			}
		}
		public bool IsFlex2Data
		{
			get
			{
				return m_bIsFlex2Data;
			}
		}
		/// <summary>
		/// NoData and Empty both test block number 0.
		/// </summary>
		public bool NoData
		{
			get
			{
				return m_ulBlockNumber == 0;
			}
		}
		public bool Empty
		{
			get
			{
				return m_ulBlockNumber == 0;
			}
		}
		/// <summary>
		/// Takes the block number from the field's token offset and marks it as flex2 data.
		/// </summary>
		public bool Set(Flex2MemoField lpMemoField)
		{
			SetNoData();
			m_bIsFlex2Data = true;
			m_ulBlockNumber = lpMemoField.token.ulOffset;
			return true;
		}
		/// <summary>
		/// Resets the lengths and type to their unset values before storing the block number.
		/// </summary>
		public bool Set(uint ulBlockNo)
		{
			SetNoData();
			m_ulBlockNumber = ulBlockNo;
			return true;
		}
		public void SetNoData()
		{
			m_bIsFlex2Data = false;
			m_ulBlockNumber = 0;
			m_ulDataLen = UInt32.MaxValue;
			m_ulRawDataLen = UInt32.MaxValue;
			m_dtDataType = FPT_DATATYPES.FPT_NODATA;
		}
	}
}
