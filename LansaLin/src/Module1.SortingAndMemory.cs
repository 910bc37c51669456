/*
 * Sorts fixed-size records held in native buffers, and manages the native memory, GC handles and
 * byte helpers that the sort uses. SortRecords builds an identity index array and sorts it with
 * QuickSortRange, which takes pivots from MedianOfThree and compares records through mo using the
 * two base pointers at sort offsets 8 and 12. ReorderByIndexArray then moves the records into that
 * order, and FlushSortBuffer is called. Stream entries are 36 bytes each and sit either in one
 * flat array or, when the byte at sort offset 20 is non-zero, in parts reached through a table
 * with the per-part count at offset 4 and part pointers from offset 8. ReleaseSortResources frees
 * what a sort allocated; the remaining routines copy and compare bytes, convert strings to native
 * form, access GCHandle slots, count lock scopes and wrap bitmap operations.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Diagnostics;
using System.Security;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using LansaLin;
using LansaLin.DBFCDX_Internal;

internal unsafe partial class Module1{

	// Sorting

	internal static bool CompareStreamKeys(Sort* sort, uint uiStream1, uint uiStream2){
		// A non-zero byte here means stream entries are split into parts; AllocateStreamPart and
		// ReleaseSortResources test the same flag.
		byte partitioned = *((byte*)sort + 20);
		byte* streams = *(byte**)((byte*)sort + 22);
		byte* first;
		byte* second;
		if (partitioned != 0) {
			uint perPart = *(uint*)(streams + 4);
			// In the part table the entries-per-part count sits at offset 4 and part pointers
			// start at offset 8, e.g. perPart 100 and stream 250 give part pointer 2 and entry 50,
			// which is byte offset 1800 in that part.
			first = *(byte**)(streams + 8 + uiStream1 / perPart * 4) + uiStream1 % perPart * 36;
			second = *(byte**)(streams + 8 + uiStream2 / perPart * 4) + uiStream2 % perPart * 36;
		} else {
			first = streams + uiStream1 * 36;
			second = streams + uiStream2 * 36;
		}
		// Each key address is the entry's buffer pointer at offset 16 plus its offset at 24; both
		// addresses are stored in the sort's two base-pointer slots and also passed to mo.
		byte* firstKey = *(byte**)(first + 16) + *(uint*)(first + 24);
		*(byte**)((byte*)sort + 8) = firstKey;
		byte* secondKey = *(byte**)(second + 16) + *(uint*)(second + 24);
		*(byte**)((byte*)sort + 12) = secondKey;
		return mo(sort, firstKey, secondKey);
	}

	internal static void FreeStreamBuffers(Sort* sort, STREAMINFO* lpStreamInfo){
		// Each pointer is set to null after it is freed, so a repeated call does nothing.
		void* buffer = *(void**)((byte*)lpStreamInfo + 8);
		if (buffer != null) {
			Helpers.FreeNative(buffer);
			*(void**)((byte*)lpStreamInfo + 8) = null;
		}
		void* keys = *(void**)((byte*)lpStreamInfo + 16);
		if (keys != null) {
			Helpers.FreeNative(keys);
			*(void**)((byte*)lpStreamInfo + 16) = null;
		}
	}

	// Moves the records in lpbBuffer into the order given by lpuiOrder, using lpbTemp as scratch space.
	internal static void ReorderByIndexArray(Sort* sort, byte* lpbBuffer, uint uiCount, uint uiSize, uint* lpuiOrder, byte* lpbTemp){
		// With fewer than two records nothing moves.
		if (uiCount >= 2) {
			// The first pass walks each cycle and turns lpuiOrder from position-to-record into its
			// inverse, record-to-target-position; bit 0x8000 marks entries already rewritten, so
			// every index must stay below 0x8000. E.g. [1,2,0] becomes [2,0,1].
			for (uint start = 0; start < uiCount; start++) {
				uint previous = start;
				uint current = lpuiOrder[start];
				if ((current & 0x8000) == 0) {
					uint next;
					do {
						next = lpuiOrder[current];
						lpuiOrder[current] = previous | 0x8000;
						previous = current;
						current = next;
					} while ((next & 0x8000) == 0);
				}
			}
			// Clears the marks so that only the inverse indices remain.
			for (uint index = 0; index < uiCount; index++) {
				lpuiOrder[index] &= ~0x8000u;
			}
			// lpuiOrder[position] names the slot where the record now at position belongs; that
			// record is swapped in through lpbTemp, the slot is marked done, and position takes
			// over its target until it holds its own record. With [2,0,1], two swaps give records
			// 1,2,0.
			uint position = 0;
			byte* target = lpbBuffer;
			while (position < uiCount) {
				uint source = lpuiOrder[position];
				if (source != position) {
					byte* sourceRecord = lpbBuffer + source * uiSize;
					CopyMemoryForward(lpbTemp, sourceRecord, uiSize);
					uint following = lpuiOrder[source];
					CopyMemoryForward(sourceRecord, target, uiSize);
					lpuiOrder[source] = source;
					CopyMemoryForward(target, lpbTemp, uiSize);
					lpuiOrder[position] = following;
				} else {
					position++;
					target += uiSize;
				}
			}
		}
	}

	/// <summary>
	/// Three compare-and-swap steps run on the index array only, never on the records, and swap a
	/// pair whenever mo returns false for it; the value left at uiB becomes the pivot. Each record
	/// address is a base pointer plus the record size at offset 16 times the index.
	/// </summary>
	internal static uint MedianOfThree(Sort* sort, uint uiA, uint uiB, uint uiC, uint* lpuiArray){
		uint swap;
		int size = *(int*)((byte*)sort + 16);
		if (!mo(sort, *(byte**)((byte*)sort + 8) + size * (int)lpuiArray[uiA], *(byte**)((byte*)sort + 12) + size * (int)lpuiArray[uiB])) {
			swap = lpuiArray[uiA];
			lpuiArray[uiA] = lpuiArray[uiB];
			lpuiArray[uiB] = swap;
		}
		size = *(int*)((byte*)sort + 16);
		if (!mo(sort, *(byte**)((byte*)sort + 8) + size * (int)lpuiArray[uiB], *(byte**)((byte*)sort + 12) + (int)lpuiArray[uiC] * size)) {
			swap = lpuiArray[uiB];
			lpuiArray[uiB] = lpuiArray[uiC];
			lpuiArray[uiC] = swap;
		}
		size = *(int*)((byte*)sort + 16);
		if (!mo(sort, *(byte**)((byte*)sort + 8) + size * (int)lpuiArray[uiA], *(byte**)((byte*)sort + 12) + size * (int)lpuiArray[uiB])) {
			swap = lpuiArray[uiA];
			lpuiArray[uiA] = lpuiArray[uiB];
			lpuiArray[uiB] = swap;
		}
		return uiB;
	}

	/// <summary>
	/// Sorts lpuiArray[iLeft..iRight] iteratively using a stack of 8-byte (low, high) pairs in
	/// lpStack; slot 0 is unused and top counts the pushed pairs, so the loop ends when top falls
	/// back to 0.
	/// </summary>
	internal static void QuickSortRange(Sort* sort, uint* lpuiArray, int iLeft, int iRight, SSTACK* lpStack){
		if (iLeft < iRight) {
			uint top = 1;
			*(int*)((byte*)lpStack + 8) = iLeft;
			*(int*)((byte*)lpStack + 12) = iRight;
			do {
				uint* entry = (uint*)((byte*)lpStack + top * 8);
				uint low = entry[0];
				uint high = entry[1];
				top--;
				while (low < high) {
					// Ranges spanning fewer than 7 steps (at most 7 indices) go to mc and are not
					// partitioned.
					if (high - low < 7) {
						mc(sort, lpuiArray, low, high);
						break;
					}
					// A true result from mb ends work on this range.
					if (mb(sort, lpuiArray, low, high)) {
						break;
					}
					uint lowScan = low;
					uint highScan = high;
					uint pivot = lpuiArray[MedianOfThree(sort, low, (high + low) >> 1, high, lpuiArray)];
					// Each scan stops on the pivot value itself, which bounds it, or when mo
					// returns false for the element and the pivot; the indices where the scans
					// cross split the range.
					do {
						while (lpuiArray[lowScan] != pivot) {
							int size = *(int*)((byte*)sort + 16);
							if (!mo(sort, *(byte**)((byte*)sort + 8) + (int)lpuiArray[lowScan] * size, *(byte**)((byte*)sort + 12) + size * (int)pivot)) {
								break;
							}
							lowScan++;
						}
						while (lpuiArray[highScan] != pivot) {
							int size = *(int*)((byte*)sort + 16);
							if (!mo(sort, *(byte**)((byte*)sort + 8) + size * (int)pivot, *(byte**)((byte*)sort + 12) + (int)lpuiArray[highScan] * size)) {
								break;
							}
							highScan--;
						}
						if (lowScan > highScan) {
							break;
						}
						uint swap = lpuiArray[lowScan];
						lpuiArray[lowScan] = lpuiArray[highScan];
						lpuiArray[highScan] = swap;
						lowScan++;
						highScan--;
					} while (lowScan <= highScan);
					// The larger side is pushed and the loop carries on with the smaller one,
					// which keeps the stack to about log2(n) pairs; e.g. with sides of 10 and 90
					// indices, the 90 go on the stack.
					if (highScan - low < high - lowScan) {
						if (lowScan < high) {
							top++;
							entry = (uint*)((byte*)lpStack + top * 8);
							entry[0] = lowScan;
							entry[1] = high;
						}
						high = highScan;
					} else {
						if (low < highScan) {
							top++;
							entry = (uint*)((byte*)lpStack + top * 8);
							entry[0] = low;
							entry[1] = highScan;
						}
						low = lowScan;
					}
				}
			} while (top != 0);
		}
	}

	/// <summary>
	/// Returns false only when the index array cannot be allocated; otherwise it sorts the records
	/// of the current stream in place and flushes them.
	/// </summary>
	internal static bool SortRecords(Sort* sort, SORTINFO* lpSortInfo){
		bool result = true;
		byte* stream = *(byte**)((byte*)lpSortInfo + 66);
		// The index array takes 4 bytes per record, with the record count read from stream offset
		// 4.
		uint* order = (uint*)Helpers.AllocNative(*(uint*)(stream + 4) << 2);
		if (order == null) {
			result = false;
		} else {
			*(int*)((byte*)sort + 16) = *(int*)lpSortInfo;
			*(int*)((byte*)sort + 4) = *(int*)((byte*)lpSortInfo + 12);
			*(int*)sort = *(int*)((byte*)lpSortInfo + 16);
			*(byte**)((byte*)sort + 8) = *(byte**)(stream + 8);
			*(byte**)((byte*)sort + 12) = *(byte**)(stream + 8);
			// Both base pointers point to the same record buffer, so each comparison picks two
			// records from one buffer; the index array starts as the identity.
			for (uint index = 0; index < *(uint*)(stream + 4); index++) {
				order[index] = index;
			}
			// The count is read as an int, so an empty stream gives iRight -1 and QuickSortRange
			// does nothing.
			QuickSortRange(sort, order, 0, *(int*)(stream + 4) - 1, *(SSTACK**)((byte*)lpSortInfo + 32));
			// The scratch buffer at lpSortInfo offset 36 must hold at least one record of the size
			// stored at sort offset 16.
			ReorderByIndexArray(sort, *(byte**)((byte*)sort + 8), *(uint*)(stream + 4), *(uint*)((byte*)sort + 16), order, *(byte**)((byte*)lpSortInfo + 36));
			Helpers.FreeNative((void*)order);
			FlushSortBuffer(sort, lpSortInfo, *(uint*)((byte*)lpSortInfo + 8));
		}
		return result;
	}

	/// <summary>
	/// Returns false when the used-stream count at offset 62 already equals the limit at offset 58;
	/// otherwise it claims the next entry and gives it a buffer.
	/// </summary>
	internal static bool AllocateStreamPart(Sort* sort, SORTINFO* lpSortInfo){
		uint used = *(uint*)((byte*)lpSortInfo + 62);
		if ((int)used == *(int*)((byte*)lpSortInfo + 58)) {
			return false;
		}
		uint memory = *(uint*)((byte*)lpSortInfo + 8);
		uint recordSize = *(uint*)lpSortInfo;
		// Kilobytes still needed are the total at offset 4 minus the count at offset 24, times the
		// record size, rounded up; e.g. 100 records of 16 bytes need 2.
		uint neededKb = ((uint)(*(int*)((byte*)lpSortInfo + 4) - *(int*)((byte*)lpSortInfo + 24)) * recordSize + 1023) >> 10;
		// A share of memory/(recordSize/4+1) is held back, the rest is clamped to 4..63 and then
		// capped at what is needed; e.g. memory 200 with record size 16 holds back 40, clamps 160
		// to 63, and the need of 2 gives 2.
		uint divisor = (recordSize >> 2) + 1;
		uint reserved = memory / divisor;
		uint available = memory - reserved;
		uint kilobytes;
		if (available < 4) {
			kilobytes = 4;
		} else {
			kilobytes = available > 63 ? 63u : available;
		}
		if (kilobytes > neededKb) {
			kilobytes = neededKb;
		}
		// The entry is then given its record capacity (2 KB / 16 bytes = 128 records), its KB size
		// and a buffer of at least 1 KB; the KB are added to the total at offset 28 and the entry
		// becomes the current stream at offset 66.
		byte* stream;
		if (*((byte*)sort + 20) != 0) {
			byte* partTable = *(byte**)((byte*)lpSortInfo + 54);
			uint perPart = *(uint*)(partTable + 4);
			stream = *(byte**)(partTable + 8 + used / perPart * 4) + used % perPart * 36;
		} else {
			stream = *(byte**)((byte*)lpSortInfo + 54) + used * 36;
		}
		*(uint*)((byte*)lpSortInfo + 62) = used + 1;
		*(uint*)stream = kilobytes * 1024 / recordSize;
		*(uint*)(stream + 12) = kilobytes;
		*(void**)(stream + 8) = Helpers.AllocNative((1u > kilobytes ? 1u : kilobytes) * 1024);
		*(uint*)((byte*)lpSortInfo + 28) += kilobytes;
		*(byte**)((byte*)lpSortInfo + 66) = stream;
		return true;
	}

	/// <summary>
	/// Always returns true.
	/// </summary>
	internal static bool ReleaseSortResources(Sort* sort, SORTINFO* lpSortInfo){
		// A non-zero byte at offset 40 marks a work file: the stream held by the handle at offset
		// 46 is closed before the file named by the handle at offset 42 is deleted.
		if (*((byte*)lpSortInfo + 40) != 0) {
			GCHandle streamHandle = (GCHandle)new IntPtr(*(int*)((byte*)lpSortInfo + 46));
			((Stream)streamHandle.Target).Close();
			GCHandle nameHandle = (GCHandle)new IntPtr(*(int*)((byte*)lpSortInfo + 42));
			File.Delete((string)nameHandle.Target);
		}
		// Frees the buffers of every stream entry that was claimed, using the count at offset 62.
		for (uint index = 0; index < *(uint*)((byte*)lpSortInfo + 62); index++) {
			byte* stream;
			if (*((byte*)sort + 20) != 0) {
				byte* partTable = *(byte**)((byte*)lpSortInfo + 54);
				uint perPart = *(uint*)(partTable + 4);
				stream = *(byte**)(partTable + 8 + index / perPart * 4) + index % perPart * 36;
			} else {
				stream = *(byte**)((byte*)lpSortInfo + 54) + index * 36;
			}
			void* buffer = *(void**)(stream + 8);
			if (buffer != null) {
				Helpers.FreeNative(buffer);
			}
			void* keys = *(void**)(stream + 16);
			if (keys != null) {
				Helpers.FreeNative(keys);
			}
		}
		// In the partitioned layout, each part (count at table offset 0) is freed first, then the
		// table.
		if (*((byte*)sort + 20) != 0) {
			byte* partTable = *(byte**)((byte*)lpSortInfo + 54);
			uint partCount = *(uint*)partTable;
			void** part = (void**)(partTable + 8);
			for (uint remaining = partCount; remaining > 0; remaining--) {
				Helpers.FreeNative(*part);
				part++;
			}
			Helpers.FreeNative((void*)partTable);
		} else {
			Helpers.FreeNative(*(void**)((byte*)lpSortInfo + 54));
		}
		Helpers.FreeNative(*(void**)((byte*)lpSortInfo + 36));
		Helpers.FreeNative(*(void**)((byte*)lpSortInfo + 32));
		Helpers.FreeNative(*(void**)((byte*)lpSortInfo + 16));
		// Sort offset 38 is set to null after freeing; the GCHandle at offset 46 is not freed,
		// only its target is cleared.
		Helpers.FreeNative(*(void**)((byte*)sort + 38));
		*(void**)((byte*)sort + 38) = null;
		GCHandle sortHandle = (GCHandle)new IntPtr(*(int*)((byte*)sort + 46));
		sortHandle.Target = null;
		return true;
	}

	internal static void* AllocateBytes(Sort* sort, uint uiBytes){
		return Helpers.AllocNative(uiBytes);
	}

	/// <summary>
	/// Uses the partitioned layout only, so the table must be split into parts.
	/// </summary>
	internal static STREAMINFO* GetStreamInfoAt(Sort* sort, STREAMINFO* lpsi, uint uiIndex){
		uint perPart = *(uint*)((byte*)lpsi + 4);
		return (STREAMINFO*)(*(byte**)((byte*)lpsi + 8 + uiIndex / perPart * 4) + uiIndex % perPart * 36);
	}

	internal static void CopyStreamRecords(Sort* sort, STREAMINFO* lpsiBase, uint uiTo, uint uiFrom, uint uiNumber){
		// Unsigned wraparound lets the offset work in both directions: uiTo 2 and uiFrom 5 give an
		// offset of 2^32-3, and 5 plus that wraps to 2. Entries are copied one at a time, starting
		// at the lowest index.
		uint offset = uiTo - uiFrom;
		uint index = uiFrom;
		for (uint remaining = uiNumber; remaining > 0; remaining--, index++) {
			CopyMemoryForward(GetStreamInfoAt(sort, lpsiBase, index + offset), GetStreamInfoAt(sort, lpsiBase, index), 36);
		}
	}

	// GCRoot manipulation

	// Here   o is supported to be a GCroot
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static RecnoHandleSlot* StoreStringInHandle(RecnoHandleSlot *o, string t){
	    // The slot holds the handle value as a 32-bit int; only the handle's target changes, while
	    // the handle stays allocated.
	    IntPtr Target2 = new IntPtr( *(int*)o );
	    System.Runtime.InteropServices.GCHandle handle2 = (System.Runtime.InteropServices.GCHandle)Target2;
	    handle2.Target = t;
		return o;
	}
	[SecuritySafeCritical]
	internal static string GetStringFromHandle(RecnoHandleSlot* o){
    IntPtr Target2 = new IntPtr( *(int*)o );
    System.Runtime.InteropServices.GCHandle handle2 = (System.Runtime.InteropServices.GCHandle)Target2;
		return (string) handle2.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static SortHandleSlot* StoreStreamWrapperInHandle(SortHandleSlot* o, FileStreamWrapper t){
	    // Uses the same slot scheme as StoreStringInHandle, with a FileStreamWrapper as the
	    // target.
	    IntPtr Target2 = new IntPtr( *(int*)o );
	    System.Runtime.InteropServices.GCHandle handle2 = (System.Runtime.InteropServices.GCHandle)Target2;
	    handle2.Target = t;
		return o;
	}
	[SecuritySafeCritical]
	internal static FileStreamWrapper GetStreamWrapperFromHandle(SortHandleSlot* o){
    IntPtr Target2 = new IntPtr( *(int*)o );
    System.Runtime.InteropServices.GCHandle handle2 = (System.Runtime.InteropServices.GCHandle)Target2;
		return (FileStreamWrapper) handle2.Target;
	}

	// Memory helpers

	internal static int CompareMemoryBytes(void* buf1, void* buf2, uint count){
		// Returns the difference of the first unequal bytes, or of the last bytes when all earlier
		// ones match, and 0 for a zero count; e.g. "ab" against "ac" gives -1.
		if (count == 0) {
			return 0;
		}
		byte* first = (byte*)buf1;
		byte* second = (byte*)buf2;
		// Decrementing first makes the loop stop on the last byte without reading past it.
		count--;
		while (count != 0 && *first == *second) {
			first++;
			second++;
			count--;
		}
		return *first - *second;
	}

	internal static void* MoveMemoryOverlapping(void* dst, void* src, uint count){
		void* result = dst;
		byte* to = (byte*)dst;
		byte* from = (byte*)src;
		// When dst starts inside [src, src+count), copying backwards keeps unread source bytes
		// intact; otherwise a forward copy is enough.
		if (to > from && to < from + count) {
			to += count - 1;
			from += count - 1;
			while (count != 0) {
				count--;
				*to-- = *from--;
			}
		} else {
			while (count != 0) {
				count--;
				*to++ = *from++;
			}
		}
		return result;
	}

	/// <summary>
	/// Copies bytes forward with no overlap handling; overlapping ranges need
	/// MoveMemoryOverlapping.
	/// </summary>
	internal static void* CopyMemoryForward(void* dst, void* src, uint count){
		byte* to = (byte*)dst;
		byte* from = (byte*)src;
		while (count != 0) {
			count--;
			*to++ = *from++;
		}
		return dst;
	}

	/// <summary>
	/// Each of these initializers stores one attribute enum value in a static field.
	/// </summary>
	internal static void InitYesNoMaybeYes(){
		YesNoMaybeYes = vc_attributes.YesNoMaybe.Yes;
	}
	internal static void InitYesNoMaybeNo(){
		YesNoMaybeNo = vc_attributes.YesNoMaybe.No;
	}
	internal static void InitYesNoMaybeMaybe(){
		YesNoMaybeMaybe = vc_attributes.YesNoMaybe.Maybe;
	}
	internal static void InitAccessTypeNoAccess(){
		AccessTypeNoAccess = vc_attributes.AccessType.NoAccess;
	}
	internal static void InitAccessTypeRead(){
		AccessTypeRead = vc_attributes.AccessType.Read;
	}
	internal static void InitAccessTypeWrite(){
		AccessTypeWrite = vc_attributes.AccessType.Write;
	}
	internal static void InitAccessTypeReadWrite(){
		AccessTypeReadWrite = vc_attributes.AccessType.ReadWrite;
	}
	/// <summary>
	/// Compares bytes as unsigned values until they differ or dst reaches its zero terminator, then
	/// folds the difference to -1, 0 or 1.
	/// </summary>
	internal static int CompareOrdinalStrings(sbyte *src, sbyte *dst){
		byte current = *(byte*)dst;
		var ret=*(byte*)src-current;
		while(ret==0 && current!=0){ // the characters so far are the same
			src++;
			dst++;
			current = *(byte*)dst;
			ret = *(byte*)src-current;
		}

		if(ret<0) ret=(int) (-1);
		else if(ret>0) ret=1;
		return( ret );
	}
	// returns the address dest + len
	internal static void* CopyBytesReturnEnd( void *dest, void *src, uint len){
		byte* from = (byte*)src;
		byte* to = (byte*)dest;
		uint count=len;
		while(count != 0) {
			--count;
			*to++ = *from++;
		}
		// Returning the end pointer lets successive calls fill one buffer piece by piece.
		return (byte*)dest + len;
	}
	internal static byte[] GetZeroTerminatedBytes(string s, Encoding e ){

		// A null string yields a lone terminator; otherwise the array holds the encoded bytes plus
		// one zero byte.
		if( s ==(string) null) return( new byte[]{ 0x00 } );
		var l=e.GetByteCount(s)+1;
		var ret = new byte[ l ];
		e.GetBytes(s, 0, s.Length, ret, 0);
		ret[l-1]=0;
		return(ret);

	}
	/// <summary>
	/// Copies at most maxLen encoded bytes, never the terminator, and returns how many it copied; a
	/// null string copies nothing and returns maxLen unchanged.
	/// </summary>
	internal static uint CopyStringToBuffer(string s, sbyte*dest, uint maxLen, Encoding e){

		if( s !=(string) null){
			var psz=Module1.GetZeroTerminatedBytes(s, e);
			var l=psz.Length-1;
			if(maxLen>(uint) l)maxLen=(uint)l;
			var dst=new IntPtr((void*)dest);
			Marshal.Copy( psz, 0, dst, (int) maxLen);
		}
		return maxLen;
	}
	internal static void FreeAutoPsz( AutoPSZ* hp ){
		// The stored pointer is not cleared after it is freed.
		void* p=*(void**)hp;
		if( p != null ) {
			Helpers.FreeNative( p );
		}
	}
	internal static sbyte* ToNativeString( object o){
		sbyte * ret=(sbyte*)0;
		// Only objects whose exact type is string are converted, using Encoding.Default; anything
		// else, null included, yields a null pointer.
		if(o != null && o.GetType()==typeof( string )) ret=Module1.ToNativeString( (string) o, Encoding.Default);
		return ret;
	}

	// Warning ! this function will allocate the memory !
	internal static sbyte *ToNativeString(string s, Encoding e){
		// A null string still gets a one-byte empty string, and the caller owns the block.
		sbyte *pStr;
		if( s ==(string) null) {
			pStr = ( sbyte * )Helpers.AllocNative(1);
			* pStr = ( sbyte ) 0;
		}else{
			var toPsz=Module1.GetZeroTerminatedBytes(s,e);
			int iLen = (int) toPsz.Length;
			pStr = ( sbyte * ) Helpers.AllocNative((uint) iLen );
			var dst=new IntPtr((void*)pStr);
			Marshal.Copy( toPsz, 0, dst, iLen );
		}
		return pStr;
	}

	/// <summary>
	/// The counter at offset 148 of the bag reached through offset 8 counts nested entries, but
	/// only when its offset 12 is non-zero and offset 152 is zero; AcquireWriteLock runs only on
	/// the step from 0 to 1, so nested calls return 0.
	/// </summary>
	internal static int EnterOrderScope( Order *pOrdParm ){
		var pxip = *(OrderBagBase **)((byte*)pOrdParm + 8);
		var ret=0;
		var ulOrder = *(int*)((byte*)pOrdParm + 64);

		if (( *(int*)((byte*)pxip + 12) != 0) && ( *(int*)((byte*)pxip + 152) == 0)){
			*(int*)((byte*)pxip + 148) = *(int*)((byte*)pxip + 148) + 1;
			if ( *(int*)((byte*)pxip + 148) == 1) ret=AcquireWriteLock((Cdx *)pxip, ulOrder);
		}
		return ret;
	}

	internal static void FreeNativeMemory( void* p ){
		Helpers.FreeNative(p);
	}

	/// <summary>
	/// Counts entries the same way as EnterOrderScope, reaching the bag through a CdxTag.
	/// </summary>
	internal static int EnterTagScope(CdxTag *pTag){
		var pxip = *(OrderBagBase **)((byte*)pTag + 8);
		var ret=0;
		var ulOrder = *(int*)((byte*)pTag + 64);

		if (( *(int*)((byte*)pxip + 12) != 0) && ( *(int*)((byte*)pxip + 152) == 0)){
			*(int*)((byte*)pxip + 148) = *(int*)((byte*)pxip + 148) + 1;
			if ( *(int*)((byte*)pxip + 148) == 1) ret=AcquireWriteLock((Cdx *)pxip, ulOrder);
		}
		return ret;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void FreeGcHandle(GcHandleRef* handleRef){
	    // The handle is freed and the slot zeroed, so the slot no longer names a handle.
	    IntPtr Target = new IntPtr( *(int*)handleRef );
	    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)Target;
		handle.Free();
		*(int*)handleRef=0;
	}
	
	/// <summary>
	/// Rounds down to a 1024-byte boundary; e.g. 2500 gives 2048, and GetPageOffset gives 452.
	/// </summary>
	internal static int GetPageBase( int ofs ){
		return( ofs & ~1023 );
	}
	
	internal static int GetPageOffset( int ofs){
		return( ofs & 1023 );
	}

	/// <summary>
	/// No second bitmap is passed, and the per-byte step is InvertBitMap.
	/// </summary>
	internal static void ClearBits( BitMapArray* c, uint bits){
		nw( c, null, bits, &InvertBitMap );
	}

	internal static void CopyBits( BitMapArray* c, BitMapArray* mp, uint bits){
		nw( c, mp, bits, &AndNotBitMapBytes );
	}

	/// <summary>
	/// UnionBits and UnionBitsInPlace make the same call with XorBitMapBytes.
	/// </summary>
	internal static void UnionBits(BitMapArray* bma1, BitMapArray* bma2, uint bits){
		nw( bma1, bma2, bits, &XorBitMapBytes );
	}

	internal static void UnionBitsInPlace( BitMapArray* c, BitMapArray* bma, uint bits){
		nw( c, bma, bits, &XorBitMapBytes );
	}

	/// <summary>
	/// The per-byte step passed to nw is OrBitMapBytes.
	/// </summary>
	internal static void IntersectBits(BitMapArray* bma1, BitMapArray* bma2, uint bits){
		nw( bma1, bma2, bits, &OrBitMapBytes );
	}
}
