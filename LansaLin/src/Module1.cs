/*
 * Holds pinned static state and native imports for a record sort that spills runs to a temporary
 * file, plus the callbacks that drive it. FlushSortBuffer closes out an in-memory run: it totals
 * the run's record count and, once the temp-file flag is set (CreateSortTempFile sets it on
 * demand), writes the run's buffer to the file at the current write offset, records that offset in
 * the run's entry and frees the buffer. ReadSortRecord later steps through a run one record at a
 * time. It refills the run's read buffer in 1024-aligned blocks, either from a memory buffer that
 * is still held or from the temp file at the recorded offset. Both read and write the SORTINFO and
 * STREAMINFO blocks through fixed byte offsets, so those layouts must match on every side.
 * ComputeSortBufferSize derives a clamped value from an available amount and the record size.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using LansaLin.DBFCDX_Internal;

internal partial class Module1
{
    /// <summary>
    /// FixedAddressValueType gives each of these statics one fixed address for the life of the
    /// process, so native pointers taken to them stay valid; every field down to the imports
    /// carries it.
    /// </summary>
    [FixedAddressValueType]
    internal static vc_attributes.AccessType AccessTypeWrite;

    [FixedAddressValueType]
    internal static vc_attributes.AccessType AccessTypeNoAccess;

    [FixedAddressValueType]
    internal static vc_attributes.AccessType AccessTypeReadWrite;

    [FixedAddressValueType]
    internal static vc_attributes.YesNoMaybe YesNoMaybeYes;

    [FixedAddressValueType]
    internal static vc_attributes.YesNoMaybe YesNoMaybeMaybe;

    [FixedAddressValueType]
    internal static vc_attributes.AccessType AccessTypeRead;

    [FixedAddressValueType]
    internal static sbyte SignedFlagCi;

    [FixedAddressValueType]
    internal static SortContext SortContextCj;

    [FixedAddressValueType]
    internal static BufferChain BufferChainCk;

    [FixedAddressValueType]
    internal static BufferChain BufferChainCl;

    [FixedAddressValueType]
    internal static int CountCm;

    [FixedAddressValueType]
    internal static vc_attributes.YesNoMaybe YesNoMaybeNo;

    [FixedAddressValueType]
    internal static StreamState StreamStateCt;

    [FixedAddressValueType]
    internal static uint OffsetCu;

    [FixedAddressValueType]
    internal static int CountCv;

    [FixedAddressValueType]
    internal static uint LastStamp;

    [FixedAddressValueType]
    internal static int StampStep;

    [FixedAddressValueType]
    internal static int StampCountdown;

    [FixedAddressValueType]
    internal static unsafe Cdx* CdxNodePointer;

    [FixedAddressValueType]
    internal static NewBtreeDesc NewBtreeDescriptor;

    [FixedAddressValueType]
    internal static CachedDefault DefaultSlot;

    [FixedAddressValueType]
    internal static RecordLayout RecordLayoutDy;

    [FixedAddressValueType]
    internal static uint SizeDz;

    [FixedAddressValueType]
    internal static KeyBuffer KeyBufferEa;

    [FixedAddressValueType]
    internal static unsafe void* RawBufferPointer;

    [FixedAddressValueType]
    internal static int CountEf;

    [FixedAddressValueType]
    internal static int CountEg;

    [FixedAddressValueType]
    internal static ObjectHandleSlot SortRecordEi;

    [FixedAddressValueType]
    internal static TempFileState TempFileStateEm;

    [FixedAddressValueType]
    internal static int CompareResult;

    [FixedAddressValueType]
    internal static int CountEs;

    [FixedAddressValueType]
    internal static SortWorkArea SortWorkAreaEu;

    [FixedAddressValueType]
    internal static int CountEv;

    [FixedAddressValueType]
    internal static int CountEx;

    [FixedAddressValueType]
    internal static MergeState MergeStateEz;

    [FixedAddressValueType]
    internal static unsafe int* IntBufferPointer;

    [FixedAddressValueType]
    internal static PageBuffer PageBufferFb;

    [FixedAddressValueType]
    internal static SortCursor SortCursorFe;

    [FixedAddressValueType]
    internal static RunInfo RunInfoFg;

    [FixedAddressValueType]
    internal static SortIndex SortIndexFi;

    [FixedAddressValueType]
    internal static SortStatus SortStatusFk;

    [FixedAddressValueType]
    internal static KeyCompare KeyCompareFm;

    [FixedAddressValueType]
    internal static ScanState ScanStateFo;

    [FixedAddressValueType]
    internal static WriteState WriteStateFq;

    [FixedAddressValueType]
    internal static int CountFs;

    [FixedAddressValueType]
    internal static YYSTYPE ParserValueFu;

    [FixedAddressValueType]
    internal static YYSTYPE ParserValueFv;

    [FixedAddressValueType]
    internal static int CompileMode;

    [FixedAddressValueType]
    internal static unsafe ParseTree* ParseTreePointer;

    [FixedAddressValueType]
    internal static Heap HeapFz;

    [FixedAddressValueType]
    internal static ObjectHandleSlot SortRecordGd;

    [FixedAddressValueType]
    internal static int CompileFlag;

    [FixedAddressValueType]
    internal static int CountGl;

    [FixedAddressValueType]
    internal static int CountGm;

    [FixedAddressValueType]
    internal static int CountGn;

    [FixedAddressValueType]
    internal static unsafe sbyte* CharBufferPointer;

    [FixedAddressValueType]
    internal static ReadState ReadStateGp;

    [FixedAddressValueType]
    internal static SortCallbacks SortCallbacksGr;

    [FixedAddressValueType]
    internal static int CountGt;

    [FixedAddressValueType]
    internal static int CountHa;

    [FixedAddressValueType]
    internal static double RatioHd;

    [FixedAddressValueType]
    internal static vc_attributes.AccessType AccessTypeHe;

    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State ProgressStateHh;

    [FixedAddressValueType]
    internal static double RatioHk;

    [FixedAddressValueType]
    internal static vc_attributes.AccessType AccessTypeHl;

    [FixedAddressValueType]
    internal static vc_attributes.AccessType AccessTypeHn;

    [FixedAddressValueType]
    internal static bool FlagHp;

    [FixedAddressValueType]
    internal static vc_attributes.YesNoMaybe YesNoMaybeHr;

    [FixedAddressValueType]
    internal static vc_attributes.YesNoMaybe YesNoMaybeHv;

    [FixedAddressValueType]
    internal static vc_attributes.AccessType AccessTypeHx;

    [FixedAddressValueType]
    internal static vc_attributes.YesNoMaybe YesNoMaybeHy;

    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State ProgressStateHz;

    [FixedAddressValueType]
    internal static int CountIb;

    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State ProgressStateIe;

    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State ProgressStateIj;

    [FixedAddressValueType]
    internal static vc_attributes.AccessType AccessTypeIo;

    [FixedAddressValueType]
    internal static vc_attributes.AccessType AccessTypeIq;

    [FixedAddressValueType]
    internal static vc_attributes.AccessType AccessTypeIt;

    [FixedAddressValueType]
    internal static vc_attributes.YesNoMaybe YesNoMaybeIv;

    [FixedAddressValueType]
    internal static vc_attributes.YesNoMaybe YesNoMaybeIy;

    [FixedAddressValueType]
    internal static vc_attributes.AccessType AccessTypeIz;

    [FixedAddressValueType]
    internal static vc_attributes.YesNoMaybe YesNoMaybeJa;

    [FixedAddressValueType]
    internal static unsafe void* RawBufferPointerJc;

    [FixedAddressValueType]
    internal static int CountJd;

    [FixedAddressValueType]
    internal static vc_attributes.AccessType AccessTypeJg;

    [FixedAddressValueType]
    internal static vc_attributes.AccessType AccessTypeJh;

    [FixedAddressValueType]
    internal static vc_attributes.AccessType AccessTypeJj;

    [FixedAddressValueType]
    internal static vc_attributes.YesNoMaybe YesNoMaybeJl;

    [FixedAddressValueType]
    internal static vc_attributes.YesNoMaybe YesNoMaybeJo;

    [FixedAddressValueType]
    internal static vc_attributes.AccessType AccessTypeJp;

    [FixedAddressValueType]
    internal static vc_attributes.YesNoMaybe YesNoMaybeJq;

    [FixedAddressValueType]
    internal static vc_attributes.AccessType AccessTypeJu;

    [FixedAddressValueType]
    internal static vc_attributes.AccessType AccessTypeJv;

    [FixedAddressValueType]
    internal static vc_attributes.AccessType AccessTypeJx;

    [FixedAddressValueType]
    internal static vc_attributes.YesNoMaybe YesNoMaybeJz;

    [FixedAddressValueType]
    internal static vc_attributes.YesNoMaybe YesNoMaybeKc;

    [FixedAddressValueType]
    internal static vc_attributes.AccessType AccessTypeKd;

    [FixedAddressValueType]
    internal static vc_attributes.YesNoMaybe YesNoMaybeKe;

    [FixedAddressValueType]
    internal static vc_attributes.AccessType AccessTypeKi;

    [FixedAddressValueType]
    internal static vc_attributes.AccessType AccessTypeKj;

    [FixedAddressValueType]
    internal static vc_attributes.AccessType AccessTypeKl;

    [FixedAddressValueType]
    internal static vc_attributes.YesNoMaybe YesNoMaybeKn;

    [FixedAddressValueType]
    internal static vc_attributes.YesNoMaybe YesNoMaybeKq;

    [FixedAddressValueType]
    internal static vc_attributes.AccessType AccessTypeKr;

    [FixedAddressValueType]
    internal static vc_attributes.YesNoMaybe YesNoMaybeKs;

    [FixedAddressValueType]
    internal static vc_attributes.AccessType AccessTypeKw;

    [FixedAddressValueType]
    internal static vc_attributes.AccessType AccessTypeKx;

    [FixedAddressValueType]
    internal static vc_attributes.AccessType AccessTypeKz;

    [FixedAddressValueType]
    internal static vc_attributes.YesNoMaybe YesNoMaybeLb;

    [FixedAddressValueType]
    internal static vc_attributes.YesNoMaybe YesNoMaybeLe;

    [FixedAddressValueType]
    internal static vc_attributes.AccessType AccessTypeLf;

    [FixedAddressValueType]
    internal static vc_attributes.YesNoMaybe YesNoMaybeLg;

    /// <summary>
    /// The Win32 imports set SetLastError = true so Marshal.GetLastWin32Error reports why a call
    /// returned false; offsets and lengths are split into low and high 32-bit halves as the Win32
    /// signatures require.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "UnlockFile", SetLastError = true)]
    public static extern bool UnlockFile(IntPtr hFile, int dwFileOffsetLow, int dwFileOffsetHigh, int nNumberOfBytesToUnlockLow, int nNumberOfBytesToUnlockHigh);

    /// <summary>
    /// lpOfsHigh supplies the high half of the distance and receives the high half of the new
    /// position; the return value is the new low half.
    /// </summary>
    [DllImport("Kernel32.dll", EntryPoint = "SetFilePointer", SetLastError = true)]
    public static extern unsafe int SetFilePointer(IntPtr hFile, int lOfsLow, int* lpOfsHigh, int Origin);

    /// <summary>
    /// lpOverlapped is typed as int, so 0 stands for a null OVERLAPPED pointer and the write runs
    /// synchronously; the count written comes back through lpNumberOfBytesWritten.
    /// </summary>
    [DllImport("Kernel32.dll", EntryPoint = "WriteFile", SetLastError = true)]
    public static extern unsafe bool WriteFile(IntPtr hFile, IntPtr lpBuffer, int nNumberOfBytesToWrite, int* lpNumberOfBytesWritten, int lpOverlapped);

    [DllImport("kernel32.dll", EntryPoint = "FlushFileBuffers", SetLastError = true)]
    public static extern bool FlushFileBuffers(IntPtr hFile);

    /// <summary>
    /// As with WriteFile, a 0 for lpOverlapped makes the read synchronous, and the bytes actually
    /// read come back through the pointer.
    /// </summary>
    [DllImport("Kernel32.dll", EntryPoint = "ReadFile", SetLastError = true)]
    public static extern unsafe bool ReadFile(IntPtr hFile, IntPtr lpBuffer, int nNumberOfBytesToRead, int* lpNumberOfBytesRead, int lpOverlapped);

    [DllImport("kernel32.dll", EntryPoint = "LockFile", SetLastError = true)]
    public static extern bool LockFile(IntPtr hFile, int dwFileOffsetLow, int dwFileOffsetHigh, int nNumberOfBytesToLockLow, int nNumberOfBytesToLockHigh);

    /// <summary>
    /// Converts p2 characters from the OEM code page at p0 into the ANSI code page at p1.
    /// </summary>
    [DllImport("USER32.dll", EntryPoint = "OemToCharBuffA", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    internal static extern unsafe int OemToCharBuffA(sbyte* p0, sbyte* p1, uint p2);

    /// <summary>
    /// strncpy copies at most p2 bytes, pads with zeros when the source is shorter and adds no
    /// terminator when the source is that long or longer.
    /// </summary>
    [DllImport("MSVCR100.dll", EntryPoint = "strncpy", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe sbyte* strncpy(sbyte* p0, sbyte* p1, uint p2);

    [DllImport("MSVCR100.dll", EntryPoint = "??3@YAXPAX@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe void delete(void* p0);

    [DllImport("MSVCR100.dll", EntryPoint = "??2@YAPAXI@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe void* @new(uint p0);

    [DllImport("MSVCR100.dll", EntryPoint = "atof", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe double atof(sbyte* p0);

    [DllImport("MSVCR100.dll", EntryPoint = "strcmp", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe int strcmp(sbyte* p0, sbyte* p1);

    /// <summary>
    /// Unlike a plain copy, memmove gives the right result when the two ranges overlap.
    /// </summary>
    [DllImport("MSVCR100.dll", EntryPoint = "memmove", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe void* memmove(void* p0, void* p1, uint p2);

    [DllImport("MSVCR100.dll", EntryPoint = "free", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe void free(void* p0);

    /// <summary>
    /// Creates a temporary file, stores its name in the string referred to by the GCHandle at
    /// offset 42 and opens it for exclusive read/write, keeping the stream in the handle slot at
    /// offset 46. On success it sets the temp-file flag byte at offset 40 to 1 and resets the write
    /// offset at 50 to zero, which FlushSortBuffer relies on. An exception while opening returns
    /// false and leaves the flag unset; the name is stored first, so it stays set either way.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CreateSortTempFile(Sort* c, SORTINFO* lpSortInfo)
    {
        // Path.GetTempFileName already creates an empty file, which is why FileMode.Open below
        // succeeds; an exception from this call is outside the try and reaches the caller.
        string tempFileName = Path.GetTempFileName();
        SORTINFO* nameSlot = (SORTINFO*)((byte*)lpSortInfo + 42);
        // The int at offset 42 is a GCHandle's IntPtr value; setting Target keeps the name string
        // reachable through the SORTINFO.
        GCHandle nameHandle = (GCHandle)new IntPtr(*(int*)nameSlot);
        nameHandle.Target = tempFileName;
        try
        {
            // FileShare.None keeps other openers out of the file while this stream is open.
            StoreStreamWrapperInHandle((SortHandleSlot*)((byte*)lpSortInfo + 46), new FileStreamWrapper(GetStringFromHandle((RecnoHandleSlot*)nameSlot), FileMode.Open, FileAccess.ReadWrite, FileShare.None));
            *(sbyte*)((byte*)lpSortInfo + 40) = 1;
            *(int*)((byte*)lpSortInfo + 50) = 0;
        }
        catch (Exception)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Ignores all its arguments and always returns false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HandleSortEvent(Sort* c, SORTINFO* lpSortInfo, uint uiCode, uint uiSubCode)
    {
        return false;
    }

    /// <summary>
    /// Finishes the run pending at offset 66 of SORTINFO, spilling it to the temp file when one is
    /// open, and always returns true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool FlushSortBuffer(Sort* c, SORTINFO* lpSortInfo, uint uiAvailK)
    {
        STREAMINFO* stream = (STREAMINFO*)*(int*)((byte*)lpSortInfo + 66);
        // With no pending run the call does nothing; otherwise the pointer at 66 is cleared at the
        // end whether or not the run went to the file, so a repeated call also does nothing.
        if (stream != null)
        {
            // The pending count at offset 4 becomes the run's total at offset 0 and is added to
            // the running total at offset 24 of SORTINFO.
            uint count = (uint)*(int*)((byte*)stream + 4);
            *(int*)stream = (int)count;
            *(int*)((byte*)lpSortInfo + 24) += (int)count;
            // The temp file is opened only while none exists and mn(c) shifted right by 11
            // (divided by 2048) is below the int at offset 30 of c; if creation fails, the flag
            // stays zero and the run keeps its memory buffer.
            if (*((byte*)lpSortInfo + 40) == 0 && mn(c) >> 11 < (uint)*(int*)((byte*)c + 30))
            {
                CreateSortTempFile(c, lpSortInfo);
            }
            if (*((byte*)lpSortInfo + 40) != 0)
            {
                byte* buffer = (byte*)*(int*)((byte*)stream + 8);
                // Record size times record count, rounded up to a multiple of 1024: 100-byte
                // records times 25 gives 2500, plus 1023 is 3523, and masking with -1024 gives
                // 3072. The next line stores the current write offset at offset 32 of the run's
                // entry, and ReadSortRecord seeks back to it.
                uint size = (uint)(*(int*)lpSortInfo * *(int*)((byte*)stream + 4) + 1023 & -1024);
                *(int*)((byte*)stream + 32) = *(int*)((byte*)lpSortInfo + 50);
                // Seeking to the write offset at 50, which then advances by exactly what is
                // written, places runs back to back in the file.
                GCHandle streamHandle = (GCHandle)new IntPtr(*(int*)((byte*)lpSortInfo + 46));
                ((FileStream)streamHandle.Target).Seek((long)(uint)*(int*)((byte*)lpSortInfo + 50), SeekOrigin.Begin);
                // When the rounded size comes out zero, a fixed 65536 bytes are written and the
                // offset advances by that amount instead.
                if (size == 0u)
                {
                    ((FileStreamWrapper)streamHandle.Target).WriteCharPtr(buffer, 65536u);
                    *(int*)((byte*)lpSortInfo + 50) += 65536;
                }
                else
                {
                    ((FileStreamWrapper)streamHandle.Target).WriteCharPtr(buffer, size);
                    *(int*)((byte*)lpSortInfo + 50) += (int)size;
                }
                // Freeing the buffer and zeroing offsets 8 and 12 is what sends later reads of
                // this run to the file instead of to memory.
                Helpers.FreeNative(buffer);
                *(int*)((byte*)stream + 8) = 0;
                *(int*)((byte*)stream + 12) = 0;
            }
            *(int*)((byte*)lpSortInfo + 66) = 0;
        }
        return true;
    }

    /// <summary>
    /// Advances run n by one record, refilling its read buffer when the read position at offset 24
    /// reaches the loaded end at offset 28. Returns false when the run has no records left at
    /// offset 4 or when a file read comes up short; otherwise it decrements the remaining count and
    /// returns true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ReadSortRecord(Sort* c, SORTINFO* lpSortInfo, uint n)
    {
        STREAMINFO* stream;
        // A nonzero byte at offset 20 of c means run entries are split across parts instead of
        // lying in one array of 36-byte entries.
        if (*((byte*)c + 20) != 0)
        {
            STREAMPARTS* parts = (STREAMPARTS*)*(int*)((byte*)lpSortInfo + 54);
            uint perPart = (uint)*(int*)((byte*)parts + 4);
            // With 10 entries per part and n = 23, this picks the pointer at index 2 of the part
            // table and entry 3 within that part, 108 bytes in.
            int partBase = *(int*)((byte*)parts + 8 + n / perPart * 4u);
            stream = (STREAMINFO*)(partBase + (int)(n % perPart * 36u));
        }
        else
        {
            stream = (STREAMINFO*)(*(int*)((byte*)lpSortInfo + 54) + (int)(n * 36u));
        }
        uint remaining = (uint)*(int*)((byte*)stream + 4);
        if (remaining == 0u)
        {
            return false;
        }
        *(int*)((byte*)stream + 24) += *(int*)lpSortInfo;
        // The position has just moved forward by one record; the refill happens only on exact
        // equality with the loaded end, so both must stay on the same record grid that starts at
        // the block offset.
        if (*(int*)((byte*)stream + 24) == *(int*)((byte*)stream + 28))
        {
            uint total = (uint)*(int*)stream;
            uint consumed = total - remaining;
            uint recordSize = (uint)*(int*)lpSortInfo;
            uint consumedBytes = recordSize * consumed;
            // The mask clears the low 10 bits, rounding the consumed byte count down to a 1024
            // boundary; the remainder is where the next record starts inside that block.
            uint blockStart = consumedBytes & 4294966272u;
            uint blockOffset = consumedBytes - blockStart;
            // The int at offset 20 times 1024 is the buffer size, and the records that fit after
            // the block offset are counted, capped at those left. With 100-byte records, total 50
            // and 30 remaining: 20 consumed is 2000 bytes, block start 1024, offset 976; a factor
            // of 4 gives (4096 - 976) / 100 = 31, capped to 30, so 3976 bytes are read.
            uint recordCount = (uint)(*(int*)((byte*)stream + 20) * 1024 - (int)blockOffset) / recordSize;
            uint left = total - consumed;
            if (recordCount > left)
            {
                recordCount = left;
            }
            uint bytesToRead = recordSize * recordCount + blockOffset;
            uint memoryBuffer = (uint)*(int*)((byte*)stream + 8);
            // A run whose memory buffer is still held is served by copying from that buffer at the
            // block start into the read buffer at offset 16.
            if (memoryBuffer != 0u)
            {
                byte* source = (byte*)(memoryBuffer + blockStart);
                byte* target = (byte*)*(int*)((byte*)stream + 16);
                for (uint i = bytesToRead; i != 0u; i--)
                {
                    *target = *source;
                    target++;
                    source++;
                }
            }
            else if (*((byte*)lpSortInfo + 40) != 0)
            {
                // With a temp file open, the read seeks to the run's start from offset 32 plus the
                // block start; a short read returns false with the position already advanced and
                // the count not decremented.
                SortHandleSlot* streamSlot = (SortHandleSlot*)((byte*)lpSortInfo + 46);
                ((FileStream)GetStreamWrapperFromHandle(streamSlot)).Seek((long)(uint)(*(int*)((byte*)stream + 32) + (int)blockStart), SeekOrigin.Begin);
                byte* target = (byte*)*(int*)((byte*)stream + 16);
                if (GetStreamWrapperFromHandle(streamSlot).ReadCharPtr(target, bytesToRead) != (int)bytesToRead)
                {
                    return false;
                }
            }
            *(int*)((byte*)stream + 24) = (int)blockOffset;
            *(int*)((byte*)stream + 28) = (int)bytesToRead;
        }
        *(int*)((byte*)stream + 4) -= 1;
        return true;
    }

    /// <summary>
    /// Treats the cargo pointer as the Sort and passes it to lq with 0 and the caller's buffer,
    /// returning lq's result unchanged.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ReadSortCallback(void* lpvCargo, byte* lpbBuff)
    {
        return lq((Sort*)lpvCargo, 0, lpbBuff);
    }

    /// <summary>
    /// Derives a value from uiAvailK and the record size at offset 0, clamped to the range 4
    /// through 63.
    /// </summary>
    internal static unsafe uint ComputeSortBufferSize(Sort* c, SORTINFO* lpSortInfo, uint uiAvailK)
    {
        // The divisor is the record size divided by 4, plus 1, so it is at least 1 and never zero.
        uint divisor = ((uint)*(int*)lpSortInfo >> 2) + 1u;
        // The remainder is always below the divisor, so the first term is zero and share is
        // uiAvailK / divisor rounded down. With 40-byte records the divisor is 11; uiAvailK = 100
        // gives share 9 and rest 91, clamped to 63, while uiAvailK = 2 gives rest 2, raised to 4.
        uint share = uiAvailK % divisor / divisor + uiAvailK / divisor;
        uint rest = uiAvailK - share;
        if (rest < 4u)
        {
            return 4u;
        }
        if (rest > 63u)
        {
            return 63u;
        }
        return rest;
    }
}
