/*
 * Low-level helpers for the Cdx index structures. They combine, invert and count bits in bitmap
 * buffers, and read and write fields of raw Btree, CdxTag, CdxPage and CdxLeaf memory at fixed
 * byte offsets. They binary-search and delete keys inside a page, decode leaf record numbers and
 * evaluate code blocks in the current work area. Several structures keep 32-bit GCHandle values at
 * offsets 0 and 4, which are resolved with GCHandle.FromIntPtr on every call to reach a
 * BufferFile, WorkArea or ICodeblock. LoadTagDiskHeader (directly or via OpenTagWithHeader) must
 * run before the key-length, capacity and flag fields used by the page routines hold meaningful
 * values.
 */
using System;
using System.Runtime.InteropServices;
using LansaLin;
using Sytarix.Runtime;

internal partial class Module1
{
    /// <summary>
    /// bitmapArrayOp receives OrBitMapBytes as its per-bitmap operation; AndBitMapArrays below
    /// differs only in the function pointer it passes.
    /// </summary>
    internal static unsafe void OrBitMapArrays(DBFCDX_Internal.BitMapArray* c, DBFCDX_Internal.BitMapArray* bma, uint bits)
    {
        Module1.bitmapArrayOp(c, bma, bits, &Module1.OrBitMapBytes);
    }

    internal static unsafe void AndBitMapArrays(DBFCDX_Internal.BitMapArray* c, DBFCDX_Internal.BitMapArray* bma, uint bits)
    {
        Module1.bitmapArrayOp(c, bma, bits, &Module1.AndBitMapBytes);
    }

    /// <summary>
    /// Each VBitMap wrapper reads the first 32-bit field of both VBitMaps as a buffer address and
    /// forwards the two addresses and the byte count to the matching raw byte routine.
    /// </summary>
    internal static unsafe void AndBitMapBytes(DBFCDX_Internal.VBitMap* bma1, DBFCDX_Internal.VBitMap* bma2, uint bytes)
    {
        Module1.AndBytes((void*)*(int*)bma1, (void*)*(int*)bma2, bytes);
    }

    internal static unsafe void OrBitMapBytes(DBFCDX_Internal.VBitMap* bma1, DBFCDX_Internal.VBitMap* bma2, uint bytes)
    {
        Module1.OrBytes((void*)*(int*)bma1, (void*)*(int*)bma2, bytes);
    }

    internal static unsafe void XorBitMapBytes(DBFCDX_Internal.VBitMap* bma1, DBFCDX_Internal.VBitMap* bma2, uint bytes)
    {
        Module1.XorBytes((void*)*(int*)bma1, (void*)*(int*)bma2, bytes);
    }

    internal static unsafe void AndNotBitMapBytes(DBFCDX_Internal.VBitMap* ynp, DBFCDX_Internal.VBitMap* mp, uint bytes)
    {
        Module1.AndNotBytes((void*)*(int*)ynp, (void*)*(int*)mp, bytes);
    }

    /// <summary>
    /// Takes the same parameters as the other VBitMap operations, but the second bitmap is never
    /// read; only ynp's buffer is inverted in place.
    /// </summary>
    internal static unsafe void InvertBitMap(DBFCDX_Internal.VBitMap* ynp, DBFCDX_Internal.VBitMap* unused, uint bytes)
    {
        Module1.InvertBytes((void*)*(int*)ynp, bytes);
    }

    /// <summary>
    /// Inverts the buffer in place, a 32-bit word at a time for bytes/4 words, then byte by byte
    /// for the remaining 0 to 3 bytes. For example, with bytes = 10, two word steps cover bytes 0
    /// to 7, and the byte loop handles bytes 8 and 9.
    /// </summary>
    internal static unsafe void InvertBytes(void* bm1, uint bytes)
    {
        uint num = bytes >> 2;
        uint num2 = 0U;
        while (num2 < num)
        {
            *((int*)bm1 + num2) = ~*((int*)bm1 + num2);
            num2 += 1U;
        }
        // Converts the word index reached into a byte offset, so the tail loop starts right after
        // the last inverted word.
        num2 <<= 2;
        while (num2 < bytes)
        {
            *((byte*)bm1 + num2) = (byte)~*((byte*)bm1 + num2);
            num2 += 1U;
        }
    }

    /// <summary>
    /// Counts set bits in the first `bits` bits. The most significant bit of each byte is the first
    /// bit: each byte is shifted left and its high bit tested until the byte becomes zero. Whole
    /// bytes are handled first, then any partial final byte.
    /// </summary>
    internal static unsafe uint CountSetBits(void* bm, uint bits)
    {
        uint num = 0U;
        uint i = bits >> 3;
        uint num2 = 0U;
        while (num2 < i)
        {
            byte b = *((byte*)bm + num2);
            uint num3 = 0U;
            while (b != 0)
            {
                if ((b & 128) != 0)
                {
                    num3 += 1U;
                }
                b = (byte)(b << 1);
            }
            num += num3;
            num2 += 1U;
        }
        uint num4 = bits & 7U;
        if (num4 > 0U)
        {
            // Keeps only the top num4 bits of the partial byte. For example, with bits = 13, num4
            // is 5, and the mask 255 << 3 truncates to 0xF8, so only the high five bits of byte 1
            // are counted.
            byte b2 = (byte)((255U << (8 - (int)num4)) & *((byte*)bm + i));
            uint num5 = 0U;
            while (b2 != 0)
            {
                if ((b2 & 128) != 0)
                {
                    num5 += 1U;
                }
                b2 = (byte)(b2 << 1);
            }
            num += num5;
        }
        return num;
    }

    /// <summary>
    /// The btree's GCHandle at offset 4 must already exist. Only its target is changed to the bag's
    /// BufferFile. The bag pointer goes to offset 8, the name (copied up to its terminator) to
    /// offset 12, and nPos to offset 52.
    /// </summary>
    internal static unsafe void InitBtreeForOrder(DBFCDX_Internal.Btree* c, DBFCDX_Internal.OrderBagBase* bagp, sbyte* name, int nPos)
    {
        *(int*)((byte*)c + 8) = (int)bagp;
        DBFCDX_Internal.BufferFile file = (DBFCDX_Internal.BufferFile)GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)bagp + 4))).Target;
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)c + 4)));
        handle.Target = file;
        Module1.strcpy((sbyte*)((byte*)c + 12), name);
        *(int*)((byte*)c + 52) = nPos;
    }

    /// <summary>
    /// Copies exactly len bytes starting at the name field at offset 12 into dest. No terminator is
    /// added, and len 0 copies nothing.
    /// </summary>
    internal static unsafe void CopyBtreeKeyOut(DBFCDX_Internal.Btree* thisp, sbyte* dest, uint len)
    {
        uint num = len;
        byte* source = (byte*)thisp + 12;
        if (len != 0U)
        {
            byte* target = (byte*)dest;
            do
            {
                num -= 1U;
                *target = *source;
                target++;
                source++;
            }
            while (num != 0U);
        }
    }

    /// <summary>
    /// Performs the same byte copy from offset 12 as CopyBtreeKeyOut.
    /// </summary>
    internal static unsafe void CopyBtreeKeyBuffer(DBFCDX_Internal.Btree* c, sbyte* dest, uint len)
    {
        uint num = len;
        byte* source = (byte*)c + 12;
        if (len != 0U)
        {
            byte* target = (byte*)dest;
            do
            {
                num -= 1U;
                *target = *source;
                target++;
                source++;
            }
            while (num != 0U);
        }
    }

    /// <summary>
    /// Uses the order bag pointer stored at offset 8 by InitBtreeForOrder and lets CopyOrderBagName
    /// fill dest from that bag.
    /// </summary>
    internal static unsafe void ReadKeyFromBtree(DBFCDX_Internal.Btree* thisp, sbyte* dest, uint len)
    {
        Module1.CopyOrderBagName((DBFCDX_Internal.OrderBagBase*)*(int*)((byte*)thisp + 8), dest, len);
    }

    internal static unsafe void ReadKeyFromBtreeOwner(DBFCDX_Internal.Btree* c, sbyte* dest, uint len)
    {
        Module1.CopyOrderBagName((DBFCDX_Internal.OrderBagBase*)*(int*)((byte*)c + 8), dest, len);
    }

    /// <summary>
    /// FileName is taken from the name stored at offset 12, not from the BufferFile. If raise()
    /// returns, errCode is handed back so callers can return it directly.
    /// </summary>
    internal static unsafe int RaiseBtreeError(DBFCDX_Internal.Btree* c, int errCode, GenCodes genCode)
    {
        ErrorInfo errorInfo = new ErrorInfo();
        errorInfo.SubCode = (uint)errCode;
        errorInfo.GenCode = (uint)genCode;
        errorInfo.FileName = new string((sbyte*)((byte*)c + 12));
        errorInfo.raise();
        return errCode;
    }

    /// <summary>
    /// The work-area handle at offset 0 is set only while it has no target, so an existing binding
    /// is kept. The code block handle at offset 4 is always replaced with vcb.
    /// </summary>
    internal static unsafe void BindCodeBlock(DBFCDX_Internal.CodeBlock* c, ICodeblock vcb)
    {
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)c));
        if (gcHandle.Target == null)
        {
            DBFCDX_Internal.WorkArea workArea = DBFCDX_Internal.WorkArea.CurrentArea();
            GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)c));
            handle.Target = workArea;
        }
        GCHandle gcHandle2 = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)c + 4)));
        gcHandle2.Target = vcb;
    }

    /// <summary>
    /// Binds the current work area unconditionally, then compiles str. Only when compile returns 0
    /// is the result stored at offset 4, and `as` stores null if that result is not an ICodeblock.
    /// A nonzero code leaves the previous code block in place and is returned as is.
    /// </summary>
    internal static unsafe int CompileCodeBlock(DBFCDX_Internal.CodeBlock* c, sbyte* str)
    {
        DBFCDX_Internal.WorkArea workArea = DBFCDX_Internal.WorkArea.CurrentArea();
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)c));
        handle.Target = workArea;
        workArea = DBFCDX_Internal.WorkArea.CurrentArea();
        int num = workArea.compile(str);
        if (num == 0)
        {
            ICodeblock cb = workArea.resultp() as ICodeblock;
            GCHandle handle2 = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)c + 4)));
            handle2.Target = cb;
        }
        return num;
    }

    /// <summary>
    /// Clears both handle targets without freeing the handles, so the same CodeBlock can be bound
    /// again later.
    /// </summary>
    internal static unsafe void ReleaseCodeBlock(DBFCDX_Internal.CodeBlock* c)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)c));
        handle.Target = null;
        GCHandle handle2 = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)c + 4)));
        handle2.Target = null;
    }

    /// <summary>
    /// Evaluates the block and derives a key length from the result type. Logical gives 1, Numeric
    /// and Date give 8, and String gives its character count, so "ABC" gives 3. Any other type
    /// leaves 0.
    /// </summary>
    internal static unsafe DBFCDX_Internal.ValType EvalCodeBlockKeyType(DBFCDX_Internal.CodeBlock* c, int* keyLenp)
    {
        int num = 0;
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)c));
        if (gcHandle.Target == null)
        {
            DBFCDX_Internal.WorkArea workArea = DBFCDX_Internal.WorkArea.CurrentArea();
            GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)c));
            handle.Target = workArea;
        }
        // The work-area target is cast to Self for evaluation and to RDDBase for m_valResult, so
        // that object must be both.
        ICodeblock cb = (ICodeblock)GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)c + 4))).Target;
        ((DBFCDX_Internal.Self)GCHandle.FromIntPtr(new IntPtr(*(int*)c)).Target).evalBlock(cb);
        DBFCDX_Internal.ValType valType = Module1.GetValType(((RDDBase)GCHandle.FromIntPtr(new IntPtr(*(int*)c)).Target).m_valResult);
        switch (valType)
        {
        case DBFCDX_Internal.ValType.Logical:
            num = 1;
            break;
        case DBFCDX_Internal.ValType.Numeric:
        case DBFCDX_Internal.ValType.Date:
            num = 8;
            break;
        case DBFCDX_Internal.ValType.String:
            num = ((string)((RDDBase)GCHandle.FromIntPtr(new IntPtr(*(int*)c)).Target).m_valResult).Length;
            break;
        }
        *keyLenp = num;
        return valType;
    }

    /// <summary>
    /// The work-area handle must already be bound here. A null result gives 0; otherwise the result
    /// is converted with Convert.ToBoolean, which throws for values it cannot convert.
    /// </summary>
    internal static unsafe int EvalCodeBlockCondition(DBFCDX_Internal.CodeBlock* c)
    {
        ICodeblock cb = (ICodeblock)GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)c + 4))).Target;
        ((DBFCDX_Internal.Self)GCHandle.FromIntPtr(new IntPtr(*(int*)c)).Target).evalBlock(cb);
        object obj = ((DBFCDX_Internal.WorkArea)GCHandle.FromIntPtr(new IntPtr(*(int*)c)).Target).resultp();
        int result = 0;
        if (obj != null)
        {
            result = Convert.ToInt32(Convert.ToBoolean(obj));
        }
        return result;
    }

    /// <summary>
    /// createKey writes at most maxLen bytes into dest, using the work area's encoding, and its
    /// return value is passed through unchanged.
    /// </summary>
    internal static unsafe int EvalCodeBlockString(DBFCDX_Internal.CodeBlock* c, void* dest, int maxLen)
    {
        ICodeblock cb = (ICodeblock)GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)c + 4))).Target;
        ((DBFCDX_Internal.Self)GCHandle.FromIntPtr(new IntPtr(*(int*)c)).Target).evalBlock(cb);
        object obj = ((DBFCDX_Internal.WorkArea)GCHandle.FromIntPtr(new IntPtr(*(int*)c)).Target).resultp();
        DBFCDX_Internal.WorkArea workArea = (DBFCDX_Internal.WorkArea)GCHandle.FromIntPtr(new IntPtr(*(int*)c)).Target;
        return Module1.createKey(obj, dest, (uint)maxLen, workArea.GetEncoding());
    }

    /// <summary>
    /// Applies the same null-to-0, otherwise Convert.ToBoolean rule as EvalCodeBlockCondition, for
    /// a value already in hand.
    /// </summary>
    internal static int ToBoolInt(object o)
    {
        int result = 0;
        if (o != null)
        {
            result = Convert.ToInt32(Convert.ToBoolean(o));
        }
        return result;
    }

    /// <summary>
    /// Null and unmatched types give default(ValType). Primitive type codes are mapped first;
    /// Decimal and Char fall through to the interface checks. IDate is tested after IFloat, so a
    /// type implementing both maps to Date.
    /// </summary>
    internal static DBFCDX_Internal.ValType GetValType(object o)
    {
        DBFCDX_Internal.ValType result = default(DBFCDX_Internal.ValType);
        if (o != null)
        {
            Type type = o.GetType();
            switch (Type.GetTypeCode(type))
            {
            case TypeCode.Boolean:
                return DBFCDX_Internal.ValType.Logical;
            case TypeCode.SByte:
            case TypeCode.Byte:
            case TypeCode.Int16:
            case TypeCode.UInt16:
            case TypeCode.Int32:
            case TypeCode.UInt32:
            case TypeCode.Int64:
            case TypeCode.UInt64:
            case TypeCode.Single:
            case TypeCode.Double:
                return DBFCDX_Internal.ValType.Numeric;
            case TypeCode.DateTime:
                return DBFCDX_Internal.ValType.Date;
            case TypeCode.String:
                return DBFCDX_Internal.ValType.String;
            }
            Type type2 = typeof(IDate);
            if (typeof(IFloat).IsAssignableFrom(type))
            {
                result = DBFCDX_Internal.ValType.Numeric;
            }
            if (type2.IsAssignableFrom(type))
            {
                result = DBFCDX_Internal.ValType.Date;
            }
        }
        return result;
    }

    /// <summary>
    /// Scans backward from the end while bytes equal trailChar. For a 4-byte key "AB" followed by
    /// two spaces, num stops at 1 on 'B', and the result is 4 - 1 - 1 = 2. A key made entirely of
    /// trailChar gives keyLen.
    /// </summary>
    internal static unsafe short cdxLeaf_getTrailCount(sbyte* keyp, int keyLen, sbyte trailChar)
    {
        int num = keyLen;
        while (--num >= 0 && *(keyp + num) == trailChar)
        {
        }
        return (short)(keyLen - num - 1);
    }

    /// <summary>
    /// A mask with any bit in the upper 16 bits reads 4 bytes, and otherwise only 2 bytes are read.
    /// For example, mask 0x0FFF reads a ushort. The value is then ANDed with the mask.
    /// </summary>
    internal static unsafe int cdxLeaf_recnoByPtr(sbyte* recno, int recnoMask)
    {
        int num;
        if ((recnoMask & -65536) != 0)
        {
            num = *(int*)recno;
        }
        else
        {
            num = *(ushort*)recno;
        }
        return num & recnoMask;
    }

    internal static unsafe int GetBtreeUniqueFlag(DBFCDX_Internal.Btree* c)
    {
        return *(int*)((byte*)c + 24);
    }

    /// <summary>
    /// The tag field at offset 40 equal to 18, together with SignedFlagCi zero, is the same test
    /// that SearchPageForKey uses to select its text search.
    /// </summary>
    internal static unsafe long SelectLeafInsert(DBFCDX_Internal.CdxLeaf* c, DBFCDX_Internal.CdxTag* tagp, sbyte* key, int recno)
    {
        long result;
        if (*(int*)((byte*)tagp + 40) == 18 && Module1.SignedFlagCi == 0)
        {
            result = Module1.cdxLeaf_addDescending(c, tagp, key, recno);
        }
        else
        {
            result = Module1.cdxLeaf_addAscending(c, tagp, key, recno);
        }
        return result;
    }

    internal static unsafe int GetBtreeKeyLength(DBFCDX_Internal.Btree* c)
    {
        return *(int*)((byte*)c + 44);
    }

    internal static unsafe int CompareKeyBytes(sbyte* str1, sbyte* str2, uint len)
    {
        return State.StringCompare((byte*)str1, (byte*)str2, len);
    }

    /// <summary>
    /// Returns the number of leading equal bytes, up to len. If the strings differ within len and
    /// StringCompare ranks str1 below str2, bit 0x8000 is set as well. For example, 2 equal bytes
    /// with str1 lower gives 32770. Equal strings return len, and len 0 returns 0.
    /// </summary>
    internal static unsafe int CompareKeyStrings(sbyte* str1, sbyte* str2, uint len)
    {
        uint num = 0U;
        if (0U < len)
        {
            sbyte* ptr = str2;
            sbyte* other = str1;
            while (*other == *ptr)
            {
                num += 1U;
                ptr++;
                other++;
                if (num >= len)
                {
                    break;
                }
            }
        }
        if (num != len && State.StringCompare((byte*)str1, (byte*)str2, len) < 0)
        {
            num |= 32768U;
        }
        return (int)num;
    }

    /// <summary>
    /// Twice numBitsDupCount is reserved, and recno is raised to at least 4095 (12 bits). With
    /// numBitsDupCount 4 and recno 100000 (17 bits), the entry is (8+17+7)/8 = 4 bytes, with 24
    /// record-number bits and mask 0xFFFFFF. With a small recno, it is 3 bytes, 16 bits and mask
    /// 0xFFFF.
    /// </summary>
    internal static unsafe int ComputeRecnoBitSizes(int numBitsDupCount, uint recno, sbyte* numBitsRecnop, sbyte* keynoSizep)
    {
        int num = numBitsDupCount << 1;
        if (recno < 4095U)
        {
            recno = 4095U;
        }
        int num2 = 0;
        while (recno > 0U)
        {
            num2++;
            recno >>= 1;
        }
        int num3 = (num + num2 + 7) / 8;
        *keynoSizep = (sbyte)num3;
        int num4 = (num3 << 3) - num;
        *numBitsRecnop = (sbyte)num4;
        int num5 = 0;
        while (--num4 >= 0)
        {
            num5 = (num5 << 1 | 1);
        }
        return num5;
    }

    /// <summary>
    /// Forwards to cdxLeaf_delAscNoDups; SearchLeafKeyByTag below forwards to
    /// cdxLeaf_delDescNoDups.
    /// </summary>
    internal static unsafe int SearchLeafKey(DBFCDX_Internal.CdxLeaf* thisp, DBFCDX_Internal.CdxTag* tagp, sbyte* key)
    {
        return Module1.cdxLeaf_delAscNoDups(thisp, tagp, key);
    }

    internal static unsafe int SearchLeafKeyByTag(DBFCDX_Internal.CdxLeaf* thisp, DBFCDX_Internal.CdxTag* tagp, sbyte* key)
    {
        return Module1.cdxLeaf_delDescNoDups(thisp, tagp, key);
    }

    /// <summary>
    /// The tag's Cdx pointer at offset 8 is passed to LoadPage with the page offset.
    /// </summary>
    internal static unsafe DBFCDX_Internal.CdxPage* GetCdxPageAt(DBFCDX_Internal.CdxTag* c, int ofs)
    {
        return Module1.LoadPage((DBFCDX_Internal.Cdx*)*(int*)((byte*)c + 8), ofs);
    }

    /// <summary>
    /// Entries start at offset 12, the entry count is at offset 2, and each entry takes keyLen+8
    /// bytes. Only the first count-1 entries are searched, so the last entry is where a key larger
    /// than all others lands. Up to keyLen+4 bytes are compared unsigned, so key must be at least
    /// that long. The result is the byte offset of the first entry not smaller than key. For
    /// example, keyLen 10 and index 2 give 36.
    /// </summary>
    internal static unsafe int BinarySearchPageKey(DBFCDX_Internal.CdxPage* c, void* key, int keyLen)
    {
        byte* ptr = (byte*)c + 12;
        // With a count of 1, hi starts at 0, and offset 0 is returned without any comparison.
        uint num = (uint)(*(short*)((byte*)c + 2) - 1);
        uint num2 = 0U;
        if (num > 0U)
        {
            int num3 = keyLen + 4;
            int num4 = keyLen + 8;
            do
            {
                uint middle = num + num2 >> 1;
                uint remaining = (uint)num3;
                byte* entry = ptr + num4 * (int)middle;
                byte* search = (byte*)key;
                int diff = 0;
                if (remaining != 0U)
                {
                    remaining -= 1U;
                    while (remaining != 0U && *search == *entry)
                    {
                        search++;
                        entry++;
                        remaining -= 1U;
                    }
                    diff = *search - *entry;
                }
                if (diff > 0)
                {
                    num2 = middle + 1U;
                }
                else
                {
                    num = middle;
                }
            }
            while (num > num2);
        }
        return (keyLen + 8) * (int)num;
    }

    /// <summary>
    /// Orders entries by State.StringCompare over keyLen bytes. On a tie, up to 4 following bytes
    /// are compared directly. The high bound moves on ties, so the first matching entry is found.
    /// </summary>
    internal static unsafe int BinarySearchPageKeyText(DBFCDX_Internal.CdxPage* c, sbyte* key, int keyLen)
    {
        byte* ptr = (byte*)c + 12;
        uint num = (uint)(*(short*)((byte*)c + 2) - 1);
        uint num2 = 0U;
        if (num > 0U)
        {
            int entrySize = keyLen + 8;
            do
            {
                uint num3 = num + num2 >> 1;
                byte* ptr2 = ptr + entrySize * (int)num3;
                int num4 = State.StringCompare((byte*)key, ptr2, (uint)keyLen);
                if (num4 == 0)
                {
                    byte* ptr3 = ptr2 + keyLen;
                    byte* ptr4 = (byte*)key + keyLen;
                    uint num5 = 3U;
                    while (*ptr4 == *ptr3)
                    {
                        ptr4++;
                        ptr3++;
                        num5 -= 1U;
                        if (num5 == 0U)
                        {
                            break;
                        }
                    }
                    num4 = *ptr4 - *ptr3;
                }
                if (num4 <= 0)
                {
                    num = num3;
                }
                else
                {
                    num2 = num3 + 1U;
                }
            }
            while (num > num2);
        }
        return (keyLen + 8) * (int)num;
    }

    /// <summary>
    /// Reads the key length at offset 44, as set by LoadTagDiskHeader, for both searches.
    /// </summary>
    internal static unsafe int SearchPageForKey(DBFCDX_Internal.CdxPage* c, DBFCDX_Internal.CdxTag* tagp, void* key)
    {
        int result;
        if (*(int*)((byte*)tagp + 40) == 18 && Module1.SignedFlagCi == 0)
        {
            int num = *(int*)((byte*)tagp + 44);
            result = Module1.BinarySearchPageKeyText(c, (sbyte*)key, num);
        }
        else
        {
            result = Module1.BinarySearchPageKey(c, key, *(int*)((byte*)tagp + 44));
        }
        return result;
    }

    /// <summary>
    /// Resolves the tag's BufferFile handle at offset 4 and reads through readpUpdate; ReadCdxPage
    /// below uses readp instead.
    /// </summary>
    internal static unsafe DBFCDX_Internal.CdxPage* ReadCdxPageUpdate(DBFCDX_Internal.CdxTag* c, int ofs)
    {
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)c + 4)));
        return (DBFCDX_Internal.CdxPage*)((DBFCDX_Internal.BufferFile)gcHandle.Target).readpUpdate(ofs);
    }

    internal static unsafe DBFCDX_Internal.CdxPage* ReadCdxPage(DBFCDX_Internal.CdxTag* c, int ofs)
    {
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)c + 4)));
        return (DBFCDX_Internal.CdxPage*)((DBFCDX_Internal.BufferFile)gcHandle.Target).readp(ofs);
    }

    internal static unsafe int InsertKeyIntoPage(DBFCDX_Internal.CdxPage* thisp, DBFCDX_Internal.CdxTag* tagp, sbyte* key)
    {
        return Module1.InsertPageKeyEntry(thisp, tagp, key);
    }

    internal static unsafe int AddKeyToPage(DBFCDX_Internal.CdxPage* thisp, DBFCDX_Internal.CdxTag* tagp, sbyte* key)
    {
        return Module1.AddPageKeyEntry(thisp, tagp, key);
    }

    internal static unsafe int RemoveKeyFromPage(DBFCDX_Internal.CdxPage* thisp, DBFCDX_Internal.CdxTag* tagp, sbyte* key)
    {
        return Module1.DeleteKeyFromPage(thisp, tagp, key);
    }

    /// <summary>
    /// Uses the tag's byte offset at 68 as the entry to remove and shifts the later entries down
    /// over it. An emptied page with bit 0 of its first word clear gets an entry with a null key,
    /// and the method returns 32. If the removed entry was the last one, the new last entry's
    /// keyLen+4 bytes are copied into key, and it returns 64. Otherwise it returns 0.
    /// </summary>
    internal static unsafe int DeleteKeyFromPage(DBFCDX_Internal.CdxPage* c, DBFCDX_Internal.CdxTag* tagp, sbyte* key)
    {
        int num = *(int*)((byte*)tagp + 44) + 8;
        int num2 = *(short*)((byte*)c + 2) * num;
        int num3 = *(int*)((byte*)tagp + 68);
        Module1.CopyBytesReturnEnd((byte*)c + num3 + 12, (byte*)c + (num + num3) + 12, (uint)(num2 - num3 - num));
        short num4 = (short)(*(short*)((byte*)c + 2) - 1);
        *(short*)((byte*)c + 2) = num4;
        if (num4 == 0)
        {
            if ((*(short*)c & 1) == 0)
            {
                Module1.AddPageKeyEntry(c, tagp, null);
                return 32;
            }
            Module1.resetRootChain((DBFCDX_Internal.CdxLeaf*)c, *(sbyte*)((byte*)tagp + 95), 0U);
        }
        else if (num2 == num + num3)
        {
            uint num5 = (uint)(num - 4);
            // Gives the start of the new last entry: 12 + num2 - 2*num. With keyLen 10 and 3
            // entries, num2 is 54, the removed entry is at 36, and the copy starts at 30, which is
            // entry 1.
            byte* source = (byte*)c + ((6 - num) * 2 + num2);
            if (num5 != 0U)
            {
                byte* target = (byte*)key;
                do
                {
                    num5 -= 1U;
                    *target = *source;
                    target++;
                    source++;
                }
                while (num5 != 0U);
            }
            return 64;
        }
        return 0;
    }

    /// <summary>
    /// Each entry is as wide as the byte at offset 23 and starts at offset 24. It is decoded with
    /// the mask at offset 14, so stride 3 and index 2 read at offset 30.
    /// </summary>
    internal static unsafe int GetLeafRecnoAt(DBFCDX_Internal.CdxLeaf* c, int index)
    {
        int num = *(sbyte*)((byte*)c + 23) * index;
        return Module1.cdxLeaf_recnoByPtr((sbyte*)((byte*)c + num + 24), *(int*)((byte*)c + 14));
    }

    internal static unsafe DBFCDX_Internal.CdxLeaf* ReadCdxLeaf(DBFCDX_Internal.CdxTag* c, int ofs)
    {
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)c + 4)));
        return (DBFCDX_Internal.CdxLeaf*)((DBFCDX_Internal.BufferFile)gcHandle.Target).readp(ofs);
    }

    internal static unsafe int GetBtreeDepth(DBFCDX_Internal.Btree* c)
    {
        return *(int*)((byte*)c + 32);
    }

    /// <summary>
    /// Offset 64 holds the current leaf's page offset, and 0 means there is none, giving record 0.
    /// A nonzero field at 32 reverses the direction. In-range targets update the index at 68 and
    /// decode that record. For example, position 5 plus 2 in an 8-entry leaf gives 7. Out-of-range
    /// targets, such as 8, go to cdxLeaf_getRecnoNext without updating 68 here.
    /// </summary>
    internal static unsafe int MoveTagByCount(DBFCDX_Internal.CdxTag* c, int keyCount)
    {
        int ofs = *(int*)((byte*)c + 64);
        if (ofs == 0)
        {
            return 0;
        }
        if (*(int*)((byte*)c + 32) != 0)
        {
            keyCount = -keyCount;
        }
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)c + 4)));
        DBFCDX_Internal.CdxLeaf* ptr = (DBFCDX_Internal.CdxLeaf*)((DBFCDX_Internal.BufferFile)gcHandle.Target).readp(ofs);
        int num = keyCount + *(int*)((byte*)c + 68);
        if (num >= 0 && num < *(short*)((byte*)ptr + 2))
        {
            *(int*)((byte*)c + 68) = num;
            int num2 = *(sbyte*)((byte*)ptr + 23) * num;
            return Module1.cdxLeaf_recnoByPtr((sbyte*)((byte*)ptr + num2 + 24), *(int*)((byte*)ptr + 14));
        }
        return Module1.cdxLeaf_getRecnoNext(c, ptr, num);
    }

    /// <summary>
    /// Multiplies the current index at offset 68 by the leaf's entry width at offset 23, giving the
    /// byte offset that cdxLeaf_getRecnoCvt receives.
    /// </summary>
    internal static unsafe int GetCurrentKeyRecno(DBFCDX_Internal.CdxTag* c, void* keyCvt)
    {
        int ofs = *(int*)((byte*)c + 64);
        if (ofs == 0)
        {
            return 0;
        }
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)c + 4)));
        DBFCDX_Internal.CdxLeaf* ptr = (DBFCDX_Internal.CdxLeaf*)((DBFCDX_Internal.BufferFile)gcHandle.Target).readp(ofs);
        int num = *(sbyte*)((byte*)ptr + 23);
        return Module1.cdxLeaf_getRecnoCvt(ptr, c, keyCvt, *(int*)((byte*)c + 68) * num);
    }

    /// <summary>
    /// The header offset is stored at 56 before validation, so it remains set even when 1113 is
    /// returned. The header is accepted only when byte 15 is at most 1 and bit 0x20 of byte 14 is
    /// set. The key length must be between 0 and 492, so that keyLen+8 fits in 500.
    /// </summary>
    internal static unsafe int LoadTagDiskHeader(DBFCDX_Internal.CdxTag* c, int header)
    {
        *(int*)((byte*)c + 56) = header;
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)c + 4)));
        DBFCDX_Internal.CdxTag.DiskHeader* ptr = (DBFCDX_Internal.CdxTag.DiskHeader*)((DBFCDX_Internal.BufferFile)gcHandle.Target).readp(header);
        byte* headerBytes = (byte*)ptr;
        if (*(sbyte*)(headerBytes + 15) <= 1 && (*(sbyte*)(headerBytes + 14) & 32) != 0)
        {
            short keyLength = *(short*)(headerBytes + 12);
            if (keyLength < 0 || keyLength + 8 > 500)
            {
                return 1113;
            }
            *(int*)((byte*)c + 44) = keyLength;
            *(int*)((byte*)c + 32) = *(short*)(headerBytes + 502);
            *(int*)((byte*)c + 24) = *(sbyte*)(headerBytes + 14) & 1;
            *(int*)((byte*)c + 28) = *(sbyte*)(headerBytes + 14) & 2;
            *(int*)((byte*)c + 36) = *(sbyte*)(headerBytes + 14) & 4;
            *(int*)((byte*)c + 60) = *(int*)headerBytes;
            *(sbyte*)((byte*)c + 80) = *(sbyte*)(headerBytes + 14);
            *(short*)((byte*)c + 76) = *(short*)(headerBytes + 510);
            *(short*)((byte*)c + 78) = *(short*)(headerBytes + 506);
            int num4 = *(int*)((byte*)c + 44);
            int num5 = num4 + 8;
            // Entries per page and the half-page byte size follow from the entry width. With
            // keyLen 10, the width is 18, giving 27 entries and (27+1)/2*18 = 252.
            short num6 = (short)(500 / num5);
            *(short*)((byte*)c + 74) = num6;
            *(short*)((byte*)c + 72) = (short)((num6 + 1) / 2 * num5);
            *(short*)((byte*)c + 82) = 1;
            // Counts the significant bits in the key length: 10 gives 4 bits. The field at 92 then
            // becomes (8-4) | 10<<8 = 2564.
            int num7 = num4;
            int num8 = 0;
            while (num7 != 0)
            {
                num8++;
                num7 >>= 1;
            }
            sbyte b2 = (sbyte)num8;
            *(sbyte*)((byte*)c + 95) = b2;
            *(short*)((byte*)c + 92) = (short)(8 - b2 | num4 << 8);
            return 0;
        }
        return 1113;
    }

    /// <summary>
    /// The Cdx pointer is used as the order bag. The btree fields must be initialised before the
    /// header is loaded, because the header read uses the BufferFile handle that InitBtreeForOrder
    /// sets.
    /// </summary>
    internal static unsafe int OpenTagWithHeader(DBFCDX_Internal.CdxTag* c, DBFCDX_Internal.Cdx* cdxp, sbyte* tagName, int headerOfs, int nPos)
    {
        Module1.InitBtreeForOrder((DBFCDX_Internal.Btree*)c, (DBFCDX_Internal.OrderBagBase*)cdxp, tagName, nPos);
        return Module1.LoadTagDiskHeader(c, headerOfs);
    }

    /// <summary>
    /// Orders tags by the header offset stored at 56: a lower offset for tagp1 gives -1. Equal
    /// offsets give 1, so this never returns 0.
    /// </summary>
    internal static unsafe int CompareTagHeaders(DBFCDX_Internal.CdxTag* tagp1, DBFCDX_Internal.CdxTag* tagp2)
    {
        int num = -1;
        if (*(int*)((byte*)tagp1 + 56) >= *(int*)((byte*)tagp2 + 56))
        {
            num = -num;
        }
        return num;
    }

    internal static unsafe void ReadTagExpression(DBFCDX_Internal.CdxTag* thisp, sbyte* expr, uint len)
    {
        Module1.ReadTagExpressionBytes(thisp, expr, len);
    }

    /// <summary>
    /// The expression length from the header's field at 510 is clamped to len; a negative value
    /// becomes a large unsigned number, so len applies. The bytes are read from 512 past the header
    /// offset, and no terminator is added.
    /// </summary>
    internal static unsafe void ReadTagExpressionBytes(DBFCDX_Internal.CdxTag* c, sbyte* expr, uint len)
    {
        short num = *(short*)((byte*)c + 76);
        uint num2;
        if ((uint)num < len)
        {
            num2 = (uint)num;
        }
        else
        {
            num2 = len;
        }
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)c + 4)));
        ((DBFCDX_Internal.BufferFile)gcHandle.Target).read(*(int*)((byte*)c + 56) + 512, (void*)expr, num2, 0);
    }
}
