/*
 * Implements a DBF table work area with CDX indexes by overriding TableIndex operations and
 * forwarding each one to an inherited lower-case routine. Most overrides report true whatever that
 * routine did. Flush and GoHot pass their routine's result through, and Open succeeds only when
 * cOpen returns 0. When RDDBase.RT_FoxLock is set, HeaderLock and Unlock take and release their
 * own byte ranges on m_dbf. Otherwise they defer to the base class. rdd_setupLockOfs writes the
 * record lock offset into m_lockInfo, and base.Unlock then uses it.
 */
#pragma warning disable 1591
#pragma warning disable 1574

namespace LansaLin
{
	using System;
	using System.IO;
	using System.Runtime.InteropServices;
	using Sytarix;
	using LansaLin.DBFCDX_Internal;

		
	public unsafe partial class DbfCdxWorkArea : TableIndex
	{
		static DbfCdxWorkArea() 
		{	
			global::Module1.sv();
			BufferFile.hardFlush(1);
		}


		/// <exclude/>
		public DbfCdxWorkArea() 
		{
		}

		/// <exclude/>
		[return:MarshalAs(UnmanagedType.U1)]
		public override bool GoBottom()
		{
			setTop(0);
			setBottom(1);
			goBottom();
			return true;
		}

		/// <exclude/>
		[return:MarshalAs(UnmanagedType.U1)]
		public override bool GoTo(uint lRec)
		{
			// The uint-to-int cast wraps large numbers: record 3000000000 becomes -1294967296.
			goTo((int)lRec);
			return true;
		}

		/// <exclude/>
		[return:MarshalAs(UnmanagedType.U1)]
		public override bool GoTop()
		{
			goTop();
			return true;
		}

		/// <exclude/>
		[return:MarshalAs(UnmanagedType.U1)]
		public override bool Seek(DBSEEKINFO lpdbsi)
		{
			// The soft and last flags are passed as 1 or 0 integers.
			seek(lpdbsi.lpval,(lpdbsi.fSoft ? 1 : 0),(lpdbsi.fLast ? 1 : 0));
			return true;
		}

		/// <exclude/>
		[return:MarshalAs(UnmanagedType.U1)]
		public override bool Skip(int lCount)
		{
			skip(lCount);
			return true;
		}

		/// <exclude/>
		[return:MarshalAs(UnmanagedType.U1)]
		public override bool SkipFilter(int lCount)
		{
			skipFilter(lCount);
			return true;
		}

		/// <exclude/>
		[return:MarshalAs(UnmanagedType.U1)]
		public override bool SkipRaw(int lCount)
		{
			skipRaw(lCount);
			return true;
		}

		/// <exclude/>
		[return:MarshalAs(UnmanagedType.U1)]
		public override bool Flush() 
		{
			return this.commit();
		}

		/// <exclude/>
		[return:MarshalAs(UnmanagedType.U1)]
		public override bool GoCold() 
		{
			_goCold();
			return true;
		}

		/// <exclude/>
		[return:MarshalAs(UnmanagedType.U1)]
		public override bool GoHot() 
		{
			return goHot();
		}

		/// <exclude/>
		[return:MarshalAs(UnmanagedType.U1)]
		public override bool Close() 
		{
			ReleaseResources();
			return true;
		}

		[return:MarshalAs(UnmanagedType.U1)]
		public override bool Open(DBOPENINFO dboi) 
		{
			return cOpen(dboi)==0;
		}

		/// <exclude/>
		[return:MarshalAs(UnmanagedType.U1)]
		public override bool SysName(ref string name) 
		{
			name="DBFCDX";
			return true;
		}

		/// <exclude/>
		[return:MarshalAs(UnmanagedType.U1)]
		public override bool Pack() 
		{
			pack();
			return true;
		}

		/// <exclude/>
		[return:MarshalAs(UnmanagedType.U1)]
		public override bool Zap()
		{
			zap();
			return true;
		}

		/// <exclude/>
		[return:MarshalAs(UnmanagedType.U1)]
		public override bool ForceRel()
		{
			forceRel();
			return true;
		}

		/// <exclude/>
		[return:MarshalAs(UnmanagedType.U1)]
		public override bool ClearFilter() 
		{
			clearFilter();
			return true;
		}


		/// <exclude/>
		[return:MarshalAs(UnmanagedType.U1)]
		public override bool HeaderLock(LockMode uiMode) 
		{
		    byte[] bytes;
			uint recCnt=0;

			if (RDDBase.RT_FoxLock)
			{
				int lockOfs;
				bool retVal=true;

				// The lock byte sits at 2147483646 for a structural order and at 0x40000000
				// otherwise, and unlocking uses the same offset.
				lockOfs = (structural() ? 2147483646 : 0x40000000);
				int hdr_lock = lockOfs;
				if (uiMode == 0)
				{
					// Retries until Lock stops throwing IOException, so a range held elsewhere
					// blocks here indefinitely. Exceptions of any other type propagate.
					for (; ; )
					{
						try
						{
							m_dbf.Lock(hdr_lock, 1);
							m_fHeaderLock=true;
							break;
						}
						catch (IOException)
						{
						}
					}
					Reccount(ref recCnt);
					retVal=m_fHeaderLock;
				}
				else	// unlock
				{
				    // Before the lock is released, the current record count is written as four
				    // bytes at file offset 4, in machine byte order, so the header is updated
				    // while still locked.
				    m_dbf.Seek(4, SeekOrigin.Begin);
					bytes = BitConverter.GetBytes((uint)recCount());
					m_dbf.Write(bytes, 0, 4);

					m_dbf.Unlock(lockOfs, 1);
					m_fHeaderLock=false;
				}
			
				return retVal;
			}
			return base.HeaderLock(uiMode);
		}

		[return:MarshalAs(UnmanagedType.U1)]
		public override bool    Lock(ref DBLOCKINFO lpdblockInfo) 
		{
			return base.Lock(ref lpdblockInfo);
		}

		[return:MarshalAs(UnmanagedType.U1)]
		public override bool Unlock(object recordID) 
		{
			if (RDDBase.RT_FoxLock)
			{
				int recno;
				bool retVal=true;
	
				// With record locks held, a record ID that cannot be converted becomes 0. An ID of
				// zero or below releases every record lock instead of one.
				if (m_uiLockCount != 0)
				{
					try
					{
						recno = Convert.ToInt32(recordID);
					}
					catch (Exception)
					{
						recno = 0;
					}
					if (recno > 0)
					{
						rdd_setupLockOfs(recno);
						retVal=base.Unlock(recno);
					}
					else
						rdd_unlockAll();
				}
				else if (m_fFlock)
				{
					// A file lock is released over a fixed range starting at 0x40000000 with
					// length 0x3ffffffd.
					m_lockInfo.lLockOffset = 0x40000000;
					m_lockInfo.dwLockLength = 0x3ffffffd;	
					retVal=base.Unlock(recordID);
				}
				return retVal;
			}
			return base.Unlock(recordID);
		}


		void clear()
		{
		}

		unsafe void rdd_orderInfoPut(DBORDERINFO infop,sbyte* str)
		{
			// The new string(sbyte*) constructor reads the pointer up to its first zero byte.
			infop.itmResult=new string(str);
		}


		void rdd_setupLockOfs(int recno)
		{
			
			// For structural orders recno is subtracted twice: record 5 gives 2147483646 - 5 - 5 =
			// 2147483636. Otherwise the offset is recOfs(5) + 0x40000000 - 5.
			m_lockInfo.lLockOffset=(uint)(2147483646-(int)recno);
			if (!structural())
				m_lockInfo.lLockOffset=(uint)(recOfs(recno)+0x40000000);
			m_lockInfo.lLockOffset-=(uint)recno;
		}
		void rdd_unlockAll()
		{
			int recno;

			if (m_uiLockCount > 0)
			{
				do
				{
                    // Each pass releases whichever record is first in m_rlocks. The loop ends only
                    // if base.Unlock removes that entry and lowers m_uiLockCount.
                    recno = Convert.ToInt32(m_rlocks[0]);
					rdd_setupLockOfs(recno);
					base.Unlock(recno);
				} while (m_uiLockCount > 0);
			}
		}
	}
}


#pragma warning restore 1591
