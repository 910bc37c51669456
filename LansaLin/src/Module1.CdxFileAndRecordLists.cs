/*
 * Low-level helpers for a compound index file and its record lists, reading and writing fields of
 * native structures at fixed byte offsets and reaching the open file object through a GCHandle
 * stored at offset 4. The lock methods coordinate processes with byte-range locks, and every
 * acquire ends in RefreshHeader, which reloads a 12-byte header kept at offset 0x88 (free-page
 * head at 140, change counter at 0x90). ReleaseLock bumps that counter and writes the header back,
 * so other processes detect the change on their next refresh. Page allocation pops from the free
 * list or appends to the file, using a cached length at 0x84. Record lists are bitmaps that are
 * created, searched, and combined, and small helpers classify boxed values.
 */
using System;
using System.IO;
using Sytarix;
using Sytarix.Runtime;
using LansaLin;
using LansaLin.DBFCDX_Internal;
using System.Runtime.InteropServices;

#pragma warning disable 169, 612, 618, 649

internal partial class Module1 {

	// Methods

	internal unsafe static void ReadTagExpression(CdxTag* thisp, sbyte* expr) {
		// Reads the tag's expression bytes from file offset field56 + short76 + 0x200, with the
		// length taken from short78; expr must have room for that many bytes.
		nint num = new IntPtr(*(int*)(((nint)thisp) + 4));
		GCHandle handle = (GCHandle)num;
		((BufferFile)handle.Target).read((*(int*)(((nint)thisp) + 56)) + (*(short*)(((nint)thisp) + 76)) + 0x200, (void*)expr, (uint)(*(short*)(((nint)thisp) + 78)), 0);
	}

	/// <summary>
	/// Same read as ReadTagExpression, with the same offsets and length.
	/// </summary>
	internal unsafe static void ReadTagExpressionSecondary(CdxTag* c, sbyte* expr) {
        nint num = new IntPtr(*(int*)(((nint)c) + 4));
        GCHandle handle = (GCHandle)num;
        ((BufferFile)handle.Target).read((*(int*)(((nint)c) + 56)) + (*(short*)(((nint)c) + 76)) + 0x200, (void*)expr, (uint)(*(short*)(((nint)c) + 78)), 0);
    }

	/// <summary>
	/// Retries the lock call for as long as it returns 1 or more, so this blocks until the range is
	/// held; the handle is re-read from offset 4 on each try.
	/// </summary>
	internal static unsafe void LockRangeBlocking(Cdx* c,int ofs, int len) {
		nint target;
		Cdx* dx = (Cdx*) (((nint)c) + 4);
		GCHandle handle;
		do {
			target = new IntPtr(*(int*) dx);
			handle = (GCHandle)target;
		}
		while (((CmxFile)handle.Target).lockX((uint)ofs, (uint) len) >= 1);
	}

	/// <summary>
	/// Returns 1 when another writer changed the header since the last read, and 0 otherwise.
	/// </summary>
	internal unsafe static int RefreshHeader(Cdx *c)
	{
		nint num3;
		nint num = new IntPtr(*(int*)(((nint)c) + 4));
		// The counter is saved before the read, because the read overwrites it in place (0x90 lies
		// inside the 12 bytes at 0x88).
		int num2 = *(int*)(((nint)c) + 0x90);
		((BufferFile)((GCHandle)num).Target).read(0, (void*)(((nint)c) + 0x88), (uint)12, 1);
		int num4 = 0;
		if(*(int*)(((nint)c) + 0x90) != num2)
		{
			// The header changed, so cached pages are flushed and the cached file length is
			// cleared; GetFileLength will then ask the file again.
			num3 = new IntPtr(*(int*)(((nint)c) + 4));
			((BufferFile)((GCHandle)num3).Target).flush(1);
			*((int*)(((nint)c) + 0x84)) = 0;
			num4 = 1;
		}
		return num4;
	}

	/// <summary>
	/// StampCountdown counts down by StampStep and is reseeded from seconds since 1970 when it
	/// reaches zero or below. For example, StampCountdown = 1000 gives StampStep = (1000&gt;&gt;8) +
	/// (1000&amp;255) + 1 = 3 + 232 + 1 = 236. LastStamp keeps accumulating, so consecutive stamps
	/// differ.
	/// </summary>
	internal static uint NextUniqueStamp() {
		StampCountdown -= StampStep;
		if(StampCountdown <= 0)
		{
			DateTime time2 = DateTime.Now;
			DateTime time = new DateTime(0x7b2, 1, 1);
			TimeSpan span = time2.Subtract(time);
			StampCountdown = (int) span.TotalSeconds;
			StampStep = ((StampCountdown >> 8) + (StampCountdown & 0xff)) + 1;
		}
		// The uint cast lets LastStamp wrap modulo 2^32 rather than fail.
		LastStamp = (uint) (StampCountdown + LastStamp);
		return LastStamp;
	}
	
	/// <summary>
	/// When field 0x9c is zero, takes a one-byte lock in the range 0xffff0000 to 0xffffffff chosen
	/// by a fresh stamp; otherwise takes byte 0x7ffffffe only if counters 0x98 and 0x94 are both
	/// zero. Returns RefreshHeader's result, or 0 when nothing was locked.
	/// </summary>
	internal static unsafe int AcquireWriteLock(Cdx *c, int page) {
		int num = 0;	
		if(*(int*)(((nint)c) + 0x9c) == 0)
		{
			*((int*)(((nint)c) + 160)) = *((int*)(((nint)c) + 160)) + 1;
			// On every tenth call, byte 0xfffeffff is locked and then unlocked at once, which
			// waits out any holder of that byte.
			if(*(int*)(((nint)c) + 160) >= 10)
			{
				*((int*)(((nint)c) + 160)) = 0;
				LockRangeBlocking(c, -65537, 1);
				nint num2 = new IntPtr(*(int*)(((nint)c) + 4));
				((CmxFile)((GCHandle)num2).Target).unlock(0xfffeffff, 1);
			}
			// The stamp is kept at 0xa4 so ReleaseLock unlocks the same byte; for example, stamp
			// 0x12345 locks byte 0xffff2345.
			uint num3 = NextUniqueStamp();
			*((int*)(((nint)c) + 0xa4)) = (int) num3;
			LockRangeBlocking(c, (int) (num3 | 4294901760u), 1);
			num = RefreshHeader(c);
		}
		else if((*(int*)(((nint)c) + 0x98) == 0) && (*(int*)(((nint)c) + 0x94) == 0))
		{
			LockRangeBlocking(c, 0x7ffffffe, 1);
			num = RefreshHeader(c);
		}
		return num;
	}

	/// <summary>
	/// When field 0x9c is zero, locks bytes 0xfffeffff through 0xffffffff. It first tries one
	/// 0x10001-byte call, and if that fails it blocks on the two pieces separately.
	/// </summary>
	internal static unsafe int AcquireReadLock(Cdx* c) {
		int num3;
		nint num;
		if(*(int*)(((nint)c) + 0x9c) == 0)
		{
			*((int*)(((nint)c) + 160)) = 0;
			*((int*)(((nint)c) + 0xa8)) = 1;
			nint num2 = new IntPtr(*(int*)(((nint)c) + 4));
			if(((CmxFile)((GCHandle)num2).Target).lockX(0xfffeffff, 0x10001) >= 1)
			{
				*((int*)(((nint)c) + 0xa8)) = 0;
				LockRangeBlocking(c, -65537, 1);
				LockRangeBlocking(c, -65536, 0x10000);
			}
			num3 = RefreshHeader(c);
		}
		else
		{
			// In the other mode, blocks on byte 0x7ffffffe without checking the counters.
			Cdx* dx = (Cdx*) (((nint)c) + 4);
			GCHandle handle;
			do
			{
				num = new IntPtr(*(int*) dx);
				handle = (GCHandle)num;
			}
			while(((CmxFile)handle.Target).lockX(0x7ffffffe, 1) >= 1);
			num3 = RefreshHeader(c);
		}
		return num3;
	}

	/// <summary>
	/// Counter 0x94 is handled first and counter 0x98 only when 0x94 is zero. Only the call that
	/// brings a counter to zero unlocks, so nested holders share one lock.
	/// </summary>
	internal unsafe static void ReleaseLock(Cdx* c) {
		int num2;
		int num3;
		int num4;
        int num5;
		nint num;
		nint num6;
		nint num7;
		nint num9;
		nint num10;
		nint num11;
		nint num12;
		nint num13;
		nint num14;
		if(*(int*)(((nint)c) + 0x9c) == 0)
		{
			num2 = *(int*)(((nint)c) + 0x94);
			if(num2 > 0)
			{
				num5 = num2 - 1;
				*((int*)(((nint)c) + 0x94)) = num5;
				if(num5 == 0)
				{
					// Unlocks the byte chosen by the stamp that AcquireWriteLock saved at 0xa4.
					nint num15 = new IntPtr(*(int*)(((nint)c) + 4));
					((CmxFile)((GCHandle)num15).Target).unlock((uint) ((*(int*)(((nint)c) + 0xa4)) | -65536), 1);
				}
			}
			else
			{
				num3 = *(int*)(((nint)c) + 0x98);
				if(num3 > 0)
				{
					num5 = num3 - 1;
					*((int*)(((nint)c) + 0x98)) = num5;
					if(num5 == 0)
					{
						*((int*)(((nint)c) + 0x90)) = *(int*)(((nint)c) + 0x90) + 1;
						num6 = new IntPtr(*(int*)(((nint)c) + 4));
						((BufferFile)((GCHandle)num6).Target).flush(0);
						num7 = new IntPtr(*(int*)(((nint)c) + 4));
						((BufferFile)((GCHandle)num7).Target).write(0, (void*)(((nint)c) + 0x88), 12);
						// Unlock calls must match the lock calls, hence the branch on how
						// AcquireReadLock took the range.
						if(*(int*)(((nint)c) + 0xa8) != 0)
						{
							num9 = new IntPtr(*(int*)(((nint)c) + 4));
							((CmxFile)((GCHandle)num9).Target).unlock(0xfffeffff, 0x10001);
						}
						else
						{
							num = new IntPtr(*(int*)(((nint)c) + 4));
							((CmxFile)((GCHandle)num).Target).unlock(0xfffeffff, 1);
							num14 = new IntPtr(*(int*)(((nint)c) + 4));
							((CmxFile)((GCHandle)num14).Target).unlock(0xffff0000, 0x10000);
						}
					}
				}
			}
		}
		else
		{
			num2 = *(int*)(((nint)c) + 0x94);
			if(num2 > 0)
			{
				num4 = num2 - 1;
				*((int*)(((nint)c) + 0x94)) = num4;
				if(num4 == 0)
				{
					num11 = new IntPtr(*(int*)(((nint)c) + 4));
					((CmxFile)((GCHandle)num11).Target).unlock(0x7ffffffe, 1);
				}
			}
			else
			{
				num3 = *(int*)(((nint)c) + 0x98);
				if(num3 > 0)
				{
					num4 = num3 - 1;
					*((int*)(((nint)c) + 0x98)) = num4;
					if(num4 == 0)
					{
						*((int*)(((nint)c) + 0x90)) = *(int*)(((nint)c) + 0x90) + 1;
						num12 = new IntPtr(*(int*)(((nint)c) + 4));
						((BufferFile)((GCHandle)num12).Target).flush(0);
						num13 = new IntPtr(*(int*)(((nint)c) + 4));
						((BufferFile)((GCHandle)num13).Target).write(0, (void*)(((nint)c) + 0x88), 12);
						num10 = new IntPtr(*(int*)(((nint)c) + 4));
						((CmxFile)((GCHandle)num10).Target).unlock(0x7ffffffe, 1);
					}
				}
			}
		}
	}

	/// <summary>
	/// The length is cached at 0x84, and zero means unknown, so a truly empty file is queried on
	/// every call.
	/// </summary>
	internal unsafe static int GetFileLength(Cdx* c) {
		uint num2;
		int num = *(int*)(((nint)c) + 0x84);
		if(num != 0)
		{
			return num;
		}
		nint num3 = new IntPtr(*(int*)(((nint)c) + 4));
		num2 = ((BufferFile)((GCHandle)num3).Target).len();
		*((int*)(((nint)c) + 0x84)) = (int) num2;
		return (int) num2;
	}

	/// <summary>
	/// Gives the offset of the next page to hand out: the free-list head if there is one, else the
	/// file length.
	/// </summary>
	internal unsafe static int GetEffectiveLength(Cdx *c) {
		int num2;
		uint num3;
		int num = *(int*)(((nint)c) + 140);
		if(num != 0)
		{
			num2 = num;
		}
		else
		{
			int num4 = *(int*)(((nint)c) + 0x84);
			if(num4 != 0)
			{
				num2 = num4;
			}
			else
			{
				nint num5 = new IntPtr(*(int*)(((nint)c) + 4));
				num3 = ((BufferFile)((GCHandle)num5).Target).len();
				*((int*)(((nint)c) + 0x84)) = (int) num3;
				num2 = (int) num3;
			}
		}
		return num2;
	}

	/// <summary>
	/// Case 1: the free list is non-empty, so the page at ofs is taken and the head moves to the
	/// link stored at page offset 4. Case 2: ofs is 1024-aligned, so a block is appended and its
	/// second half becomes the free head; for example, ofs 0x1000 sets head 0x1200 and length
	/// 0x1400. Case 3: the second half of the block starting at ofs - 0x200 is returned.
	/// </summary>
	internal unsafe static CdxPage *LoadPage(Cdx *c, int ofs) {
		CdxPageBase *basep;
		int num2;

		if(*(int*)(((nint)c) + 140) != 0)
		{
			nint num3 = new IntPtr(*(int*)(((nint)c) + 4));
			basep = (CdxPageBase *) ((BufferFile)((GCHandle)num3).Target).readpUpdate(ofs);
			*((int*)(((nint)c) + 140)) = *(int*)(((nint)basep) + 4);
		}
		else if((ofs & 0x200) == 0)
		{
			nint target = new IntPtr(*(int*)(((nint)c) + 4));
			basep = (CdxPageBase*) ((BufferFile)((GCHandle)target).Target).readpAppend(ofs);
			num2 = ofs + 0x200;
			*((int*)(((nint)c) + 140)) = num2;
			*((int*)(((nint)c) + 0x84)) = num2 + 0x200;
		}
		else
		{
			nint num4 = new IntPtr(*(int*)(((nint)c) + 4));
			basep = (CdxPageBase *) ((BufferFile)((GCHandle)num4).Target).readpUpdate(ofs - 0x200);
			basep = (CdxPageBase*) (((nint)basep) + 0x200);
			*((int*)(((nint)c) + 0x84)) = *(int*)(((nint)c) + 0x84) + 0x200;
		}
		return (CdxPage *) basep;
	}

	/// <summary>
	/// Links pagep in front of the free list by storing the old head at page offset 4.
	/// </summary>
	internal unsafe static void PushFreePage(Cdx* c,int page, CdxPageBase *pagep){
		*((int*)(((nint)pagep) + 4)) = *(int*)(((nint)c) + 140);
		*((int*)(((nint)c) + 140)) = page;
	}

	/// <summary>
	/// When field 12 is zero, the in-memory free head is written to the header page before the
	/// commit.
	/// </summary>
	internal unsafe static void CommitIndex(Cdx* c)
	{
		if(*(int*)(((nint)c) + 12) == 0)
		{
			SetFreePage((CdxTag*) (((nint)c) + 36), *(int*)(((nint)c) + 140));
		}
		nint target = new IntPtr(*(int*)(((nint)c) + 4));
		((BufferFile)((GCHandle)target).Target).commit();
	}

	/// <summary>
	/// Page 0 is read first and only fetched for update when the stored free head differs from
	/// freePage.
	/// </summary>
	internal static unsafe void SetFreePage(CdxTag* c, int freePage) {
		nint num2;
		nint num = new IntPtr(*(int*)(((nint)c) + 4));
		if(*(int*)(((nint)((BufferFile)((GCHandle)num).Target).readp(0)) + 4) != freePage)
		{
			num2 = new IntPtr(*(int*)(((nint)c) + 4));
			*((int*)(((nint)((BufferFile)((GCHandle)num2).Target).readpUpdate(0)) + 4)) = freePage;
		}
	}

	internal static void InitDefault()
	{
		DefaultSlot = cz;
    }

	/// <summary>
	/// Saves the free head as CommitIndex does, then releases the shared order resources.
	/// </summary>
	internal unsafe static void ReleaseIndex(Cdx* c)
	{
		if(*(int*)(((nint)c) + 12) == 0)
		{
			SetFreePage((CdxTag*) (((nint)c) + 36), *(int*)(((nint)c) + 140));
		}
		ReleaseOrderBagResources((OrderBagBase*) c);
	}

	/// <summary>
	/// Obtains numPages pages. If the free head is the file's last 512-byte page, that page is
	/// reused and counted. The rest come from LoadPage with the list temporarily emptied, so they
	/// come from the end of the file. Returns the length read at entry, lowered by 0x200 when the
	/// tail page was reused.
	/// </summary>
	internal unsafe static int RebuildFreeList(Cdx* c, int numPages) {
		int num = GetFileLength(c);
		int num3 = num - 0x200;
		if(*(int*)(((nint)c) + 140) == num3)
		{
			num = num3;
			LoadPage(c, num);
			numPages--;
		}
		int num4 = *(int*)(((nint)c) + 140);
		*((int*)(((nint)c) + 140)) = 0;
		// Pre-decrement makes the loop run exactly numPages times; with numPages 3, the values
		// seen are 2, 1 and 0.
		if(--numPages >= 0)
		{
			do
			{	
				LoadPage(c, GetEffectiveLength(c));
			}
			while(--numPages >= 0);
		}
		int page = *(int*)(((nint)c) + 140);
		*((int*)(((nint)c) + 140)) = num4;
		// A half-page left over from the last append is pushed onto the restored list, so it stays
		// available.
		if(page != 0)
		{
			nint num5 = new IntPtr(*(int*)(((nint)c) + 4));
			BufferFile file = (BufferFile)((GCHandle)num5).Target;
			PushFreePage(c, page, (CdxPageBase *) file.readpUpdate(page));
		}
		return num;
	}

	/// <summary>
	/// The handle at offset 0 serves as both the table and the evaluator; the block is run with the
	/// table positioned on recno. Its result is discarded, and the method always returns 1.
	/// </summary>
	internal unsafe static int EvaluateRecord(ResolveMaybe *thisp,uint recno)
	{
		nint num = new IntPtr(*(int*)(((nint)thisp) + 4));
		object target = ((GCHandle)num).Target;
		nint num2 = new IntPtr(*(int*)thisp);
		((DBF)((GCHandle)num2).Target).GoToId(recno);
		nint num3 = new IntPtr(*(int*)thisp);
		((Self)((GCHandle)num3).Target).evalBlock((ICodeblock)target);
		return 1;
	}

	/// <summary>
	/// Returns 0 only when arrayp is an array whose first two elements are numeric. *lp1 may
	/// already be written when it returns 1; for example, [5, "x"] sets *lp1 to 5 and returns 1.
	/// Convert.ToInt32 rounds to even (2.5 gives 2) and throws on out-of-range values.
	/// </summary>
	internal unsafe static int ParseTwoInts(object arrayp, int* lp1, int* lp2) {
		object num4;
		object num5;
		int num2;
		int num3;
		int num = 1;
		if((arrayp != null) && arrayp.GetType().IsArray)
		{
			num3 = 1;
		}
		else
		{
			num3 = 0;
		}
		if((((byte) num3) != 0) && ((arrayp != null) && ((arrayp as Array).Length >= 2)) && IsNumeric((num5 = (arrayp as Array).GetValue(0))))
		{
			num2 = 0;
			if(num5 != null)
			{
				num2 = Convert.ToInt32(num5);
			}
			*lp1 = num2;
			num4 = (arrayp as Array).GetValue(1);
			if(IsNumeric(num4))
			{
				num2 = 0;
				if(num4 != null)
				{
					num2 = Convert.ToInt32(num4);
				}
				*lp2 = num2;
				num = 0;
			}
		}
		return num;
	}

	internal unsafe static void LoadOrderCondition(NewTiOrderDesc *thisp, DBORDERCONDINFO condp,[MarshalAs(UnmanagedType.U1)] bool fOptimize)
	{
		*((int*)(((nint)thisp) + 60)) = condp.lNextCount;
		*((int*)(((nint)thisp) + 56)) = condp.lRecno;
		*((int*)(((nint)thisp) + 64)) = condp.fRest ? 1 : 0;
		*((int*)(((nint)thisp) + 40)) = condp.fAdditive ? 1 : 0;
		*((sbyte*)(((nint)thisp) + 14)) = condp.fCustom ? ((sbyte) 1) : ((sbyte) 0);
		int num2;
		ICodeblock codeBlock;
		ICodeblock codeBlock2;
		ICodeblock codeBlock3;
		int num;
		*((int*)(((nint)thisp) + 44)) = fOptimize ? (condp.fNoOptimize ? 1 : 0) : 1;
		codeBlock = condp.itmCobFor;
		if(codeBlock != null)
		{
			BindCodeBlock((CodeBlock*) (((nint)thisp) + 28), (ICodeblock) codeBlock);
		}
		*((sbyte*)(((nint)thisp) + 13)) = condp.fDescending ? ((sbyte) 1) : ((sbyte) 0);
		codeBlock2 = condp.itmCobWhile;
		if(codeBlock2 != null)
		{
			BindCodeBlock((CodeBlock*) (((nint)thisp) + 48), (ICodeblock) codeBlock2);
		}
		codeBlock3 = condp.itmCobEval;
		if(codeBlock3 != null)
		{
			BindCodeBlock((CodeBlock*) (((nint)thisp) + 68), (ICodeblock) codeBlock3);
			*((int*)(((nint)thisp) + 76)) = num2 = condp.lStep;
			if(num2 <= 0)
			{
				num = 1;
				*((int*)(((nint)thisp) + 76)) = num;
			}
		}
	}

	/// <summary>
	/// Releases the WHILE and EVAL blocks and zeroes the condition fields.
	/// </summary>
	internal unsafe static void ResetOrderDesc(NewTiOrderDesc *thisp) {
		ReleaseCodeBlock((CodeBlock*) (((nint)thisp) + 48));
		ReleaseCodeBlock((CodeBlock*) (((nint)thisp) + 68));
		*((int*)(((nint)thisp) + 36)) = 0;
		*((int*)(((nint)thisp) + 40)) = 0;
		*((int*)(((nint)thisp) + 44)) = 0;
		*((int*)(((nint)thisp) + 56)) = 0;
		*((int*)(((nint)thisp) + 60)) = 0;
		*((int*)(((nint)thisp) + 0x40)) = 0;
		*((int*)(((nint)thisp) + 0x4c)) = 0;
	}

	internal unsafe static int GetOrderSequence(Order *c) {
		return *(int*)(((nint)c) + 0xa4);
	}

	internal static unsafe FileStream GetFileStream(Btree* c) {
		nint num = new IntPtr(*(int*)(((nint)c) + 4));
		return ((CmxFile)((GCHandle)num).Target).fd();
	}


	internal static void SetValue(ref object o, object new_o)
	{ o = new_o; }

	internal static unsafe int GetRootPage(Btree* c)
    {
        return *(int*)(((nint)c) + 36);
    }

    internal unsafe static void SetDescending(Order *c, int descend) {
		*((int*)(((nint)c) + 160)) = -1073741824;
        *((int*)(((nint)c) + 32)) = descend;
    }

	/// <summary>
	/// Exact type check, so only a boxed bool gives true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsBoolean(object o)
	{
        bool booleanp;
        if (o == null)
        {
            booleanp = false;
        }
        else
        {
            booleanp = o.GetType() == typeof(bool);
        }
        return booleanp;
	}
	internal static void SetValue(ref object o, int i)
	{ o = i; }

	/// <summary>
	/// Any nonzero log stores a boxed true, and zero stores false.
	/// </summary>
	internal static void SetLogical(ref object o, int log)
	{
		int num;
		if (log == 0)
			num = 0;
		else
			num = 1;
		int num2 = num;
		o = (num2 == 1);
	}

	/// <summary>
	/// Searches the bitmap at offset 16 when its first word is nonzero, else the one at offset 8.
	/// start is clamped to the limit at offset 4.
	/// </summary>
	internal unsafe static uint FindPreviousRecord(RecordList* c, uint start)
	{
		RecordList *rlp = (RecordList*) (((nint)c) + 0x10);
		RecordList *bitMapp;
		uint max;
		if(*(int*)rlp != 0)
		{
			bitMapp = rlp;
		}
		else
		{
			bitMapp = (RecordList*) (((nint)c) + 8);
		}
		max = (uint) (*(int*) (((nint)c) + 4));
		if(start > max)
		{
			start = max;
		}
		return FindPreviousSetBit((BitMapArray*) bitMapp, start);
	}

	/// <summary>
	/// ORs rl2 into rl1 and frees rl2 and its memory, so the caller must not use rl2 afterwards.
	/// </summary>
	internal unsafe static RecordList *MergeRecordLists(RecordList*rl1, RecordList *rl2) {
		OrRecordLists(rl1, rl2);
		FreeRecordList(rl2);
		Helpers.FreeNative((void*) rl2);
		return rl1;
	}

	internal unsafe static uint FindNextRecord(RecordList* c, uint start)
	{
		RecordList *rlp = (RecordList*) (((nint)c) + 0x10);
		RecordList *bitMapp;
		if(*(int*)rlp != 0)
		{
			bitMapp = rlp;
		}
		else
		{
			bitMapp = (RecordList*) (((nint)c) + 8);
		}
		return FindNextSetBit((BitMapArray*) bitMapp, start, (uint) (*(int*) (((nint)c) + 4)));
	}

	/// <summary>
	/// Allocates the 24-byte header that holds the fields at offsets 4, 8 and 16, then sizes its
	/// bitmap for bits.
	/// </summary>
	internal unsafe static RecordList *CreateRecordList(uint bits) {
		uint num = 0x18;
		RecordList * rlp = (RecordList*)Helpers.AllocNative(num);
		InitRecordListWithBitmap(rlp, bits);
		return rlp;
	}

	/// <summary>
	/// Like MergeRecordLists but with AND; rl2 is freed.
	/// </summary>
	internal unsafe static RecordList *CombineRecordLists(RecordList*rl1, RecordList *rl2) {
		AndRecordLists(rl1, rl2);
		FreeRecordList(rl2);
		Helpers.FreeNative((void*) rl2);
		return rl1;
	}
	
	internal unsafe static void FreeNativeBuffer(void* p) {
		Helpers.FreeNative(p);
	}

	/// <summary>
	/// The AutoPSZ owns its native string: the previous one is freed before the new copy is stored.
	/// </summary>
	internal unsafe static AutoPSZ *AssignAutoString(AutoPSZ* c, object s) {
		uint num = (uint) (*(int*)c);
		if(num != 0)
		{
			Helpers.FreeNative(num);
		}
		*((int*)c) = ToNativeString(s);
		return c;
	}

	/// <summary>
	/// Exact type checks, so only a boxed char or string gives true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsCharOrString(object o)
	{
		bool flag;
		if(o == null)
		{
			flag = false;
		}
		else if(!(o.GetType() == typeof(char)) && !(o.GetType() == typeof(string)))
		{
			flag = false;
		}
		else
		{
			flag = true;
		}
		return (((byte) (flag ? 1 : 0)) != 0);
    }

	/// <summary>
	/// null gives 0; other values go through Convert.ToInt32, which throws when it cannot convert
	/// them.
	/// </summary>
	internal static int ToInt32Value(object o)
	{
		int num = 0;
		if(o != null)
		{
			num = Convert.ToInt32(o);
		}
		return num;
    }

	/// <summary>
	/// Only the listed type codes count, so boxed char, bool and string values give false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsNumeric(object o)
	{
		bool flag = false;
		if(o != null)
		{
			switch(Type.GetTypeCode(o.GetType()))
			{
				case TypeCode.Byte:
				case TypeCode.Decimal:
				case TypeCode.Double:
				case TypeCode.Int16:
				case TypeCode.Int32:
				case TypeCode.Int64:
				case TypeCode.Single:
				case TypeCode.UInt16:
				case TypeCode.UInt32:
				case TypeCode.UInt64:
					flag = true;
					break;
			}
		}
		return flag;
    }

	/// <summary>
	/// A list counts as valid when its first word holds its own address.
	/// </summary>
	internal static unsafe int IsRecordListValid(RecordList* rlp)
	{
		int num;
		if((rlp != null) && (((nint)(nuint)(uint)(*(int*)rlp)) == ((nint) rlp)))
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		return num;
    }

	/// <summary>
	/// Copies name and its terminating zero to fullName byte by byte, front to back. destp[srcp]
	/// addresses fullName + (srcp - name), which keeps a leftward move within one buffer correct;
	/// for example, "dir\abc" with name at "abc" becomes "abc".
	/// </summary>
	internal static unsafe void ShiftString(sbyte *fullName, sbyte *name)
	{
		sbyte *destp = (sbyte*) (((nint)fullName) - ((nint)name));
		sbyte *srcp = name;
		sbyte num;
		do
		{ 
			num = *srcp;
			destp[(nint)srcp] = num;
            srcp = (sbyte*)(((nint)srcp) + sizeof(sbyte));
        }
		while(num != 0);
    }

	/// <summary>
	/// Returns 1 for null, for an empty string or for spaces only; tabs count as non-blank.
	/// </summary>
	internal static unsafe int IsBlankString(sbyte *str) {
		if(str == null)
		{
			return 1;
		}
		if(str[0] == ' ')
		{
			do
			{
                str = (sbyte*) (((nint)str) + sizeof(sbyte));
			}
			while((str[0] == ' '));
		}
		return (str[0] == 0) ? 1 : 0;
	}

	/// <summary>
	/// Copies the record numbers of entries start to stop-1 into recnoArray, masked with the value
	/// at offset 14, and appends a 0. The array needs stop - start + 1 slots. stop is clamped to
	/// the count at offset 2, and start &gt;= stop writes only the 0.
	/// </summary>
	internal unsafe static void CopyLeafRecords(CdxLeaf *c, uint* recnoArray, int start, int stop) {
		sbyte* numPtr;
		sbyte* numPtr2;
		uint num3;
		uint num;
		int num4;
		short num6 = *(short*)(((nint)c) + 2);
		if(stop > num6)
		{
			stop = num6;
		}
		if(start < stop)
		{
			num = (uint) (*(int*)(((nint)c) + 14));
			num4 = *((sbyte*)(((nint)c) + 23));
			numPtr2 =  ((sbyte*) (((nint)c) + ((num4 * start) + 24)));
			numPtr = (sbyte*) (((nint)c) + (((stop - 1) * num4) + 24));
			if(numPtr2 != numPtr)
			{
				do
				{
					*(int*)recnoArray = *(int*)numPtr2 & (int) num;
					numPtr2 =  ((sbyte*) (((nint)numPtr2) + num4));
					recnoArray =  ((uint*) (((nint)recnoArray) + sizeof(uint)));
				}
				while(numPtr2 != numPtr);
			}
			// The last entry is copied bytewise, and only up to the bytes left before the page's
			// 512-byte end; with 3-byte entries and the last one at offset 510, only 2 bytes are
			// read.
			int num7 = 4;
			int num8 = (int) (((nint) c) - ((nint) numPtr)) + 0x200;
			if(num8 < 4)
			{
				num7 = num8;
			}
			
			num3 = (uint) num7;
			void* numPtr3 = numPtr;
			if(num7 != 0)
			{
				int destpOfs = (int) (((nint) recnoArray) - ((nint) numPtr));
				do
				{
					num3--;
					*((byte*) (destpOfs + ((nint) numPtr3))) = *((byte*) numPtr3);
					numPtr3 = ((sbyte*) (((nint)numPtr3) + sizeof(sbyte)));
				}
				while(num3 != 0);
			}
			*(int*)recnoArray = *(int*)recnoArray & (int) num;
			recnoArray =  ((uint *) (((nint)recnoArray) + sizeof(uint)));
		}
		*(int*)recnoArray = 0;
	}

	/// <summary>
	/// If field 40 equals 0x12, State.StringCompare is used; otherwise bytes are compared unsigned.
	/// Keys "AB" and "AC" with len 2 give 'B' - 'C' = -1, and len 0 gives 0.
	/// </summary>
	internal unsafe static int CompareKeys(Btree *c, void* p1, void* p2, uint len)
	{
		uint num;
		void* numPtr;
		int num2;
		if(*(int*)(((nint) c) + 40) == 0x12)
		{
			num2 = State.StringCompare((byte*) p1, (byte*) p2, len);
		}
		else
		{
			numPtr = p1;
			if(len == 0)
			{
				num2 = 0;
			}
			else
			{
				num = len - 1;
				if(num != 0)
				{
					while(*((byte*) numPtr) == *((byte*) p2))
					{
						p2 = (void*)(((nint)p2) + sizeof(sbyte));
                        numPtr = (void*)(((nint)numPtr) + sizeof(sbyte));
                        num--;
						if(num == 0)
						{
							break;
						}
					}
				}
				num2 = ((int) *((byte*) numPtr)) - ((int) *((byte*) p2));
			}
		}
		return num2;
	}

	/// <summary>
	/// Climbs the 8-byte PagePos entries, storing newPage into the entry below each level. A level
	/// with page 0 gets a fresh empty page from the Cdx at c+8, and the entry above it is zeroed
	/// for the next round. The value returned into newPage decides whether to climb again, and zero
	/// stops.
	/// </summary>
	internal static unsafe void PropagateSplit(CdxTag* c, PagePos* pp, sbyte* keyAbove, int newPage)
	{
		if(newPage != 0)
		{
			do
			{
				*((int*)(((nint)pp) - 8)) = newPage;
				CdxPageBase *nodep;
				int page;
				int num;
				int num2;
				nint num4;
                void* tPage;
				int num5 = *(int*)pp;
				if(num5 != 0)
				{
					num = num5;
					num4 = new IntPtr(*(int*)(((nint)c) + 4));
                    BufferFile bufferFile = (BufferFile)((GCHandle) num4).Target;
                    num2 = num;
                    tPage = bufferFile.readpUpdate(num2);
				}
				else
				{
					*((int*)(((nint)pp) + 8)) = 0;
					page = GetEffectiveLength((Cdx*)(*(int*)(((nint)c) + 8)));
					*((int*)pp) = page;
					num = page;
					nodep = (CdxPageBase *) LoadPage((Cdx*)(*(int*)(((nint)c) + 8)), num);
					*((short*)nodep) = 0;
					*((short*) (((nint)nodep) + 2)) = 0;
					*((int*) (((nint)nodep) + 8)) = -1;
					*((int*) (((nint)nodep) + 4)) = -1;
					tPage = nodep;
				}
				newPage = ut((CdxPage *) tPage, c, keyAbove, *(int*)pp);
				pp =  ((PagePos *) (((nint)pp) + 8));
			}
			while(newPage != 0);
		}
	}

	/// <summary>
	/// Counts matching leading bytes, capped at keyLen; "ABCD" and "ABXD" give 2.
	/// </summary>
	internal static unsafe int CountCommonPrefix(sbyte *keyp, sbyte *prevKeyp, int keyLen)
	{
		sbyte *numPtr1;
		int num = 0;
		if(0 < keyLen)
		{
			numPtr1 = prevKeyp;
			while(numPtr1[(keyp - prevKeyp)] == numPtr1[0])
			{
				num++;
				numPtr1 =  ((sbyte*) (((nint)numPtr1) + sizeof(sbyte)));
				if(num >= keyLen)
				{
					break;
				}
			}
		}
		return num;
	}

}
