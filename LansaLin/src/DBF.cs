/*
 * Reads and writes a dBASE-style table file: a 32-byte header, 32-byte field descriptors and
 * fixed-length records, plus an optional memo file made of 512-byte blocks. All record traffic
 * goes through the single buffer m_lpbBuffer. Positioning (__GoTo) sets the record number and
 * marks the buffer stale, and PREBUFFER loads it lazily with __dbfRead. Edits first call GoHot and
 * then change the buffer, and GoCold writes it back with __dbfWrite before any move, lock change
 * or close. In shared mode, byte-range locks on the table file sit above m_lockInfo.lLockOffset,
 * and m_rlocks lists the records held. A pending child relation is resolved by ForceRel at the
 * start of most reads, and Sort collects record copies into RddSort, orders them with
 * DbfSortCompare and writes them out through SortWriter and TransRec.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Globalization;
using Sytarix.Runtime;
using LansaLin.Internal;
namespace LansaLin
{
	/// <summary>
	/// Most public operations lock on the instance, so calls from several threads on one work area
	/// run one at a time; nested calls re-enter the same monitor.
	/// </summary>
	public class DBF : RDDBase, IRddSortWriter
	{
		/// <summary>
		/// Lock base for non-ANSI tables. The lock for record N is the byte at this base plus N,
		/// and the file lock covers the range that starts one byte above the base.
		/// </summary>
		private const uint NETBASE = 0x3B9ACA00;
		private const uint NET_END = 0xFFFFFFFF;
		/// <summary>
		/// Lock base for ANSI tables; Create and __dbfOpenSub choose between this and NETBASE from
		/// the table's ANSI flag.
		/// </summary>
		private const uint NET_DB_END = 0x80000000;
		/// <summary>
		/// Guards Dispose so the streams are released only once.
		/// </summary>
		private bool m_disposed = false;

        /// <summary>
        /// m_dbf is the table stream and m_dbt is the memo stream; m_dbt stays null when the table
        /// has no memo fields, and memo reads and writes then do nothing.
        /// </summary>
        protected FileStream m_dbf, m_dbt;
        /// <summary>
        /// Header model. SetHot marks it as needing a rewrite, which Flush and Close then perform
        /// together with the current record count.
        /// </summary>
        protected DBFHEADER m_header;
        /// <summary>
        /// Code page used for every byte/string conversion of field data and field names; it is
        /// null until Create or __dbfOpenSub sets it.
        /// </summary>
        protected Encoding m_encoding;

        /// <summary>
        /// Reusable buffer for memo text; it is reallocated only when a larger memo arrives and is
        /// never shrunk.
        /// </summary>
        private byte[] m_memofldBuffer;
        /// <summary>
        /// Number format with "." as decimal separator; NumberDecimalDigits is overwritten with the
        /// field's decimals before each parse or format.
        /// </summary>
        private NumberFormatInfo m_numberFormatInfo;
        /// <summary>
        /// 512-byte scratch block used to scan memo blocks and to write the memo file's first
        /// block.
        /// </summary>
        private byte[] m_tmpBuffer;
        /// <summary>
        /// Source of padding bytes that __WriteMemo writes to fill the memo file up to a block
        /// boundary.
        /// </summary>
        private byte[] m_memoPadBuffer;
		/// <summary>
		/// Output position during Pack: the number of records kept so far, reset by PackRec when
		/// record 1 is processed.
		/// </summary>
		private uint m_outrec;
        /// <summary>
        /// True while the buffer holds edits not yet written to disk; set by GoHot and Append and
        /// cleared by GoCold.
        /// </summary>
        private bool m_fHotBuffer;

        /// <summary>
        /// Record numbers this instance currently holds network locks on; lookups scan the list one
        /// entry at a time.
        /// </summary>
        protected List<uint> m_rlocks;
		/// <summary>
		/// Record buffer: byte 0 is the deletion flag and the fields follow at m_fieldOffsets.
		/// Create and Open allocate it one byte longer than the record size.
		/// </summary>
		protected byte[] m_lpbBuffer;
        /// <summary>
        /// Relation whose child positioning is deferred; ForceRel evaluates it and clears it.
        /// </summary>
        protected DBRELINFO m_lpdbriPending;
		/// <summary>
		/// Lock descriptor: the stream to lock, the base offset and the length of the file-lock
		/// range.
		/// </summary>
		protected LOCKINFO m_lockInfo;
	
        /// <summary>
        /// Windows API conversions between the OEM and ANSI code pages, used in place on a buffer
        /// by OEM2ANSIBUFF and ANSI2OEMBUFF.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "OemToCharBuffA", SetLastError = true)]
        private static extern unsafe bool OemToCharBuffA(byte* src, byte* dst, uint len);

        [DllImport("user32.dll", EntryPoint = "CharToOemBuffA", SetLastError = true)]
        private static extern unsafe bool CharToOemBuffA(byte* src, byte* dst, uint len);

        /// <summary>
        /// The record size starts at 1 to reserve the deletion-flag byte; AddField then appends
        /// each field's length and records its offset.
        /// </summary>
        public DBF()
        {
            m_rlocks = new List<uint>();
            m_encoding = null;
            m_memofldBuffer = null;
            m_numberFormatInfo = new NumberFormatInfo();
            m_numberFormatInfo.NumberDecimalSeparator = ".";
            m_tmpBuffer = new byte[512];
            m_memoPadBuffer = new byte[512];
            // Bytes 0 and 2 of the memo pad block become spaces and the rest stay zero, so padding
            // written at the end of the memo file starts with this pattern.
            m_memoPadBuffer[0] = 0x20;
            m_memoPadBuffer[2] = 0x20;
            m_header = new DBFHEADER( RT_DosCodePage );
            m_uiRecSize = 1;
        }

        /// <summary>
        /// Streams are disposed only on an explicit Dispose, not from a finalizer path; the base
        /// class is always called so it can release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!m_disposed)
            {
                if (disposing)
                {
                    if (m_dbf != null)
                    {
                        m_dbf.Dispose();
                        m_dbf = null;
                    }
                    if (m_dbt != null)
                    {
                        m_dbt.Dispose();
                        m_dbt = null;
                    }
                }
                m_disposed = true;
            }
            base.Dispose(disposing);
        }

		/// <summary>
		/// Lets subclasses check whether the buffer holds unsaved edits.
		/// </summary>
		protected bool HotBuffer
		{
			get { return m_fHotBuffer; }
		}

		/// <summary>
		/// The lock count is derived from m_rlocks, so it always matches the list of held record
		/// locks.
		/// </summary>
		protected int m_uiLockCount
		{
			get { return m_rlocks.Count; }
		}

		/// <summary>
		/// A pending relation is resolved first, so the flag describes the child's real position
		/// rather than a stale one; Eof and Found below follow the same rule.
		/// </summary>
		public override bool Bof(ref bool lpfStatus)
		{
			if (m_lpdbriPending != null) ForceRel();
			lpfStatus = m_fBof;
			return true;
		}
		
		public override bool Eof(ref bool lpfStatus)
		{
			if (m_lpdbriPending != null) ForceRel();
			lpfStatus = m_fEof;
			return true;
		}

		public override bool Found(ref bool lpfStatus)
		{
			if (m_lpdbriPending != null) ForceRel();
			lpfStatus = m_fFound;
			return true;
		}
		
		/// <summary>
		/// Writes pending edits, moves to the last record number and then calls SkipFilter(-1) from
		/// there. With zero records, __GoTo(0) lands on the phantom record with both BOF and EOF
		/// set.
		/// </summary>
		public override bool GoBottom()
		{
			bool fResult;
            lock(this)
            {
		        fResult = GoCold();
		        if (fResult)
		        {
			        m_fTop = false;
			        m_fBottom = true;
			        __GoTo(m_lRecCount);
                    fResult = SkipFilter(-1);
                }
            }
			return fResult;
		}

        /// <summary>
        /// Central positioning step. It writes pending edits through GoCold and drops any deferred
        /// relation. A number in range only sets the position and marks the buffer stale, so the
        /// disk read happens later in PREBUFFER. Any other number gives the phantom record
        /// RecCount+1 with a blank buffer and both BOF and EOF true. For example, with 10 records
        /// both __GoTo(0) and __GoTo(11) leave the record number at 11. Child areas are re-synced
        /// after every move.
        /// </summary>
        private bool __GoTo(uint ulRec)
        {
            bool fResult;

            lock (this)
            {
                fResult = GoCold();

                if (fResult)
                {
                    m_lpdbriPending = null;

                    // Other processes may have appended records, so in shared mode the count is
                    // refreshed from the file length before a number above the cached count is
                    // rejected.
                    if (m_fShared && ulRec > m_lRecCount)
                        m_lRecCount = __GetRecCount();

                    if (ulRec <= m_lRecCount && ulRec >= 1)
                    {
                        m_lRecno = ulRec;
                        m_fValid = true;
                        m_fEof = false;
                        m_fBof = false;
                        m_fFound = false;
                        m_fBuffValid = false;
                    }
                    else
                    {
                        m_lRecno = m_lRecCount + 1;
                        m_fValid = false;
                        m_fDeleted = false;
                        m_fEof = true;
                        m_fBof = true;
                        m_fFound = false;
                        // The buffer is filled with spaces and marked valid, so field reads on the
                        // phantom record return blanks, zero or empty values without touching the
                        // disk.
                        for (uint ui = 0; ui < m_uiRecSize; ui++)
                            m_lpbBuffer[ui] = 0x20;
                        m_fBuffValid = true;
                    }
                    if (m_lpdbRelations.Count != 0)
                        fResult = SyncChildren();
                }
            }
            return fResult;
        }

		public override bool GoTo(uint ulRec)
		{
            return __GoTo(ulRec);
		}
		
		/// <summary>
		/// Converts the id with Convert.ToUInt32. Only InvalidCastException becomes a datatype
		/// error; other conversion exceptions, such as OverflowException for a negative value,
		/// reach the caller.
		/// </summary>
		public override bool GoToId(Object lpitm)
		{
			bool fResult;
			uint ulRec;

            lock (this)
            {
                try
                {
                    ulRec = Convert.ToUInt32(lpitm);
                    fResult = GoTo(ulRec);
                }
                catch (InvalidCastException)
                {
                    PostDatatypeError(SubCodes.ERDD_DATATYPE, null, typeof(Int32));
                    fResult = false;
                }
            }
            return fResult;
        }
		
		/// <summary>
		/// The top/bottom flags are set before the instance lock is taken; positioning then goes to
		/// record 1 and calls SkipFilter(1) from there.
		/// </summary>
		public override bool GoTop()
		{
			m_fTop = true;
			m_fBottom = false;
			
			bool fResult;
            lock(this)
            {
		        fResult = __GoTo(1);
		        if (fResult) 
		            fResult = SkipFilter(1);
            }
			return fResult;
		}
		
		/// <summary>
		/// When a filter is set or deleted records are to be hidden, each record must be checked,
		/// so the base class does the stepping; otherwise record numbers are simply added. Example:
		/// at record 1, Skip(-1) targets record 0, lands on the phantom record with BOF set, and is
		/// then moved to the top with BOF forced back to true. A backward skip always clears EOF,
		/// and a forward skip always clears BOF.
		/// </summary>
		public override bool Skip(int lCount)
		{
			if (m_lpdbriPending != null) ForceRel();
			m_fTop = false;
			m_fBottom = false;
			bool fResult;
			bool fDeleted = RDDBase.RT_Deleted;
			if (lCount == 0 || fDeleted || m_dbfi.fFilter)
				fResult = base.Skip(lCount);
			else
			{
				fResult = SkipRaw(lCount);
				if (fResult && m_fBof && lCount < 0)
				{
					fResult = GoTop();
					m_fBof = true;
				}
				if (lCount < 0)
					m_fEof = false;
				else if (lCount > 0)
					m_fBof = false;
			}
            return fResult;
		}

        /// <summary>
        /// The sum of the uint record number and the int count is cast back to uint, so a target
        /// below 1 becomes 0 or wraps to a very large value, and both fall into __GoTo's
        /// out-of-range branch.
        /// </summary>
        public override bool SkipRaw(int lCount)
        {
            bool fResult = true;
            // __GoTo resets BOF and EOF from the range check, so they are saved and restored to
            // keep them as they were during a zero-length refresh.
            if (lCount == 0)
            {
                // Need to move to the same record to refresh the buffer...
                bool fBof = m_fBof;
                bool fEof = m_fEof;
                __GoTo(m_lRecno);
                m_fBof = fBof;
                m_fEof = fEof;
            }
            else
                fResult = __GoTo((uint)(m_lRecno + lCount));

            return fResult;
        }
		
		/// <summary>
		/// The field's offset is the current record size, taken before the size grows. Fixed-size
		/// types are forced to their standard widths. Example: a 10-byte character field starts at
		/// offset 1 after the deletion byte, a logical field then starts at 11, and the record size
		/// becomes 12.
		/// </summary>
		public override bool AddField(ref DBFFIELD lpfi)
		{
			bool fResult = true;
			
			m_fieldOffsets[m_uiFieldCount] = m_uiRecSize;
			
			switch(lpfi.fieldType)
			{
				case DBFFIELD.FieldType.Logical:
					lpfi.fieldLength = 1;
					lpfi.fieldDecimals = 0;
					break;
				case DBFFIELD.FieldType.Date:
					lpfi.fieldLength = 8;
					lpfi.fieldDecimals = 0;
					break;
				case DBFFIELD.FieldType.Memo:
					lpfi.fieldLength = 10;
					lpfi.fieldDecimals = 0;
					break;
				case DBFFIELD.FieldType.None:
					PostDatatypeError(SubCodes.ERDD_DATATYPE, typeof(void), null);
					fResult = false;
					break;
			}
			
			if (fResult)
			{
				m_uiRecSize += lpfi.fieldLength;
				fResult = base.AddField(ref lpfi);
			}
			return fResult;
		}
		
		/// <summary>
		/// Writes pending edits and, in shared mode, optionally drops the current record locks
		/// before taking the append lock, which covers the header and the new record number. The
		/// new record is a blank buffer positioned at the incremented count and marked hot, so
		/// nothing reaches disk until GoCold. When the header lock is held, GoCold runs at once so
		/// other processes see the longer file, and the header lock is then released.
		/// </summary>
		public override bool Append(bool fReleaseLocks)
		{
			bool fResult;
            lock(this)
            {
		        if (!(fResult = GoCold()))
		        {
			        PostError(GenCodes.EG_APPENDLOCK, SubCodes.ERDD_APPENDLOCK);
                } else if (m_fReadOnly)
                {
                    PostError(GenCodes.EG_READONLY, SubCodes.ERDD_READONLY);
                    fResult = false; 
                }
                else
                {
			
			        m_lpdbriPending = null;
			
			        if (m_fShared)
			        {
				        if (m_rlocks.Count > 0)
				        {
					        if (fReleaseLocks)
						        __dbfUnlockAll();
				        }
				
				        fResult = AppendLock(LockMode.APPEND);
			        }
			        else m_fHeaderLock=false;
			
			        if (fResult)
			        {
				        for (uint i = 0; i < m_uiRecSize; i++)
							m_lpbBuffer[i] = 0x20;
                        m_fBuffValid = true;
				        m_lRecCount++;
				        m_lRecno = m_lRecCount;
				        m_header.SetHot();
				        m_fHotBuffer = true;
				        m_fNewRecord = true;
				        m_fValid = true;
				        m_fDeleted = false;
				        m_fEof = false;
				        m_fBof = false;
				        m_fFound = false;

				        if (m_fHeaderLock)
				        {
                            fResult = GoCold();
					        AppendLock(LockMode.UNLOCK);
				        }
			        }
			
			        if (!fResult)
			        {
				        PostError(GenCodes.EG_APPENDLOCK, SubCodes.ERDD_APPENDLOCK);
			        }
                }
            }
			return fResult;
		}

		/// <summary>
		/// Deletion only sets byte 0 of the record to 0x2a; Pack removes the record later. On the
		/// phantom record (m_fValid false) nothing changes and the call still reports success.
		/// </summary>
		public override bool DeleteRecord()
		{
			bool fResult;
            lock(this)
            {
		        if (m_lpdbriPending != null) ForceRel();

		        fResult = PREBUFFER();

		        if (fResult && m_fValid)
		        {
			        if (!m_fHotBuffer) fResult = GoHot();

			        if (fResult)
			        {
				        m_lpbBuffer[0] = 0x2a;
				        m_fDeleted = true;
			        }
		        }
            }
			return fResult;
		}
        
		public override bool Deleted(ref bool lpfStatus)
		{
			bool fResult;
            lock(this)
            {
		        if (m_lpdbriPending != null) ForceRel();
		        fResult = PREBUFFER();
		        if (fResult) lpfStatus = m_fDeleted;
            }
			return fResult;
		}
		
		public override bool FieldInfo(uint uiPos, DBFieldInfo uiOrdinal, ref object lpitm)
		{
			bool fResult = true;
			lock(this)
			{ fResult = base.FieldInfo(uiPos, uiOrdinal, ref lpitm);}
			return fResult;
		}

		/// <summary>
		/// Writes pending edits. If the header changed, shared mode first takes the header lock,
		/// which also refreshes the count. Exclusive mode writes the 0x1A terminator right after
		/// the last record and truncates the file there. The header is then written with the record
		/// count, and both streams are flushed to the disk with Flush(true).
		/// </summary>
		public override bool Flush()
		{
			bool fResult = GoCold();

			if (m_header.IsHot)
			{
				if (m_fShared) HeaderLock(LockMode.HEADERLOCK); else
				{
					m_fHeaderLock=false;
					long l = m_dbf.Seek(m_uiDataOffs + (m_uiRecSize * m_lRecCount), SeekOrigin.Begin);
					m_dbf.WriteByte(0x1a);
					m_dbf.SetLength(l + 1);
				}
				m_header.Write(m_dbf, (int)m_lRecCount);
				if (m_fHeaderLock) HeaderLock(LockMode.UNLOCK);
			}

			m_dbf.Flush(true);
			if (m_dbt != null) m_dbt.Flush(true);
			return fResult;
		}
		
		/// <summary>
		/// Hands out the live record buffer itself, so the caller sees later changes to it, and
		/// writes into it bypass GoHot and the lock checks.
		/// </summary>
		public override bool GetRec(ref byte [] record)
		{
			bool fResult;
            lock(this)
            {
		        if (m_lpdbriPending != null) ForceRel();
		
		        if ((fResult=PREBUFFER()))
		        {
			        record = m_lpbBuffer;
                }
            }
            return fResult;
		}

		/// <summary>
		/// Return raw Sytarix data type value from field number on currently selected workarea.
		/// </summary>
		/// <param name="uiIndex">Field number to read; zero based</param>
		/// <param name="lpu">Sytarix data type value returned</param>
		/// <returns>True on success, else False</returns>
		public override bool GetValue(uint uiIndex, ref object lpu) {
            return __GetValue(uiIndex, ref lpu);
        }

        /// <summary>
        /// Decodes a zero-based field from the buffer according to its type. Numeric text is parsed
        /// allowing leading white space and a sign, and a decimal point only when the field has
        /// decimals. Dates are eight ASCII digits in year-month-day order. Memo fields hold a block
        /// number that points into the memo file. An index outside the field list posts an argument
        /// error with the one-based field number.
        /// </summary>
        private bool __GetValue(uint uiIndex, ref object lpu) {
			bool fResult;
			uint ui, uiLen, uiDecs;
			double d;

			lock (this) {
				if (m_lpdbriPending != null) ForceRel();
				if (fResult = PREBUFFER()) {
					if (uiIndex < m_fields.Length) {
						ui = m_fieldOffsets[uiIndex];
						uiLen = m_fields[uiIndex].fieldLength;
						uiDecs = m_fields[uiIndex].fieldDecimals;
						switch (m_fields[uiIndex].fieldType) {
							case DBFFIELD.FieldType.Character:
								// Character values keep their trailing padding spaces; no trimming
								// is done here.
								lpu = Ansi2Unicode(m_lpbBuffer, ui, uiLen);
                                break;
							case DBFFIELD.FieldType.Numeric:
								NumberStyles ns = NumberStyles.AllowLeadingWhite | NumberStyles.AllowLeadingSign;
								m_numberFormatInfo.NumberDecimalDigits = (int)uiDecs;
								if (uiDecs > 0)
									ns |= NumberStyles.AllowDecimalPoint;
								// When TryParse fails, d is 0, so blank or malformed numeric text
								// reads as zero. For example, text containing a point in a field
								// with 0 decimals fails to parse, because AllowDecimalPoint is not
								// set.
								Double.TryParse(Ansi2Unicode(m_lpbBuffer, ui, uiLen), ns, m_numberFormatInfo, out d);
								lpu = new DBFloat(d, (int)uiLen, (int)uiDecs);
								break;
							case DBFFIELD.FieldType.Date:
								// A leading space means an empty date, returned as
								// DateTime.MinValue.
								if (m_lpbBuffer[ui] == 0x20) {
									lpu = DateTime.MinValue;
								} else {
									// Each character becomes its digit times its place value with
									// dtchar; digits that form an impossible date make the
									// DateTime constructor throw, and the catch returns MinValue.
									try { lpu = new DateTime(dtchar(m_lpbBuffer[ui], 1000) + dtchar(m_lpbBuffer[ui + 1], 100)+
														dtchar(m_lpbBuffer[ui + 2], 10) + dtchar(m_lpbBuffer[ui + 3], 1),
														dtchar(m_lpbBuffer[ui + 4], 10) + dtchar(m_lpbBuffer[ui + 5], 1),
														dtchar(m_lpbBuffer[ui + 6], 10) + dtchar(m_lpbBuffer[ui + 7], 1));
									}
									catch
									{ lpu = DateTime.MinValue; }
								}
								break;
							case DBFFIELD.FieldType.Memo:
								uint uiPtr, ulTmp;
								// Without a memo file, lpu is left as the caller passed it and the
								// call still reports success.
								if (m_dbt == null) break;

								// Block 0 is the memo file's own header block, so a zero pointer
								// means the field has no memo and reads as an empty string.
								if ((uiPtr = __MemoBlock(ui)) != 0)
								{
									ulTmp = 0;
									fResult = GetVarLen(uiIndex, ref ulTmp);

									if (!fResult) break;
                                    if (m_memofldBuffer == null || m_memofldBuffer.Length < ulTmp)
			                            m_memofldBuffer = new byte[ulTmp];

                                    // The memo's byte offset is block number times 512, and the
                                    // length comes from GetVarLen's scan for a terminator.
                                    m_dbt.Seek(uiPtr * 512, SeekOrigin.Begin);
                                    m_dbt.Read(m_memofldBuffer, 0, (int)ulTmp);
                                    lpu = Ansi2Unicode(m_memofldBuffer, 0, ulTmp);
								}
								else
									lpu = String.Empty;
								break;
							case DBFFIELD.FieldType.Logical:
                                // The byte is ASCII T, t, Y or y for true; any other byte,
                                // including a space, reads as false.
                                if (m_lpbBuffer[ui] == 0x54 || m_lpbBuffer[ui] == 0x74 ||
                                    m_lpbBuffer[ui] == 0x59 || m_lpbBuffer[ui] == 0x79)
                                    lpu = true;
                                else
                                    lpu = false;
								break;
							default:
								PostDatatypeError(SubCodes.ERDD_DATATYPE);
								fResult = false;
								break;
						}
					} else {
						PostArgumentError(SubCodes.ERDD_FIELDSPEC, uiIndex + 1);
						fResult = false;
					}
				}
			}
			return fResult;
        }
		
		/// <summary>
		/// Returns the memo text length in bytes. It seeks to block number times 512 and reads
		/// 512-byte chunks until a chunk contains 0x1A or a zero byte. Example: for 700 bytes of
		/// text followed by 0x1A, the first chunk has no terminator and adds 512, the second stops
		/// at position 188, and the total is 700. With no memo file or a zero block number, the
		/// length is 0.
		/// </summary>
		public override bool GetVarLen(uint uiIndex, ref uint lpdwLen)
		{
			bool fResult = true;
			uint uiPtr;
			uint ulLen,ulTmp;

			lock(this)
			{
				if (m_lpdbriPending != null) ForceRel();
				if ((fResult = PREBUFFER()))
				{ 
					uiPtr = __MemoBlock(m_fieldOffsets[uiIndex]) * 512;
					ulLen = 1;
					if (m_dbt == null) ulLen = 0;
					else if (uiPtr == 0) ulLen = 0;

					if (ulLen > 0)
					{
						m_dbt.Seek(uiPtr, SeekOrigin.Begin);
						ulLen = 0;
                        Array.Clear(m_tmpBuffer, 0, 512);

						do
						{
                            m_dbt.Read(m_tmpBuffer, 0, 512);
							for (ulTmp = 0;ulTmp < 512; ulTmp++)
							{
								if (m_tmpBuffer[ulTmp] == 0x1a) break;
								if (m_tmpBuffer[ulTmp] == 0x0) break;
							}
							ulLen += ulTmp;
						}
						while(ulTmp == 512);
					}
					lpdwLen = ulLen;
				}
			}
			return fResult;
		}
		
		/// <summary>
		/// A read-only table never writes and reports success. A successful write marks the header
		/// hot so its record count and update information are rewritten on Flush or Close.
		/// </summary>
		public override bool GoCold()
		{
			bool fResult = true;
			
			if (m_fHotBuffer && !m_fReadOnly)
			{
                lock(this)
                {
				    if ((fResult = __dbfWrite()))
				    {
					    m_fHotBuffer = false;
					    m_header.SetHot();
					    m_fNewRecord = false;
				    }
                }
			}
			return fResult;
		}

		/// <summary>
		/// In shared mode, editing requires either the file lock or a lock on the current record;
		/// otherwise a not-locked error is posted and the buffer stays cold.
		/// </summary>
		public override bool GoHot()
		{
			bool fResult = true;

			if (!m_fHotBuffer)
			{
                lock(this)
                {
				    if (m_fShared && !m_fFlock && !__dbfIsLocked(m_lRecno))
				    {
					    PostError(GenCodes.EG_NOTLOCKED, SubCodes.ERDD_NOT_LOCKED);
					    fResult = false;
				    }
				    else if (m_fReadOnly)
				    {
					    PostError(GenCodes.EG_READONLY, SubCodes.ERDD_READONLY);
					    fResult = false;
				    }
				    else
					    m_fHotBuffer = true;
                }
			}
			return fResult;
		}

		/// <summary>
		/// Copies the first m_uiRecSize bytes, deletion flag included, over the buffer; arrays
		/// shorter than the record are rejected with a width error.
		/// </summary>
		public override bool PutRec(byte [] record)
		{
			bool fResult=false;

			if (record.Length >= m_uiRecSize)
			{
                lock(this)
                {
				    if ((fResult = PREBUFFER()))
				    {
					    if (!m_fHotBuffer) fResult = GoHot();

					    if (fResult)
                            Array.Copy(record, m_lpbBuffer, m_uiRecSize);
				    }
                }
			}
			else
			{
				PostArgumentError(SubCodes.ERDD_DATAWIDTH);
			}
			return fResult;
		}
		
		public override bool PutValue(uint index, object lpu)
		{
            return __PutValue(index, lpu);
        }

        /// <summary>
        /// Encodes a value into a zero-based field. On the phantom record it returns true without
        /// writing anything. Wrapper types are unwrapped first: IFloat is handled as a double and
        /// IDate as a DateTime. Type mismatches and values too wide for the field are gathered in
        /// uiSubCode and posted after the switch.
        /// </summary>
        private bool __PutValue(uint index, object lpu) {
			bool fResult;
			uint ui, uiLen, uiDecs;
			DBFFIELD.FieldType uiType;
			SubCodes uiSubCode = SubCodes.None;

            lock (this) {
                if (m_lpdbriPending != null) ForceRel();

                fResult = PREBUFFER();

                if (fResult) {
                    if (!m_fValid)
                        return true;

                    if (!m_fHotBuffer) fResult = GoHot();
                }

                if (fResult) {
                    ui = m_fieldOffsets[index];
                    uiLen = m_fields[index].fieldLength;
                    uiType = m_fields[index].fieldType;
                    uiDecs = m_fields[index].fieldDecimals;
                    uiSubCode = 0;

                    if (lpu == null) {
                        uiSubCode = SubCodes.ERDD_DATATYPE;
                    } else {
                        Type t = lpu.GetType();
                        TypeCode tc;
                        if (lpu is IFloat) {
                            tc = TypeCode.Double;
                            lpu = ((IFloat)lpu).Value;
                        } else if (lpu is IDate) {
                            tc = TypeCode.DateTime;
                        } else {
                            tc = Type.GetTypeCode(t);
                        }

                        switch (tc) {
                            case TypeCode.String:
                                string s = (string)lpu;
                                switch (uiType) {
                                    case DBFFIELD.FieldType.Character:
                                        // The text is cut to the field length and padded with
                                        // spaces. Example: "ABC" in a 5-byte field becomes "ABC"
                                        // followed by two spaces.
                                        int nLen = Math.Min(s.Length, (int)uiLen);
                                        Unicode2Ansi(s, m_lpbBuffer, ui, nLen);
                                        for (int j = nLen; j < uiLen; j++)
                                            m_lpbBuffer[j + ui] = 0x20;

                                        break;
                                    case DBFFIELD.FieldType.Memo:
                                        if (m_dbt == null) break;

                                        // A failed memo write returns at once; __WriteMemo has
                                        // already posted the write error.
                                        if (!__WriteMemo(index, s)) return false;

                                        break;
                                    default:
                                        uiSubCode = SubCodes.ERDD_DATATYPE;
                                        break;
                                }
                                break;
                            case TypeCode.Int32:
                            case TypeCode.Double:
                            case TypeCode.Decimal:
                                if (uiType == DBFFIELD.FieldType.Numeric) {
                                    // Integers, doubles and decimals are formatted with "F" and
                                    // the field's decimals, then right-aligned with leading
                                    // spaces. Example: 12.5 in N(6,2) becomes "12.50" with one
                                    // leading space. If the text is longer than the field, the
                                    // field is filled with asterisks and a width error is posted;
                                    // 1234.5 in N(6,2) gives "1234.50", 7 characters, so the
                                    // result is "******".
                                    m_numberFormatInfo.NumberDecimalDigits = (int)uiDecs;
                                    string ls;
                                    switch (tc) {
                                        case TypeCode.Int32:
                                            ls = ((Int32)lpu).ToString("F", m_numberFormatInfo);
                                            break;
                                        case TypeCode.Double:
                                            ls = ((Double)lpu).ToString("F", m_numberFormatInfo);
                                            break;
                                        default:
                                            ls = ((Decimal)lpu).ToString("F", m_numberFormatInfo);
                                            break;
                                    }
                                    int x = ls.Length;
                                    if (x > uiLen) {
                                        uiSubCode = SubCodes.ERDD_DATAWIDTH;
                                        for (int j = 0; j < uiLen; j++)
                                            m_lpbBuffer[ui + j] = (byte)'*';
                                        break;
                                    }
                                    uint y;
                                    for (y = 0; y < (uiLen - x); y++)
                                        m_lpbBuffer[ui + y] = 0x20;
                                    Unicode2Ansi(ls, m_lpbBuffer, ui + y, x);
                                } else
                                    uiSubCode = SubCodes.ERDD_DATATYPE;
                                break;
                            case TypeCode.DateTime:
                                if (uiType == DBFFIELD.FieldType.Date) {
                                    // Eight spaces stand for an empty date. An empty IDate or
                                    // DateTime.MinValue keeps them, and any other value is written
                                    // as yyyyMMdd.
                                    string ls = "        ";
                                    if (lpu is IDate) {
                                        IDate dt = (IDate)lpu;
                                        if (!dt.IsEmpty)
                                            ls = dt.Value.ToString("yyyyMMdd");
                                    } else if (lpu is DateTime) {
                                        DateTime dt = (DateTime)lpu;
                                        if (dt != DateTime.MinValue)
                                            ls = dt.ToString("yyyyMMdd");
                                    }
                                    Unicode2Ansi(ls, m_lpbBuffer, ui, 8);
                                } else
                                    uiSubCode = SubCodes.ERDD_DATATYPE;
                                break;
                            case TypeCode.Boolean:
                                // Logical values are stored as 'T' or 'F'.
                                if (uiType == DBFFIELD.FieldType.Logical)
                                    m_lpbBuffer[ui] = (byte)((bool)lpu ? 'T' : 'F');
                                else
                                    uiSubCode = SubCodes.ERDD_DATATYPE;
                                break;
                            default:
                                uiSubCode = SubCodes.ERDD_DATATYPE;
                                break;
                        }
                    }

                    // Errors are posted only after the switch, so with a width error the asterisks
                    // stay in the buffer.
                    if (uiSubCode == SubCodes.ERDD_DATATYPE) {
                        PostDatatypeError(SubCodes.ERDD_DATATYPE, lpu == null ? typeof(void) : lpu.GetType());
                        fResult = false;
                    } else if (uiSubCode == SubCodes.ERDD_DATAWIDTH) {
                        PostError(GenCodes.EG_DATAWIDTH, uiSubCode);
                        fResult = false;
                    }
                }
            }
			return fResult;
        }

		/// <summary>
		/// Clears the deletion byte to a space. Unlike DeleteRecord, it returns false on the
		/// phantom record, because m_fValid is part of the result.
		/// </summary>
		public override bool Recall()
		{
			bool fResult;
            lock(this)
            {
		        if (m_lpdbriPending != null) ForceRel();
		        fResult = PREBUFFER() && m_fValid;
		        if (fResult)
		        {
			        if (!m_fHotBuffer) fResult = GoHot();
			        if (fResult)
			        {
				        m_lpbBuffer[0] = 0x20;
				        m_fDeleted = false;
			        }
                }
            }
			return fResult;
		}
        
		/// <summary>
		/// In shared mode the count is re-derived from the file length, so appends by other
		/// processes are included.
		/// </summary>
		public override bool Reccount(ref uint lpdwCount)
		{
			if (m_fShared) m_lRecCount = __GetRecCount();
			lpdwCount = m_lRecCount;
			return true;
		}
		
		/// <summary>
		/// A null or zero id means the current record. Deleted for another record moves there and
		/// back, which also writes pending edits and re-syncs children. Get only answers for the
		/// current record. Locked is always true for an exclusive open. Buffer with false passed in
		/// rereads the record from disk; otherwise it reports whether the buffer is hot.
		/// </summary>
		public override bool RecInfo(object oRecID, DBRecordInfo uiOrdinal, ref object oResult)
		{
			bool fResult = true;
			uint ulRec,ulSav;
			
			lock(this)
			{
				if (oRecID == null)
				    ulRec = m_lRecno;
				else
					ulRec = Convert.ToUInt32(oRecID);

                if ((ulRec == 0) || (ulRec == m_lRecno))
                {
                    if (m_lpdbriPending != null) ForceRel();
                    fResult = PREBUFFER();
                }

                switch (uiOrdinal)
                {
                    case DBRecordInfo.Deleted:
						if (ulRec == 0 || ulRec == m_lRecno) oResult = m_fDeleted;
						else
						{
							ulSav = m_lRecno;
							__GoTo(ulRec);
							PREBUFFER();
							oResult = m_fDeleted;
							__GoTo(ulSav);
						}
						break;
					case DBRecordInfo.Get:
						if (ulRec == m_lRecno)
							if (fResult = PREBUFFER()) 
								oResult = m_lpbBuffer;
						break;
					case DBRecordInfo.Locked:
						if (ulRec == 0) ulRec = m_lRecno;
						if (m_fShared) oResult = __dbfIsLocked(ulRec); else oResult = true;
						break;
					case DBRecordInfo.Size:
						oResult = m_uiRecSize;
						break;
					case DBRecordInfo.RecNo:
						oResult = ulRec;
						break;
					case DBRecordInfo.Buffer:
						if (oResult != null && oResult.GetType() == typeof(bool))
						{
							if ((bool)oResult == false) fResult = __dbfRead();
						}
						else
							oResult = m_fHotBuffer;
						break;
					default:
						fResult = false;
						break;
				}
			}
			return fResult;
		}

		public override bool Recno(ref object recno)
		{
			if (m_lpdbriPending != null) ForceRel();
			recno = m_lRecno;
			return true;
		}
		
		/// <summary>
		/// Clears relations, writes pending edits and releases every lock. If the header changed,
		/// in shared mode it waits for the header lock, refreshing the count after each failed
		/// attempt. It then writes the header and the 0x1A terminator after the last record and
		/// truncates the file. Errors while writing the terminator are ignored. The memo file is
		/// closed with the table.
		/// </summary>
		public override bool Close()
		{
			bool fResult = true;
			lock(this)
			{
				ClearRel();
				if (!object.ReferenceEquals(m_dbf,null))
				{
					fResult = GoCold();
					Unlock(0);
					if (m_header.IsHot)
					{
						bool fRetry = false;
						
						// The loop has no limit; each HeaderLock attempt already retries many
						// times inside NetAlck.
						if (m_fShared) while(!HeaderLock(LockMode.HEADERLOCK)) {m_lRecCount = __GetRecCount();}
						
						m_header.Write(m_dbf, (int)m_lRecCount);
						long l = m_dbf.Seek(m_uiDataOffs + (m_uiRecSize * m_lRecCount), SeekOrigin.Begin);
						try
						{
							m_dbf.WriteByte(0x1a);
							m_dbf.SetLength(l + 1);
						}
						catch(Exception)
						{
						}
						if (fRetry) HeaderLock(LockMode.UNLOCK);
					}
					if (!m_fReadOnly) m_dbf.Flush(true);
					m_dbf.Close();
					CloseMemFile();
				}
				m_lpdbOrdCondInfo = null;
				fResult = base.Close ();
			}
			return fResult;
		}

		/// <summary>
		/// Builds one 32-byte descriptor per field: upper-cased name bytes from offset 0, type
		/// letter at 11, length at 16, and at 17 either the decimals or, for character fields, the
		/// high byte of the length. Example: a 300-byte character field stores 44 and 1. The record
		/// size is 1 plus the sum of the field lengths. After the descriptors come 0x0D, a zero
		/// byte and 0x20, and data starts two bytes past the descriptors; with 3 fields the data
		/// offset is 32+96+2=130. Any invalid field fails the whole create, and the table is closed
		/// again.
		/// </summary>
		public override bool Create(DBOPENINFO lpdboi)
		{
			bool fResult = true;
			int iCount = m_fields.Length;
			
			m_alias = lpdboi.sAlias;
			m_uiArea = lpdboi.uiArea;
			m_fShared = lpdboi.fShared;
			m_fReadOnly = lpdboi.fReadOnly;

            if (RDDBase.RT_Ansi)
			{
				m_fAnsi = true;
                // The ANSI setting picks the lock base; the file-lock length is the base minus
                // one, so the file-lock range reaches up to twice the base minus one.
                m_lockInfo.lLockOffset = NET_DB_END;
			}
			else
            {
				m_fAnsi = false;
                m_lockInfo.lLockOffset = NETBASE;
            }
			m_lockInfo.dwLockLength = m_lockInfo.lLockOffset;
			--m_lockInfo.dwLockLength;

			// Create the header right off...
			int uiHeadLen = (m_fields.Length * 32);
            byte[] head = new byte[uiHeadLen + 3];
			uint uiOff = 1;
			bool fDbt = false;
			m_lpdbOrdCondInfo = new DBORDERCONDINFO();
            ASCIIEncoding ascEnc = new ASCIIEncoding();
            for (int i = 0; i < iCount && fResult != false; i++)
			{
				int l = i * 32;

				String nn = m_fields[i].fieldName.Trim();
				nn = String.Intern(nn.ToUpper());
                m_fields[i].fieldName = nn;
				ascEnc.GetBytes(nn, 0, nn.Length, head, l);

				switch (m_fields[i].fieldType)
				{
					case DBFFIELD.FieldType.Character:
						if (m_fields[i].fieldLength == 0 || m_fields[i].fieldLength > 65535 ||
							m_fields[i].fieldDecimals > 0)
						{
							PostError(GenCodes.EG_CREATE, SubCodes.ERDD_CREATE_DBF);
							fResult = false;
						}
						else
						{
							head[l + 11] = (byte)'C';
							head[l + 16] = (byte)m_fields[i].fieldLength;
							head[l + 17] = (byte)(m_fields[i].fieldLength / 256);
							uiOff += m_fields[i].fieldLength;
						}
						break;
					case DBFFIELD.FieldType.Numeric:
						// Numeric fields need a length from 1 to 255; with decimals they also need
						// a length above 2 and decimals below length minus 1. N(5,3) passes
						// because 3<4, and N(4,3) fails.
						bool f = (m_fields[i].fieldLength > 0) && (m_fields[i].fieldLength<=255);
						if (f && m_fields[i].fieldDecimals>0)
							f = (m_fields[i].fieldLength > 2) && (m_fields[i].fieldDecimals < m_fields[i].fieldLength-1);
						if (!f)
						{
							PostError(GenCodes.EG_CREATE, SubCodes.ERDD_CREATE_DBF);
							fResult = false;
						}
						else
						{
							head[l + 11] = (byte)'N';
							head[l + 16] = (byte)m_fields[i].fieldLength;
							head[l + 17] = (byte)m_fields[i].fieldDecimals;
							uiOff += m_fields[i].fieldLength;
						}
						break;
					case DBFFIELD.FieldType.Logical:
						if (m_fields[i].fieldLength != 1 || m_fields[i].fieldDecimals != 0)
						{
							PostError(GenCodes.EG_CREATE, SubCodes.ERDD_CREATE_DBF);
							fResult = false;
						}
						else
						{
							head[l + 11] = (byte)'L';
							head[l + 16] = 1;
							uiOff++;
						}
						break;
					case DBFFIELD.FieldType.Date:
						if (m_fields[i].fieldLength != 8 || m_fields[i].fieldDecimals != 0)
						{
							PostError(GenCodes.EG_CREATE, SubCodes.ERDD_CREATE_DBF);
							fResult = false;
						}
						else
						{
							head[l + 11] = (byte)'D';
							head[l + 16] = 8;
							uiOff += 8;
						}
						break;
					case DBFFIELD.FieldType.Memo:
						if (m_fields[i].fieldLength != 10 || m_fields[i].fieldDecimals != 0)
						{
							PostError(GenCodes.EG_CREATE, SubCodes.ERDD_CREATE_DBF);
							fResult = false;
						}
						else
						{
							head[l + 11] = (byte)'M';
							head[l + 16] = 10;
							fDbt = true;
							uiOff += 10;
						}
						break;
					default:
						// Types not listed are written with type letter 'U' and their declared
						// length, without validation.
						head[l + 11] = (byte)'U';
						head[l + 16] = (byte)m_fields[i].fieldLength;
						uiOff += m_fields[i].fieldLength;
						break;
				}
			}
			
			head[uiHeadLen] = 0x0d;
			head[uiHeadLen+2] = 0x20;
			
			if (fResult)
			{
				m_uiRecSize = uiOff;
				m_uiDataOffs = (uint)(32 + uiHeadLen + 2);
				m_fDbt = fDbt;
				String fn = lpdboi.sName;
                // An explicit extension is appended to the name; otherwise the extension becomes
                // .dbf. A relative path is resolved against the runtime default folder when one is
                // set, else against the current directory.
                if (!String.IsNullOrEmpty(lpdboi.sExt))
                {
                    fn += lpdboi.sExt;
                }
				else
				{
					fn = Path.ChangeExtension(fn,".dbf");
				}
				
				try
				{
                    if (!Path.IsPathRooted(fn))
                    {
                        if (String.IsNullOrEmpty(RDDBase.RT_Default))
                        {
                            fn = Path.GetFullPath(fn);
                        }
                        else
                        {
                            fn = Path.Combine(RDDBase.RT_Default, fn);
                        }
                    }
                    m_fileName = fn;
					// FileMode.Create replaces any existing file, and FileShare.None keeps others
					// out while it is open.
					m_dbf = new FileStream(fn, FileMode.Create, FileAccess.ReadWrite, FileShare.None, 4096, FileOptions.RandomAccess);
				}
				catch (Exception e)
				{
					PostError(GenCodes.EG_CREATE, SubCodes.ERDD_CREATE_FILE, e);
					fResult = false;
				}

				if (fResult)
				{
					m_lockInfo.file = m_dbf;
					// The ANSI flag chooses between the Windows and DOS code pages, and a non-zero
					// runtime code-page setting overrides both; the same page is stored in the
					// header and used for m_encoding.
					uint ulCodePage = m_fAnsi ? RDDBase.RT_WinCodePage : RDDBase.RT_DosCodePage;
					if (RDDBase.RT_RddCodePage != 0) ulCodePage = RDDBase.RT_RddCodePage;
                    m_encoding = Encoding.GetEncoding((int)ulCodePage);
					m_header.WriteNew(m_dbf, fDbt, ulCodePage, m_lRecCount, (ushort)m_uiDataOffs, (ushort)m_uiRecSize);
					m_dbf.Write(head, 0, uiHeadLen + 3);
				}
			}
			if (fResult)
			{
				if (fDbt) 
                {
                    // Once the memo file exists, the header is rewritten with a record count of
                    // zero.
                    if ((fResult = CreateMemFile(lpdboi)) == true)
                    {
				    m_header.Write(m_dbf, 0);
                    }
                }
			}
            if (!fResult)
            {
                Close();
                CloseMemFile();
            }
            else
            {
                fResult = base.Create(lpdboi);
			    // The buffer is marked stale so GoTop starts from a clean state.
			    m_lpbBuffer = new byte[m_uiRecSize + 1];
			    m_fBuffValid = false;
			    fResult = GoTop();
            }
			return fResult;
		}

		/// <summary>
		/// Answers metadata queries. Most come from header fields or flags. Buffered can also set
		/// the buffer-valid flag when a bool is passed. CanPutRec is false when the table has memo
		/// fields. MemoType takes a one-based field number and returns that memo field's block
		/// number as a string.
		/// </summary>
		public override bool Info(DBInfo uiOrdinal, ref object lpu)
		{
			bool fResult = true;

			switch (uiOrdinal)
			{
				case DBInfo.BOF:
					lpu = true;
					break;
				case DBInfo.CanPutRec:
					lpu = !m_fDbt;
					break;
				case DBInfo.DataOffset:
					lpu = m_header.DataOffset;
					break;
				case DBInfo.DbInfo6:
					lpu = m_header.LastUpdate;
					break;
				case DBInfo.RecSize:
					lpu = m_header.RecSize;
					break;
				case DBInfo.Flock:
					lpu = m_fFlock;
					break;
				case DBInfo.RecAry:
					lpu = m_rlocks.ToArray();
					break;
				case DBInfo.RecAryCnt:
					lpu = m_rlocks.Count;
					break;
				case DBInfo.FileHandle:
					lpu = m_dbf==null ? (IntPtr)0 : m_dbf.SafeFileHandle.DangerousGetHandle();
					break;
				case DBInfo.FileName:
					lpu = m_fileName;
					break;
				case DBInfo.FileExt:
					lpu = m_fileName == null ? ".DBF" : Path.GetExtension(m_fileName);
					break;
				case DBInfo.Charset:
					lpu = m_fAnsi;
					break;
				case DBInfo.CodePage:
					lpu = m_header.CodePage;
					break;
				case DBInfo.Buffered:
					if (lpu != null && lpu.GetType() == typeof(bool)) m_fBuffValid = (bool)lpu;
					lpu = m_fBuffValid;
					break;
				case DBInfo.LockOffset:
					lpu = m_lockInfo.lLockOffset;
					break;
				case DBInfo.NetErr:
					lpu = 1;
					break;
				case DBInfo.MemoExt:
					lpu = ".DBT";
					break;
				case DBInfo.MemoBlock:
					if (m_dbt != null) lpu = 512;
					break;
				case DBInfo.MemoHandle:
					lpu = m_dbt == null ? (IntPtr)0 : m_dbt.SafeFileHandle.DangerousGetHandle();
					break;
				case DBInfo.MemoType:
					if (lpu != null)
					{
						try
						{
							uint ui = Convert.ToUInt32(lpu);
							uint ul;
							// For an input of 0, the decrement wraps the uint to its maximum, the
							// array access throws, and the catch sets lpu to null.
							if (ui <= m_fields.Length)
							{
								ui--;
								if (m_lpdbriPending != null) ForceRel();
								if ((fResult = PREBUFFER()))
								{
									if (m_fields[ui].fieldType == DBFFIELD.FieldType.Memo)
									{
										ui = m_fieldOffsets[ui];
										ul = __MemoBlock(ui);
										lpu = ul.ToString();
									}
								}
							}
						}
						catch(Exception)
						{
							lpu = null;
						}
					}
					break;
				case DBInfo.Shared:
					lpu = m_fShared;
					break;
				default:
					fResult = base.Info(uiOrdinal, ref lpu);
					break;
			}
			return fResult;
		}

		/// <summary>
		/// Opening runs as a chain: open the file and read the header, build the field list from
		/// the descriptors, open the memo file, initialise the base class, allocate the buffer and
		/// go to the top. The first failure stops the chain and the area is closed. An exclusive
		/// open counts as holding the file lock.
		/// </summary>
		public override bool Open(DBOPENINFO lpdboi)
		{
			bool fResult = true;
			string lpstrExt;
			
			lock(this)
			{
                if (String.IsNullOrEmpty(lpdboi.sExt))
					lpstrExt = ".DBF";
				else
					lpstrExt = lpdboi.sExt;
				
				m_alias = lpdboi.sAlias;
				m_uiArea = lpdboi.uiArea;
				m_fShared = lpdboi.fShared;
				m_fReadOnly = lpdboi.fReadOnly;

				if ((fResult = __dbfOpenSub(lpdboi.sName, lpstrExt)))
				{
					if ((fResult = __dbfFieldSub()))
					{
						if (fResult = OpenMemFile(lpdboi.sName))
						{
							if (fResult)
							{
								if ((fResult = base.Open(lpdboi)))
								{
									m_lpbBuffer = new byte[m_uiRecSize + 1];
									m_fBuffValid = false;
									m_lpdbOrdCondInfo = new DBORDERCONDINFO();
									if ((fResult = GoTop())) m_fFlock = !m_fShared;
								}
							}
						}
					}
				}
                if (!fResult)
					Close();
			}
			return fResult;
		}

		public override bool SysName(ref string name)
		{
			name = "DBF";
			return true;
		}
		
		/// <summary>
		/// Works only on an exclusive, writable table. Each record is read in turn, and PackRec
		/// moves kept records down over deleted ones. The count then becomes the number kept.
		/// Example: with 4 records where record 2 is deleted, record 3 is written as 2, record 4 as
		/// 3, and the count becomes 3. Memo blocks are not touched.
		/// </summary>
		public override bool Pack()
		{
			bool fResult = true;
			uint ulRec,ulOut;
			bool fWrote;
			
			lock(this)
			{
				ulRec = 1;
				ulOut = 0;
				fWrote = false;
				if (m_fShared) { 
                    PostError(GenCodes.EG_SHARED, SubCodes.ERDD_SHARED); }
				else if (m_fReadOnly) { 
                    PostError(GenCodes.EG_READONLY, SubCodes.ERDD_READONLY); }
				else if ((fResult = GoCold()))
				{
					m_header.SetHot();
					ulRec = 1;
					while (ulRec <= m_lRecCount)
					{
						// __GoTo marks the buffer stale, so __dbfRead is called explicitly to load
						// the deletion flag PackRec tests.
						__GoTo(ulRec);
						__dbfRead();
						PackRec(ulRec++, ref fWrote);
						if (fWrote) ulOut++;
					}
					m_lRecCount = ulOut;
					__GoTo(1);
				}
			}
			return fResult;
		}
		
		/// <summary>
		/// m_outrec counts the records kept so far, and a record is rewritten only when its new
		/// position differs from its old one. The write goes to m_outrec by changing m_lRecno, and
		/// because the buffer is already valid, __dbfWrite does not reread it.
		/// </summary>
		public override bool PackRec(uint lRecno, ref bool lpfWritten)
		{
			lock(this)
			{
				if (lRecno == 1) m_outrec = 0;
				if (!m_fDeleted)
				{
					m_outrec++;
					lpfWritten = true;
					if (lRecno != m_outrec)
					{
						m_lRecno = m_outrec;
						__dbfWrite();
						m_fHotBuffer = false;
					}
				}
				else
					lpfWritten = false;
			}
			return true;
		}
		
		/// <summary>
		/// Sorts the records in scope into another area. Each sort item gets its field's offset and
		/// length in the record, and numeric fields get the NUMERIC flag. Scope: a record id
		/// processes only that record; NEXT n processes n records from the current one; otherwise
		/// the scan starts from the top unless a WHILE condition or REST is given. WHILE ends the
		/// scan when false, and FOR only skips a record. Qualifying buffers are copied into sort
		/// records, sorted and written out.
		/// </summary>
		public override bool Sort(DBSORTINFO lpdbsi)
		{
			long nNext = 0;
			bool fResult;
			bool fCond;
            bool fWhile = false;
            bool fFor;
            bool fHasForCondition, fHasWhileCondition;
            DBTRANSINFO dbtri = lpdbsi.dbtri;
            fHasWhileCondition = dbtri.dbsci.itmCobWhile != null;
            fHasForCondition = dbtri.dbsci.itmCobFor != null;

			// The sorter is given the record count along with the sort description.
			RddSort rs = new RddSort( lpdbsi, m_lRecCount );

			// For each sort item, need to check types and adjust offsets for memo fields
			for( uint ui = 0 ; ui < lpdbsi.uiItemCount ; ui++ )
            {
                int iField = lpdbsi.lpdbsItem[ ui ].iField;
                int iExtra = 0;
                if (m_fields[iField].fieldType == DBFFIELD.FieldType.Numeric)
                {
					iExtra = SortFlags.NUMERIC;
					lpdbsi.lpdbsItem[ ui ].iFlags |= iExtra;
				}
					
				lpdbsi.lpdbsItem[ui].iOffSet = (int)m_fieldOffsets[iField];
				lpdbsi.lpdbsItem[ui].iLen = (int)m_fields[iField].fieldLength;
			}

			fResult = true;
			fCond = fWhile = fFor = true;

			if (m_lpdbRelations.Count > 0) ForceRel();

			if (dbtri.dbsci.itmRecID != null)
			{
                // The id is converted to a signed int and then cast to uint for GoTo; nNext is
                // then set to 1, so only that record is considered.
                nNext = Convert.ToInt32(dbtri.dbsci.itmRecID);
                fResult = GoTo((uint)nNext);
				fCond = true;
				fWhile = true;
				nNext = 1;
			}
			else if (dbtri.dbsci.lNext != 0)
			{
				fWhile = true;
				nNext = dbtri.dbsci.lNext;
				// A NEXT count below 1 sets fCond false, so no record is read.
				fCond = (nNext >= 1);
			}
			else
			{
				fCond = true;
				fWhile = false;
				if (dbtri.dbsci.itmCobWhile == null && dbtri.dbsci.fRest == false) fResult = GoTop();
			}

			while (fResult && fCond && !m_fEof)
			{
				if (fHasWhileCondition) 
				{
					fCond = (bool) dbtri.dbsci.itmCobWhile.EvalBlock();
				}

                if (fCond && fHasForCondition != false)
                {
					fFor = (bool) dbtri.dbsci.itmCobFor.EvalBlock();
				}
                else fFor = fCond;

				if (fResult && fFor)
				{
					fResult = __dbfRead();
					if (fResult)
					{
						// The sort record takes its own copy of the buffer, because the buffer is
						// reloaded on the next Skip.
						DBFSortRecord rec = new DBFSortRecord( m_lpbBuffer, m_lRecno );
						fResult = rs.Add( rec );
					}
				}

				if (fCond)
				{
					// nNext counts down only while records are being processed; NEXT 3 stops after
					// the third record.
					if (fWhile) fCond = --nNext != 0;
				}

				if (fResult && fCond) fResult = Skip( 1 );
			}

			if( fResult )
					fResult = rs.Sort( new DbfSortCompare( this, lpdbsi ) );

			if( fResult ) fResult = rs.Write( this );
			return fResult;
		}
		
        /// <summary>
        /// Loads one sorted record into this area's buffer and passes it on with TransRec, so the
        /// bytes written come from the sorted copy even though the current record number does not
        /// change.
        /// </summary>
        public bool SortWriter( DBSORTINFO si, Object o )
		{
			DBFSortRecord rec = (DBFSortRecord)o;
            Array.Copy(rec.Data, m_lpbBuffer, m_uiRecSize);
			return TransRec( si.dbtri );
		}
		
		/// <summary>
		/// With the default flag, the raw buffer is copied byte for byte into a newly appended
		/// record in the destination area, and a deleted source record is also deleted there. Other
		/// flags go to the base class.
		/// </summary>
		public override bool TransRec(DBTRANSINFO lpdbtrInfo)
		{
			bool fResult = true;
			lock(this)
			{
				if ((lpdbtrInfo.uiFlags & DBTransFlags.SDEFAULT) != 0)
				{
					bool fDeleted = false;
					fResult = lpdbtrInfo.lpaDest.Append(true);
					if (fResult) fResult = PREBUFFER();
					if (fResult) fResult = lpdbtrInfo.lpaDest.PutRec(m_lpbBuffer);
					if (fResult) fResult = Deleted(ref fDeleted);
					if (fResult)
					{
						if (fDeleted) fResult = lpdbtrInfo.lpaDest.DeleteRecord();
					}
				}
				else
					fResult = base.TransRec(lpdbtrInfo);
			}
			return fResult;
		}
		
		/// <summary>
		/// Works only on an exclusive, writable table. It moves to the phantom record, sets the
		/// count to zero and marks the header hot, so the next Flush or Close truncates the table
		/// at its data offset. The memo file is cut back to its first block with next-free block 1;
		/// write errors there are ignored.
		/// </summary>
		public override bool Zap()
		{
			bool fResult = false;
			lock(this)
			{
				if (m_fShared)
				{ PostError(GenCodes.EG_SHARED, SubCodes.ERDD_READONLY); }
				else if (m_fReadOnly) 
				{ PostError(GenCodes.EG_READONLY, SubCodes.ERDD_READONLY); }
				else if ((fResult = GoCold()))
				{
					fResult = __GoTo(0);
					m_header.SetHot();
					m_lRecCount = 0;
					if (m_dbt != null)
					{
                        Array.Clear(m_tmpBuffer, 1, 511);
						m_tmpBuffer[0] = 0x1; // Block ptr to 1 so index will equal block ptr...
						try
						{
							m_dbt.Seek(0, SeekOrigin.Begin);
							m_dbt.Write(m_tmpBuffer, 0, 512);
							m_dbt.SetLength(512);
						}
						catch (Exception)
						{
						}
					}
				}
			}
			return fResult;
		}
		
		/// <summary>
		/// If the relation ending is the one still pending, it is resolved first so the child is
		/// left on its related record.
		/// </summary>
		public override bool ChildEnd(DBRELINFO lpdbri)
		{
			if (ReferenceEquals(m_lpdbriPending, lpdbri)) ForceRel();
			return base.ChildEnd(lpdbri);
		}
		
		public override bool ChildStart(DBRELINFO lpdbri)
		{
			ChildSync(lpdbri);
			return base.ChildStart(lpdbri);
		}
		
		/// <summary>
		/// Only records the relation as pending; the child moves the next time ForceRel runs.
		/// SyncChildren also passes the sync on to this area's own children.
		/// </summary>
		public override bool ChildSync(DBRELINFO lpdbri)
		{
			GoCold();
			m_lpdbriPending = lpdbri;
			SyncChildren();
			return true;
		}
		
		/// <summary>
		/// Clears the pending relation before evaluating it, so calls made during evaluation do not
		/// resolve it again. If the parent is at EOF or the result cannot be cast to a record
		/// number, record 0 is used and the child lands on the phantom record. Found reflects
		/// whether a real record was reached.
		/// </summary>
		public override bool ForceRel()
		{
			DBRELINFO p;
			uint uiRecChild = 0;
			bool fResult = true;

			if (!ReferenceEquals(m_lpdbriPending,null))
			{
				p = m_lpdbriPending;
				m_lpdbriPending = null;
				fResult = RelEval(p);
				if (fResult && !((DBF)p.lpaParent).m_fEof)
				{
					try
					{
						uiRecChild = Convert.ToUInt32(m_valResult);
					}
					catch(InvalidCastException )
					{
						
					}
				}
				fResult = GoTo(uiRecChild);
				m_fFound = m_fValid;
				m_fBof = false;
			}
			return fResult;
		}
		
		/// <summary>
		/// A null argument is replaced by an empty condition. The condition is active when any FOR,
		/// WHILE, scope or descending setting is present. An eval block without a step gets step 1.
		/// All, WHILE, NEXT, RECORD and REST make the condition scoped, while FOR or DESCENDING
		/// alone do not.
		/// </summary>
		public override bool OrderCondition(DBORDERCONDINFO lpdbOrdCondInfo)
		{
			if (lpdbOrdCondInfo == null) lpdbOrdCondInfo = new DBORDERCONDINFO();
			m_lpdbOrdCondInfo = lpdbOrdCondInfo;

			// Determine if there is an active condition
			if (lpdbOrdCondInfo.fAll || lpdbOrdCondInfo.itmCobFor!=null ||
				lpdbOrdCondInfo.itmCobWhile!=null || !String.IsNullOrEmpty(lpdbOrdCondInfo.abFor) ||
				lpdbOrdCondInfo.lNextCount!=0 || lpdbOrdCondInfo.lRecno!=0 ||
				lpdbOrdCondInfo.fRest || lpdbOrdCondInfo.fDescending) lpdbOrdCondInfo.fActive = true;

			// Determine if there is an eval block
			if (lpdbOrdCondInfo.itmCobEval != null && lpdbOrdCondInfo.lStep == 0) lpdbOrdCondInfo.lStep = 1;

			// Determine if scoping used
			if (lpdbOrdCondInfo.fActive)
				if (lpdbOrdCondInfo.fAll || lpdbOrdCondInfo.itmCobWhile != null ||
					lpdbOrdCondInfo.lNextCount != 0 || lpdbOrdCondInfo.lRecno != 0 ||
					lpdbOrdCondInfo.fRest) lpdbOrdCondInfo.fScoped = true;
			return true;
		}
		
		/// <summary>
		/// A pending relation is resolved before the filter is set, so the filter starts from the
		/// child's real position.
		/// </summary>
		public override bool SetFilter(DBFILTERINFO lpdbfi)
		{
			if (m_lpdbriPending != null) ForceRel();
			return base.SetFilter(lpdbfi);
		}
		
		/// <summary>
		/// For APPEND, it takes the header lock, refreshes the count and locks record count+1
		/// unless the file lock is already held. If the record lock fails, the header lock is
		/// released and an error is posted. Example: with 41 records, the lock goes on the byte at
		/// base+42.
		/// </summary>
		public override bool AppendLock(LockMode uiMode)
		{
			uint ul;
			bool fResult = true;
            bool fLocked;
			lock(this)
			{
                switch (uiMode)
                {
                    case LockMode.APPEND:
					    if ((fResult = HeaderLock(uiMode)))
					    {
						    m_lRecCount = __GetRecCount();
						    ul = m_lRecCount + 1;
						    fLocked = __dbfIsLocked(ul);
						    if (!m_fFlock && !fLocked && !__dbfLockRecord(ul))
						    {
							    /* Record could not be locked, unlock header and return error */
							    fResult = false;
                            }
                            if (!fResult)
                            {
                                PostError(GenCodes.EG_APPENDLOCK, SubCodes.ERDD_APPENDLOCK);

                                if (m_fHeaderLock) HeaderLock(LockMode.UNLOCK);
                            }
					    }
					    break;
                    default: // HeaderLock
					    fResult = HeaderLock(uiMode);
					    break;
				}
			}
			return fResult;
		}

		/// <summary>
		/// The header lock is the single byte at the lock base. The record count is refreshed even
		/// when the lock attempt fails.
		/// </summary>
		public override bool HeaderLock(LockMode uiMode)
		{
            bool fResult = true;

            switch (uiMode)
            {
                case LockMode.HEADERLOCK:
				    m_fHeaderLock = NetAlck(m_lockInfo);
				    m_lRecCount = __GetRecCount();
					fResult = m_fHeaderLock;
					break;
				default: // UNLOCK
				    NetAunl(m_lockInfo);
				    m_fHeaderLock=false;
					break;
			}
            return fResult;
		}
		
		/// <summary>
		/// Implied and exclusive requests lock records, a file request locks the whole file, and
		/// any other method succeeds without locking.
		/// </summary>
		public override bool Lock(ref DBLOCKINFO lpdblockInfo)
		{
			bool fResult = true;
			lock(this)
			{
		        switch (lpdblockInfo.uiMethod)
                {
                    case DBLOCKINFO.LockMethod.IMPLIED:
                    case DBLOCKINFO.LockMethod.EXCLUSIVE:
				        fResult = __dbfRLock(ref lpdblockInfo);
				
				        break;
			        case DBLOCKINFO.LockMethod.FILE:
				        fResult = __dbfFLock(ref lpdblockInfo);
				        break;
			        default:
				        fResult = true;
				        break;
		        }
			}
			return fResult;
		}
		
		/// <summary>
		/// Does nothing for an exclusive open. A record number above 0 releases only that record's
		/// lock; 0, or null (which Convert.ToUInt32 turns into 0), releases all record locks. The
		/// file lock is released only when no record locks are held. Pending edits are written
		/// before any lock is dropped.
		/// </summary>
		public override bool Unlock(Object recid)
		{
			bool fResult = true;
			if (m_fShared)
			{
				lock(this)
				{
					if (m_rlocks.Count > 0)
					{
						fResult = GoCold();
						try
						{
							uint ul = Convert.ToUInt32(recid);
							if (ul > 0)
							{
								if (__dbfIsLocked(ul))
								{
									NetRunl(m_lockInfo, ul);
									__dbfLockDelete(ul);
								}
							}
							else
								__dbfUnlockAll();
						}
						catch (Exception e)
						{
							PostError(GenCodes.EG_ARG, SubCodes.ERDD_DATATYPE, e);
						}
					}
					else if (m_fFlock)
					{
						fResult = GoCold();
						NetFunl(m_lockInfo);
						m_fFlock = false;
					}
				}
			}
			return fResult;
		}
		public override bool CloseMemFile()
		{
			// Close the output files
			if (m_dbt != null)
			{
				m_dbt.Close();
			}
			return true;
		}
		/// <summary>
		/// Runs only when the header reports memo fields. The name is the table name with a .dbt
		/// extension, made absolute like the table's path. Block 0 is written with its first byte
		/// set to 1 and the rest zero; __WriteMemo reads that value as the next free block, so the
		/// first memo lands in block 1.
		/// </summary>
		public override bool CreateMemFile(DBOPENINFO lpdboi)
		{
			bool fResult = true;
			if (m_header.HasMemoFields)
			{
				m_fDbt = true;
				String fn = lpdboi.sName;

				// Build the dbt file name information
				try
				{
					if (!String.Equals(Path.GetExtension(fn), ".dbt", StringComparison.OrdinalIgnoreCase))
						fn = Path.ChangeExtension(fn, ".dbt");
                    if (!Path.IsPathRooted(fn))
                    {
                        if (String.IsNullOrEmpty(RDDBase.RT_Default))
                        {
                            fn = Path.GetFullPath(fn);
                        }
                        else
                        {
                            fn = Path.Combine(RDDBase.RT_Default, fn);
                        }
                    }
					m_memoName = fn;
					m_dbt = new FileStream(fn, FileMode.Create, FileAccess.ReadWrite, FileShare.None, 4096, FileOptions.RandomAccess);
				}
				catch(Exception e)
				{
					PostError(GenCodes.EG_CREATE, SubCodes.ERDD_CREATE_MEMO, e);
					fResult = false;
				}

				if (fResult)
				{
					m_tmpBuffer[0] = 0x01;
                    Array.Clear(m_tmpBuffer, 1, 511);
					m_dbt.Write(m_tmpBuffer, 0, 512);
				}
			}
			return fResult;
		}
		
		public override bool GetValueFile(uint uiIndex, string lpbFile)
		{ throw new Exception("GetValueFile() is not implemented."); }

		/// <summary>
		/// The memo file name comes from the table file name with a .dbt extension. Share mode
		/// follows the open mode: shared read-only allows others to read, shared writable allows
		/// read and write, and exclusive allows nothing.
		/// </summary>
		public override bool OpenMemFile(string fileName)
		{
			bool fResult = true;
			if (m_header.HasMemoFields)
			{
				m_fDbt = true;
				m_memoName = Path.ChangeExtension(m_dbfName, ".dbt");
				try
				{
					m_dbt = new FileStream(m_memoName, FileMode.Open, m_fReadOnly?FileAccess.Read:FileAccess.ReadWrite, m_fShared?m_fReadOnly?FileShare.Read:FileShare.ReadWrite:FileShare.None, 4096, FileOptions.RandomAccess);
				}
				catch(Exception e)
				{
					PostError(GenCodes.EG_OPEN, SubCodes.ERDD_OPEN_MEMO, e);
					fResult = false;
				}
			}
			return fResult;
		}
		public override bool PutValueFile(uint index, string lpbFile)
		{ throw new Exception("PutValueFile()"); }

        /// <summary>
        /// Integer division drops a partial tail such as the 0x1A terminator. Example: data offset
        /// 130, record size 12 and file length 167 give 37/12 = 3 records.
        /// </summary>
        private uint __GetRecCount()
        {
            return (uint)((m_dbf.Length - m_uiDataOffs) / m_uiRecSize);
        }

        /// <summary>
        /// Releases every lock in the list on the file before clearing the list, so the list and
        /// the file locks stay matched.
        /// </summary>
        private void __dbfUnlockAll()
        {
            foreach (uint ul in m_rlocks)
                NetRunl(m_lockInfo, ul);
            m_rlocks.Clear();
        }

        /// <summary>
        /// A stale buffer is read from disk only when a caller needs its contents.
        /// </summary>
        private bool PREBUFFER() { return m_fBuffValid || __dbfRead(); }

		/// <summary>
		/// Converts an ASCII digit to its value times a place multiplier; '7' (55) with multiplier
		/// 10 gives 70.
		/// </summary>
		protected static int dtchar(byte c, int mult)
		{ return (c - 48) * mult; }

		/// <summary>
		/// Reads the 10-byte memo pointer field: leading spaces are skipped, then digits are
		/// accumulated until the first non-digit. Example: eight spaces followed by "15" gives 15,
		/// and an all-space field gives 0, meaning no memo.
		/// </summary>
		private uint __MemoBlock(uint uiOff)
		{
			uint uiEnd;
			uint uiVal;

			uiEnd=uiOff + 10;
			uiVal=0;
			while(uiOff < uiEnd && m_lpbBuffer[uiOff] == 0x20)
				uiOff++;
			while(uiOff < uiEnd && m_lpbBuffer[uiOff] >= '0' && m_lpbBuffer[uiOff] <= '9')
			{
				uiVal *= 10;
				uiVal += (uint)(m_lpbBuffer[uiOff] - '0');
				uiOff++;
			}
			return uiVal;
		}
		
		/// <summary>
		/// The record's byte offset is the data offset plus (record number - 1) times the record
		/// size; with offset 130 and size 12, record 3 starts at 154. A read exception is swallowed
		/// and shows up as a short read, which posts a read error.
		/// </summary>
		private bool __dbfRead()
		{
			bool fResult = true;
			long ulRead;
			uint uiOff = m_uiDataOffs + ((m_lRecno-1) * m_uiRecSize);

			m_dbf.Seek(uiOff, SeekOrigin.Begin);
			ulRead = 0;
			try
			{
				ulRead = m_dbf.Read(m_lpbBuffer, 0, (int)m_uiRecSize);
			}
			catch (Exception)
			{
			}
			if (ulRead != m_uiRecSize)
			{
				PostError(GenCodes.EG_READ, SubCodes.ERDD_READ);
				fResult = false;
			}
			else
			{
				m_fValid = true;
				m_fBuffValid = true;
				m_fDeleted = m_lpbBuffer[0] == 0x2a;
			}
			return fResult;
		}
		
		private bool __dbfWrite()
		{
			bool fResult = true;

			// Need to pre-buffer in case of update instead of append
			PREBUFFER();

			uint uiOff = m_uiDataOffs + ((m_lRecno-1) * m_uiRecSize);
			m_dbf.Seek(uiOff, SeekOrigin.Begin);
			try { m_dbf.Write(m_lpbBuffer, 0, (int)m_uiRecSize); 
                // In shared mode each write is flushed at once so other processes read the new
                // bytes.
                if (m_fShared) m_dbf.Flush();
            } catch (Exception)
			{
				PostError(GenCodes.EG_WRITE, SubCodes.ERDD_WRITE);
				fResult = false;
			}
			return fResult;
		}
		
		/// <summary>
		/// An extension is added only when the name has none. The name returned by _OpenFile is
		/// kept as the table's name. The header supplies the record size, data offset, count and
		/// ANSI flag, which pick the lock base. The header's code page sets the encoding unless the
		/// runtime override is non-zero.
		/// </summary>
		private bool __dbfOpenSub(string fileName, string lpstrExt)
		{
			bool fResult = true;

			// Append extension...
			if (String.IsNullOrEmpty(Path.GetExtension(fileName)))
				fileName = Path.ChangeExtension(fileName, lpstrExt);

			m_dbfName = fileName;

			try
			{
				m_dbf = _OpenFile (ref fileName);

				m_fileName = m_dbfName = fileName;
				m_lockInfo.file = m_dbf;

				if ((fResult = m_header.Read(m_dbf)))
				{
					m_uiRecSize = m_header.RecSize;
					m_uiDataOffs = m_header.DataOffset;
					m_lRecCount = m_header.RecCount;
					m_fAnsi = m_header.IsANSI;
					m_lockInfo.lLockOffset = m_fAnsi ? NET_DB_END : NETBASE;
                    m_lockInfo.dwLockLength = m_lockInfo.lLockOffset;
                    --m_lockInfo.dwLockLength;
					if (RDDBase.RT_RddCodePage == 0)
						m_encoding = System.Text.Encoding.GetEncoding(m_header.CodePage);
					else
						m_encoding = System.Text.Encoding.GetEncoding((int)RDDBase.RT_RddCodePage);
				}
				else
				{
					PostError(GenCodes.EG_CORRUPTION, SubCodes.ERDD_CORRUPT);
					fResult = false;
				}
			}
			catch(Exception e)
			{
				PostError(GenCodes.EG_OPEN, SubCodes.ERDD_OPEN_FILE, e);
				fResult = false;
			}
			return fResult;
		}
		
		/// <summary>
		/// The field count is (data offset - 32) / 32, and the integer division drops the
		/// terminator bytes; a data offset of 130 gives 3 fields. All descriptors are read at once.
		/// Each name is taken up to its first zero byte, at most 10 bytes. 'F' is read as numeric,
		/// and a character field's length uses byte 17 as its high byte. The record size is reset
		/// to 1 so AddField rebuilds the offsets. An unknown type becomes None, which AddField
		/// rejects, ending the loop with failure.
		/// </summary>
		private bool __dbfFieldSub()
		{
			bool fResult = true;
			uint ichLen, iFields;
			DBFFIELD f;
			byte[] p;
			
			// Total size of the header - size of 32 byte header...
			ichLen = (m_uiDataOffs - 32);

            // Determine number of fields
            iFields = ichLen / 32;

            // Determine number of bytes required to read all fields
            uint total_fld_len = iFields * 32;

            // Allocate byte array to that size
            p = new byte[total_fld_len];
			
			SetFieldExtent(iFields);
			
            // Just one read
            m_dbf.Seek(32, SeekOrigin.Begin);
            if (m_dbf.Read(p, 0, (int)total_fld_len) == total_fld_len)
            {
                m_uiRecSize = 1;

                for (int i = 0; i < iFields && fResult != false; i++)
                {
                    uint l;

                    l = (uint)(i * 32);

                    byte bFtype = p[l + 11];
                    byte lineLen = p[l + 16];
                    byte decLen = p[l + 17];

                    f = new DBFFIELD();
                    int slen;
                    for (slen = 0; slen < 10 && p[((int)l) + slen] != 0; slen++) ;
                    string nn = m_encoding.GetString(p, (int)l, slen);
                    f.fieldName = string.Intern(nn);

                    switch (bFtype)
                    {
                        case (byte)'C':
                            f.fieldType = DBFFIELD.FieldType.Character;
                            f.fieldLength = lineLen + (decLen * 256u);
                            f.fieldDecimals = 0;
                            break;
                        case (byte)'M':
                            f.fieldType = DBFFIELD.FieldType.Memo;
                            f.fieldLength = lineLen;
                            f.fieldDecimals = 0;
                            break;
                        case (byte)'F':
                        case (byte)'N':
                            f.fieldType = DBFFIELD.FieldType.Numeric;
                            f.fieldLength = lineLen;
                            f.fieldDecimals = decLen;
                            break;
                        case (byte)'L':
                            f.fieldType = DBFFIELD.FieldType.Logical;
                            f.fieldLength = 1;
                            f.fieldDecimals = 0;
                            break;
                        case (byte)'D':
                            f.fieldType = DBFFIELD.FieldType.Date;
                            f.fieldLength = 8;
                            f.fieldDecimals = 0;
                            break;
                        default:
                            f.fieldType = DBFFIELD.FieldType.None;
                            f.fieldLength = lineLen;
                            break;
                    }
                    // Add to the workarea structure
                    fResult = AddField(ref f);
                }
                if (m_lockInfo.lLockOffset == 0)
                {
                    if (m_fAnsi)
                        m_lockInfo.lLockOffset = NET_DB_END;
                    else
                        m_lockInfo.lLockOffset = NETBASE;
                }
			}
			return fResult;
		}

		/// <summary>
		/// Stores memo text for a field. New blocks are needed when the field has no block yet, or
		/// when the new text covers more whole 512-byte blocks than the old text. Example: old 700
		/// bytes and new 1000 both give 1, so the text overwrites the old blocks; new 1100 gives 2,
		/// so it goes to the end of the file. New space is taken under a lock on the memo file at
		/// the table's lock base in shared mode. The field pointer is updated only when new blocks
		/// were used.
		/// </summary>
		private bool __WriteMemo(uint uiIndex, string s)
		{
			int iSize = s.Length;
			uint ulAddBlocks = 0, ulMemoBlock, ulMemoLen = 0;
			bool fAddNewBlock;
			LOCKINFO memoLock = new LOCKINFO();
			bool fLock = false;
			bool fResult = GetVarLen(uiIndex, ref ulMemoLen);
			ulMemoBlock = __MemoBlock(m_fieldOffsets[uiIndex]);
			if (ulMemoBlock == 0) fAddNewBlock = true;
			else fAddNewBlock = ((iSize / 512) > (ulMemoLen / 512));

			if (fAddNewBlock)
			{
				if (m_fShared)
				{
					memoLock.file = m_dbt;
					memoLock.lLockOffset = m_lockInfo.lLockOffset;
					fLock = NetAlck(memoLock);
				}
				m_dbt.Seek(0,  SeekOrigin.End);
				ulAddBlocks = (uint)m_dbt.Length;
				int iBytesToFillLastBlock;
				// Example: a memo file length of 1100 needs 436 pad bytes, so the memo starts at
				// 1536, block 3. When the length is already a multiple of 512, the remainder is 0
				// and a full 512-byte block of padding is written.
				iBytesToFillLastBlock = 512 - ((int)ulAddBlocks % 512);
				if (iBytesToFillLastBlock > 0)
				{
					try
					{
						m_dbt.Write(m_memoPadBuffer, 0, iBytesToFillLastBlock /* count of pad bytes to write */);
					}
					catch (Exception)
					{
						fResult = false;
					}
				}
				ulAddBlocks += (uint)iBytesToFillLastBlock;
				ulMemoBlock = ulAddBlocks / 512;
			}
			else
			{
				m_dbt.Seek(ulMemoBlock * 512, SeekOrigin.Begin);
				ulAddBlocks = ulMemoBlock;
			}

			if (fResult)
			{
				if ((m_memofldBuffer == null || m_memofldBuffer.Length < (uint)iSize))
					m_memofldBuffer = new byte[iSize];

				Unicode2Ansi(s, m_memofldBuffer, 0, iSize);

				try
				{
					m_dbt.Write(m_memofldBuffer, 0, iSize); /* length of data to write */
					// 0x1A marks the end of the text; GetVarLen stops its scan there.
					m_dbt.WriteByte(0x1a);
				}
				catch (Exception)
				{
					fResult = false;
				}
			}
			
			if (fResult)
			{
				if (fAddNewBlock)
				{
					// Account for the 0x1a at the end of the data, if at start
					// of new block,  will skip to the start of the following block
					ulAddBlocks += (uint)( iSize + 1 );
					// The next free block is the end of the text plus its terminator, rounded up
					// to a block boundary. Example: start 1536 and 1000 bytes give 2537, rounded
					// to 2560, so next free block 5. An end that already falls on a boundary moves
					// forward a full block. The value is written as four BitConverter bytes at the
					// start of block 0.
					ulAddBlocks += (512 - (ulAddBlocks % 512));
					m_dbt.Seek(0, SeekOrigin.Begin);
					ulAddBlocks /= 512;
					try
					{
						m_dbt.Write(BitConverter.GetBytes(ulAddBlocks), 0, 4);
					}
					catch (Exception)
					{
						fResult = false;
					}
				}
			}
			
			if (fLock)
			{
				m_dbt.Flush();
				memoLock.file = m_dbt;
				memoLock.lLockOffset = m_lockInfo.lLockOffset;
				NetAunl(memoLock);
			}

			if (!fResult)
				PostError(GenCodes.EG_WRITE, SubCodes.ERDD_WRITE);

			if (fResult)
			{
				if (fAddNewBlock)
				{
					// The block number is written right-aligned into the pointer field with
					// leading spaces; block 3 becomes nine spaces followed by '3'.
					uint ui = m_fieldOffsets[uiIndex];
					uint ul = m_fields[uiIndex].fieldLength;
					ulAddBlocks = ulMemoBlock;

					// Layout in place
					while (ul > 0)
					{
						ul--;
						m_lpbBuffer[ui + ul] = (byte)('0' + (ulAddBlocks % 10));
						ulAddBlocks /= 10;
						if (ulAddBlocks <= 0) break;
					}
					while(ul > 0)
					{
						ul--;
						m_lpbBuffer[ui + ul] = 0x20;
					}
				}
			}
			return fResult;
		}
		
		private bool __dbfIsLocked(uint lRecno)
		{
			bool fResult=false;
			foreach (uint ul in m_rlocks)
			{
				if (lRecno == ul)
				{
					fResult = true;
					break;
				}
			}
			return fResult;
		}
		
		/// <summary>
		/// The return value says whether the request could be processed; the lock outcome goes in
		/// lpdblockInfo.fResult. An implied lock releases the file lock and all other record locks,
		/// keeping only this record. An exclusive-method request adds this record to those already
		/// held. A record already in the list is not locked again. After a new lock, the buffer is
		/// marked stale so the record is reread under the lock.
		/// </summary>
		private bool __dbfRLock(ref DBLOCKINFO lpdblockInfo)
		{
			bool fResult = true;
			uint uiRec = 0;
			bool fRead = true;
			
			if (m_lpdbriPending != null)
                ForceRel();
			
			if (lpdblockInfo.recID == null)
				uiRec = m_lRecno;
			else
			{
				try
				{
					uiRec = Convert.ToUInt32(lpdblockInfo.recID);
				}
				catch(Exception)
				{
					fRead = false;
					PostDatatypeError(SubCodes.ERDD_DATATYPE, lpdblockInfo.recID.GetType(), typeof(Int32));
				}
				if (fRead)
				{
					if (m_fShared && uiRec > m_lRecCount) m_lRecCount = __GetRecCount();
					// A number outside 1..count, checked after a shared refresh, fails without
					// locking.
					if (uiRec > m_lRecCount || uiRec < 1)
					{
						lpdblockInfo.fResult = false;
						fRead = false;
					}
				}
			}

			if (fRead && m_fShared && !__dbfIsLocked(uiRec))
			{
				if (lpdblockInfo.uiMethod == DBLOCKINFO.LockMethod.IMPLIED)
				{
					__dbfLockDelete(uiRec);
					if (m_fFlock) Unlock(0);
					fResult = __dbfNetRlock(uiRec);
					if (fResult)
					{
						Unlock(0);
						if (!__dbfLockAdd(uiRec))
						{
							NetRunl(m_lockInfo, uiRec);
							fResult = false;
						}
					}
				}
				else
				{
					fResult = __dbfLockRecord(uiRec);
				}
				if (!m_fValid)
				{
					__GoTo(m_lRecno);
				}
				else if (fResult) m_fBuffValid = false; // Dirty the buffer...
			}
			lpdblockInfo.fResult = fResult;
			return fRead;
		}
		
		/// <summary>
		/// In shared mode without a file lock, pending edits are written and all record locks are
		/// released before the whole range is locked. The method always returns true, and the lock
		/// outcome goes in lpdblockInfo.fResult. An exclusive open reports success without locking
		/// anything.
		/// </summary>
		private bool __dbfFLock(ref DBLOCKINFO lpdblockInfo)
		{
			bool fResult = true;
			
			if (m_fShared && !m_fFlock)
			{
				if (m_lpdbriPending != null)
                    ForceRel();

				// Must unlock any locked records, keeping all others
				// locked would cause deadlock...
				if (m_rlocks.Count > 0)
				{
					GoCold();
					__dbfUnlockAll();
				}
				m_fFlock = NetFlck(m_lockInfo);
				if (!m_fValid)
				{
					__GoTo(m_lRecno);
				} else m_fBuffValid = false; // Dirty the buffer...
				fResult = m_fFlock;
			}
			lpdblockInfo.fResult = fResult;
			return true;
		}
		
		private bool __dbfLockAdd(uint lRecno)
		{
			m_rlocks.Add(lRecno);
			return true;
		}
		
		private void __dbfLockDelete(uint lRecno)
		{
			m_rlocks.Remove(lRecno);
		}
		
		private bool __dbfNetRlock(uint lRecno)					// Record Lock (1 Record)
		{
			bool fResult = true;
			// A record already in the list is treated as locked, so the file is not locked a
			// second time.
			if (!__dbfIsLocked(lRecno)) fResult = NetRlck(m_lockInfo, lRecno);
			return fResult;
		}
		
		private bool __dbfLockRecord(uint lRecno)
		{
			bool fResult = __dbfNetRlock(lRecno);
			if (fResult)
				__dbfLockAdd(lRecno);
			return fResult;
		}
		
		/// <summary>
		/// Converts in place, only when the table is not ANSI but the runtime runs in ANSI mode;
		/// the length is clamped to the array size. ANSI2OEMBUFF below converts the other way under
		/// the same test.
		/// </summary>
		protected unsafe void OEM2ANSIBUFF(byte [] buf, uint size)
		{
			if (m_fAnsi == false && RDDBase.RT_Ansi && buf.Length > 0)
			{
                fixed (byte* pb = &buf[0])
                {
			        OemToCharBuffA(pb, pb, (uint)Math.Min(size, buf.Length));
                }
			}
		}
		
		protected unsafe void ANSI2OEMBUFF(byte [] buf, uint size)
		{
			if (m_fAnsi == false && RDDBase.RT_Ansi && buf.Length > 0)
			{
                fixed (byte* pb = &buf[0])
				    CharToOemBuffA(pb, pb, (uint)Math.Min(size, buf.Length));
			}
		}

		/// <summary>
		/// Decodes field bytes with the table's code page; every field read goes through this
		/// method.
		/// </summary>
		protected string Ansi2Unicode(byte[] aBytes, uint uiOff, uint uiLen)
		{
            return m_encoding.GetString(aBytes, (int)uiOff, (int)uiLen);
        }
		
		protected string Ansi2Unicode(byte[] aBytes)
		{
			if (aBytes != null)
				return Ansi2Unicode(aBytes, 0, (uint)aBytes.Length);
			return null;
		}
		
		/// <summary>
		/// Encodes iLen characters of the string into the array at uiOff and returns the same
		/// array.
		/// </summary>
		protected byte [] Unicode2Ansi(string strValue, byte[] aBytes, uint uiOff, int iLen)
		{
            m_encoding.GetBytes(strValue, 0, iLen, aBytes, (int)uiOff);
			return aBytes;
		}
        /// <summary>
        /// Tries the one-byte append lock at the lock base, sleeping 1 ms between attempts. With ul
        /// counting retries up to 111, there are 112 attempts in all before it gives up.
        /// </summary>
        public static bool NetAlck(LOCKINFO lpLockInfo)					// Append Lock
		{
			bool fResult=true;
			uint ul=0;

            while (!_Lock(lpLockInfo.file, lpLockInfo.lLockOffset, 1))
            {
				if (ul < 111)
                    ul++;
				else
				{
					fResult=false;
					break;
				}
				Thread.Sleep(1);
			}
			return fResult;
		}
		
		public static void NetAunl(LOCKINFO lpLockInfo)					// Append Unlock
		{
			_Unlock(lpLockInfo.file, lpLockInfo.lLockOffset, 1);
		}
		
		/// <summary>
		/// The file lock covers base+1 for base-1 bytes, which overlaps the lock byte of every
		/// record from 1 to base-1, so it conflicts with any record lock held by another process.
		/// </summary>
		public static bool NetFlck(LOCKINFO lpLockInfo)					// File Lock
		{
			return _Lock(lpLockInfo.file, lpLockInfo.lLockOffset + 1, lpLockInfo.dwLockLength);
		}
		
		public static void NetFunl(LOCKINFO lpLockInfo)					// File Unlock
		{
			_Unlock(lpLockInfo.file, lpLockInfo.lLockOffset + 1, lpLockInfo.dwLockLength);
		}
		
		/// <summary>
		/// Record N is locked at base+N, one byte per record.
		/// </summary>
		public static bool NetRlck(LOCKINFO lpLockInfo, uint lRecord)			// Record Lock (1 Record)
		{
            return _Lock(lpLockInfo.file, lpLockInfo.lLockOffset + lRecord, 1);
		}
		
		private static void NetRunl(LOCKINFO lpLockInfo, uint lRecord)		// Record Unlock (1 Record)
		{
			_Unlock(lpLockInfo.file, lpLockInfo.lLockOffset + lRecord, 1);
		}
		
		/// <summary>
		/// A lock that throws is reported as failure, and the outcome is also stored in the shared
		/// RT_NetErr setting, true when the call succeeded.
		/// </summary>
		private static bool _Lock(FileStream file, long offset, long length)
		{
            bool fResult = true;
			try
			{
				file.Lock(offset, length);
			}
			catch (Exception)
			{
				fResult = false;
			}
			RDDBase.RT_NetErr = fResult;
			return fResult;
		}
		
		/// <summary>
		/// Only IOException is caught; other exceptions from Unlock reach the caller.
		/// </summary>
		private static bool _Unlock(FileStream file, long offset, long length)
		{
			bool fResult=true;
			try
			{
				file.Unlock(offset, length);
			}
			catch(IOException)
			{
				fResult = false;
			}
			RDDBase.RT_NetErr = fResult;
			return fResult;
		}

        /// <summary>
        /// Holds a private copy of a record and its original record number, because the work-area
        /// buffer is reused for every record.
        /// </summary>
        internal class DBFSortRecord
        {
            byte[] m_data;
            uint m_uiRecno;

            internal DBFSortRecord(byte[] data, uint uiRecno)
            {
                m_data = (byte[])data.Clone();
                m_uiRecno = uiRecno ;
            }

            internal byte[] Data
            {
                get { return m_data; }
            }

            internal uint Recno
            {
                get { return m_uiRecno; }
            }
        }

        /// <summary>
        /// Compares sort records item by item until one differs. LONG compares 32-bit integers read
        /// at the item offset; CHARSET compares raw unsigned bytes; other items go to
        /// State.StringCompare on copied slices. REVERSE negates the item's result. A record
        /// compared with itself is equal, and ties fall back to record number, so equal keys keep
        /// their original order.
        /// </summary>
        internal class DbfSortCompare : IComparer
        {
            DBSORTINFO m_dbsi;
            DBF m_area;

            internal DbfSortCompare(DBF area, DBSORTINFO dbsi)
            {
                m_area = area;
                m_dbsi = dbsi;
            }

            public int Compare(object x, object y)
            {
                int i, iOff, iLen, iFlags, l1, l2, iResult;

                DBFSortRecord s1 = (DBFSortRecord)x;
                DBFSortRecord s2 = (DBFSortRecord)y;
                if (s1.Recno == s2.Recno) return 0;

                byte[] b1 = s1.Data;
                byte[] b2 = s2.Data;

                iResult = 0;
                for (i = 0; iResult == 0 && i < m_dbsi.uiItemCount; i++)
                {
                    iOff = m_dbsi.lpdbsItem[i].iOffSet;
                    iLen = m_dbsi.lpdbsItem[i].iLen;
                    iFlags = m_dbsi.lpdbsItem[i].iFlags;

                    if ((iFlags & SortFlags.LONG) != 0)
                    {
                        l1 = BitConverter.ToInt32(b1, iOff);
                        l2 = BitConverter.ToInt32(b2, iOff);
                        iResult = l1 - l2;
                    }
                    else if ((iFlags & SortFlags.CHARSET) != 0)
                    {
                        for (int j = 0; j < iLen; j++)
                        {
                            iResult = b1[j + iOff] - b2[j + iOff];
                            if (iResult != 0) break;
                        }
                    }
                    else
                    {
                        byte[] t1 = new byte[iLen];
                        byte[] t2 = new byte[iLen];

                        Array.Copy(b1, iOff, t1, 0, iLen);
                        Array.Copy(b2, iOff, t2, 0, iLen);

                        iResult =
                            State.StringCompare(t1, t2, (uint)iLen);
                    }

                    if ((iFlags & SortFlags.REVERSE) != 0) iResult *= -1;
                }

                // If all else is equal, sort on Recno
                // This will ensure the order of the records sorted is consistent
                if (iResult == 0)
                {
                    // The uint difference is cast to int, so a lower record number gives a
                    // negative result.
                    iResult = (int)(s1.Recno - s2.Recno);
                }
                return iResult;
            }
        }
	}
}
