/*
 * Keeps per-index-order state (key buffers, pending add and delete flags, two scope slots and
 * their code blocks), supplies scanner and parse-tree helpers for an expression parser, and
 * manages record lists built from up to two bitmaps. Order routines read raw memory at fixed
 * offsets: the flags at 104 and 108 decide whether RefreshOrderRecord adds the key at 96 or
 * deletes the key at 100, and ReleaseOrder may clear both flags first. Scope slots are picked
 * through the direction word at 32, so SeekReverse flips it around SeekFirst. Each scanner gets a
 * token buffer, the source at the current character and a position counter it advances, and
 * returns a token type code.
 */
using System;
using LansaLin.DBFCDX_Internal;
using Sytarix.Runtime;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

unsafe partial class Module1
{
    /// <summary>
    /// Returns 0 when a later refresh has nothing to do: either both flags at 104 and 108 are
    /// clear, or both are set and the key buffers at 96 and 100 hold the same bytes over the key
    /// length at 44, in which case both flags are cleared. Otherwise it returns 1 and leaves the
    /// flags alone.
    /// </summary>
    static int ReleaseOrder(Order* order)
    {
        Order* oldKeyFlag;
        int result = 1;
        // Runs before the flags are read, so the flags and key buffers checked below reflect this
        // evaluation.
        EvaluateOrderSlot(order, 1);
        if (*(int*)((nint)order + 104) != 0)
        {
            oldKeyFlag = (Order*)((nint)order + 108);
            // CompareMemoryBytes returning 0 means the two key buffers match byte for byte, so
            // deleting and re-adding the same key would be pointless.
            if (!((*(int*)oldKeyFlag == 0) || (CompareMemoryBytes((void*)*(int*)((nint)order + 96), (void*)*(int*)((nint)order + 100), (uint)(*(int*)((nint)order + 44))) != 0)))
            {
                result = 0;
                *(int*)oldKeyFlag = 0;
                *(int*)((nint)order + 104) = 0;
            }
        }
        else
        {
            oldKeyFlag = (Order*)((nint)order + 108);
            if (*(int*)oldKeyFlag == 0)
            {
                result = 0;
                *(int*)oldKeyFlag = 0;
                *(int*)((nint)order + 104) = 0;
            }
        }
        return result;
    }

    /// <summary>
    /// When the flag at 104 is set, marks the order changed (word 128), removes the key at 96 for
    /// recno and resets the words at 160 and 164 to the shared sentinel value used throughout this
    /// code. Always returns null.
    /// </summary>
    static void* InvalidateOrder(Order* thisp, int recno)
    {
        if (*(int*)((nint)thisp + 104) != 0)
        {
            *(int*)((nint)thisp + 128) = 1;
            DeleteTagKey((CdxTag*)thisp, *(int*)((nint)thisp + 96), recno);
            *(int*)((nint)thisp + 160) = (-1073741824);
            *(int*)((nint)thisp + 164) = (-1073741824);
        }
        return null;
    }

    static void* InvalidateOrderRecord(Order* order, int recno)
    {
        if (*(int*)((nint)order + 104) != 0)
        {
            *(int*)((nint)order + 128) = 1;
            DeleteTagKey((CdxTag*)order, *(int*)((nint)order + 96), recno);
            *(int*)((nint)order + 160) = (-1073741824);
            *(int*)((nint)order + 164) = (-1073741824);
        }
        return null;
    }

    static void* RefreshOrder(Order* thisp, int recno)
    {
        return RefreshOrderRecord(thisp, recno);
    }

    /// <summary>
    /// Applies the pending key changes for recno: the flag at 104 adds the key at 96, and the flag
    /// at 108 deletes the key at 100. The add runs before the delete. Word 128 is set by either
    /// step but never cleared here, so a value left over from an earlier call also triggers the
    /// sentinel reset at the end.
    /// </summary>
    static void* RefreshOrderRecord(Order* order, int recno)
    {
        if (*(int*)((nint)order + 104) != 0)
        {
            *(int*)((nint)order + 128) = 1;
            // A nonzero AddTagKey result is reported as corruption (code 1201) only when the words
            // at 24 and 28 are both zero; otherwise the failure is ignored.
            if ((AddTagKey((CdxTag*)order, *(int*)((nint)order + 96), recno) != 0) && (*(int*)((nint)order + 24) == 0) && (*(int*)((nint)order + 28) == 0))
                RaiseBtreeError((Btree*)order, 1201, GenCodes.EG_CORRUPTION);
        }
        if (*(int*)((nint)order + 108) != 0)
        {
            *(int*)((nint)order + 128) = 1;
            DeleteTagKey((CdxTag*)order, *(int*)((nint)order + 100), recno);
        }
        if (*(int*)((nint)order + 128) != 0)
        {
            *(int*)((nint)order + 160) = (-1073741824);
            *(int*)((nint)order + 164) = (-1073741824);
        }
        return null;
    }

    /// <summary>
    /// The first word of the code block at 112 is a GCHandle to the work area. The area is cast
    /// with "as Table", so an area that isn't a Table yields null and the recno() call throws.
    /// </summary>
    static int SeekCurrentRecord(Order* order)
    {
        WorkArea area;
        IntPtr areaPtr = new IntPtr(*(int*)((nint)order + 112));
        area = (WorkArea)((GCHandle)areaPtr).Target;
        return SeekRecord(order, ((object)area as Table).recno());
    }

    /// <summary>
    /// Adds count to the word at 160 before moving. It returns the number of positions
    /// MoveTagByCount reports, or 0 if a scope is active (word 132) and the new position falls
    /// outside it. The result is also stored at 168.
    /// </summary>
    static int SkipRecords(Order* order, int count)
    {
        int moved, result;
        *(int*)((nint)order + 160) = *(int*)((nint)order + 160) + count;
        moved = MoveTagByCount((CdxTag*)order, count);
        if ((*(int*)((nint)order + 132) != 0) && (IsOutOfScope(order) != 0))
            result = 0;
        else
            result = moved;
        *(int*)((nint)order + 168) = result;
        return result;
    }

    /// <summary>
    /// The two 12-byte scope slots start at 136, and the slot index is (direction at 32 + scopeNum)
    /// &amp; 1. For example, direction 1 and scopeNum 0 select slot 1 at offset 148, so changing
    /// direction swaps which slot serves as which end.
    /// </summary>
    static Order.Scope* GetActiveScope(Order* order, Order.ScopeSpec scopeNum)
    {
        return (Order.Scope*)((nint)order + ((*(int*)((nint)order + 32) + (int)scopeNum) & 1) * 12 + 136);
    }

    /// <summary>
    /// Unlike GetActiveScope, this uses scopeNum as the slot index directly, ignoring direction. A
    /// slot holds a value pointer at +0, a type at +4 and a length at +8. *len always gets the
    /// stored length first, and a type-99998 slot then overwrites it.
    /// </summary>
    static void* GetScopeValue(Order* order, Order.ScopeSpec scopeNum, void* buf, int* len)
    {
        Order.Scope* scope = (Order.Scope*)((nint)order + (int)scopeNum * 12 + 136);
        *len = *(int*)((nint)scope + 8);
        switch (*(int*)((nint)scope + 4))
        {
            case 0:
                return null;
            // The slot value here is a code block. It is evaluated into the caller's buf, capped
            // at the key length at 44, so buf must hold at least that many bytes.
            case 99998:
                int keyLength = *(int*)((nint)order + 44);
                *len = EvalCodeBlockString((CodeBlock*)*(int*)scope, buf, keyLength);
                return buf;
            default:
                return (void*)*(int*)scope;
        }
    }

    /// <summary>
    /// Copies the two code blocks at descriptor offsets 20 and 28 into the order's blocks at 112
    /// and 120 before building the keys. This order matters because SeekCurrentRecord later reads
    /// the work area through the block at 112.
    /// </summary>
    static int ApplyNewOrderDesc(Order* order, NewOrderDesc* descp)
    {
        CopyCodeBlock((CodeBlock*)((nint)order + 112), (CodeBlock*)((nint)descp + 20));
        CopyCodeBlock((CodeBlock*)((nint)order + 120), (CodeBlock*)((nint)descp + 28));
        return InitOrderKeys(order, *(int*)((nint)descp + 4), *(int*)((nint)descp + 8), (int*)((nint)descp + 16));
    }

    /// <summary>
    /// A code block is two GCHandle words: a work area and an ICodeblock. The targets are copied
    /// into the handles dest already owns instead of copying the handle values, so dest's handles
    /// must already be allocated, and each block keeps owning its own handles.
    /// </summary>
    static CodeBlock* CopyCodeBlock(CodeBlock* dest, CodeBlock* src)
    {
        GCHandle srcAreaHandle = (GCHandle)new IntPtr(*(int*)src);
        WorkArea area = (WorkArea)srcAreaHandle.Target;
        GCHandle destAreaHandle = (GCHandle)new IntPtr(*(int*)dest);
        destAreaHandle.Target = area;
        GCHandle srcBlockHandle = (GCHandle)new IntPtr(*(int*)((nint)src + 4));
        ICodeblock block = (ICodeblock)srcBlockHandle.Target;
        GCHandle destBlockHandle = (GCHandle)new IntPtr(*(int*)((nint)dest + 4));
        destBlockHandle.Target = block;
        return dest;
    }

    /// <summary>
    /// Tears down an order: releases both code blocks, frees the two key buffers at 96 and 100 (the
    /// pointers themselves stay in place), then empties both scope slots and resets the
    /// scope-active word and the sentinels.
    /// </summary>
    static void ClearOrderScopes(Order* order)
    {
        ReleaseCodeBlock((CodeBlock*)((nint)order + 120));
        ReleaseCodeBlock((CodeBlock*)((nint)order + 112));
        int count = 2;
        Order* keyPtr = (Order*)((nint)order + 96);
        do
        {
            Helpers.FreeNative((void*)*(int*)keyPtr);
            keyPtr = (Order*)((nint)keyPtr + 4);
            --count;
        } while (count > 0);
        ClearScope(order, Order.ScopeSpec.Top);
        // (direction - 1) & 1 picks the slot not chosen by (direction + 0) & 1. For example,
        // direction 0 gives slot 1. The code empties this slot directly in the same way ClearScope
        // does.
        Order.Scope* scope = (Order.Scope*)((nint)order + (*(int*)((nint)order + 32) - 1 & 1) * 12 + 136);
        int scopeType = *(int*)((nint)scope + 4);
        if (scopeType != 0)
        {
            if (scopeType == 99998)
                ReleaseCodeBlock((CodeBlock*)*(int*)scope);
            Helpers.FreeNative((void*)*(int*)scope);
            *(int*)((nint)scope + 4) = 0;
        }
        *(int*)((nint)order + 132) = *(int*)((nint)order + 152) | *(int*)((nint)order + 140);
        *(int*)((nint)order + 160) = (-1073741824);
        *(int*)((nint)order + 164) = (-1073741824);
    }

    /// <summary>
    /// Empties the slot GetActiveScope would pick. A type-99998 value is released as a code block
    /// and then freed. Afterwards, word 132 is recomputed as the OR of both slots' type words (140
    /// is slot 0 + 4, 152 is slot 1 + 4), so it stays nonzero while either slot is in use.
    /// </summary>
    static void ClearScope(Order* order, Order.ScopeSpec scopeNum)
    {
        Order.Scope* scope = (Order.Scope*)((nint)order + (*(int*)((nint)order + 32) + (int)scopeNum & 1) * 12 + 136);
        int scopeType = *(int*)((nint)scope + 4);
        if (scopeType != 0)
        {
            if (scopeType == 99998)
                ReleaseCodeBlock((CodeBlock*)*(int*)scope);
            Helpers.FreeNative((void*)*(int*)scope);
            *(int*)((nint)scope + 4) = 0;
        }
        *(int*)((nint)order + 132) = *(int*)((nint)order + 152) | *(int*)((nint)order + 140);
        *(int*)((nint)order + 160) = (-1073741824);
        *(int*)((nint)order + 164) = (-1073741824);
    }

    /// <summary>
    /// Flipping the direction with 1 - direction assumes it holds 0 or 1. SeekFirst then works
    /// against the swapped scope slots. Afterwards the direction is restored and the word at 164 is
    /// copied into 160.
    /// </summary>
    static int SeekReverse(Order* order)
    {
        int direction = *(int*)((nint)order + 32);
        *(int*)((nint)order + 32) = 1 - direction;
        int result = SeekFirst(order);
        *(int*)((nint)order + 32) = direction;
        *(int*)((nint)order + 160) = *(int*)((nint)order + 164);
        return result;
    }

    /// <summary>
    /// The argument is ignored; this copies the value GetCompileMode reads (CountGm).
    /// </summary>
    static void StoreCompileMode(sbyte* unused)
    {
        CompileMode = GetCompileMode();
    }

    static void ResetFsCounter()
    {
        CountFs = 0;
    }

    static void ResetExCounter()
    {
        CountEx = 0;
    }

    static void ResetEvCounter()
    {
        CountEv = 0;
    }

    static void ResetEsCounter()
    {
        CountEs = 0;
    }

    /// <summary>
    /// Resets CompareResult to -1 instead of 0.
    /// </summary>
    static void ResetCompareResult()
    {
        CompareResult = -1;
    }

    /// <summary>
    /// Copies src to dest and replaces each single quote with the sequence '+[']+'. Tracing "a'b":
    /// the output is "a'+[']+'b" and the return value is 9, the output length without its
    /// terminator. Each quote needs 6 extra bytes in dest. Only positions reached by the loop are
    /// checked, so the quote written inside the inserted sequence is not expanded again. An empty
    /// src returns 0.
    /// </summary>
    static int EscapeSingleQuotes(sbyte* src, sbyte* dest)
    {
        int pos = 0;
        sbyte* cursor;
        sbyte ch;
        sbyte first = *src;
        *dest = first;
        if (first != 0)
        {
            cursor = src;
            do
            {
                if (*(dest + pos) == '\'')
                {
                    ++pos;
                    *(dest + pos) = (sbyte)'+';
                    ++pos;
                    *(dest + pos) = (sbyte)'[';
                    ++pos;
                    *(dest + pos) = (sbyte)'\'';
                    ++pos;
                    *(dest + pos) = (sbyte)']';
                    ++pos;
                    *(dest + pos) = (sbyte)'+';
                    ++pos;
                    *(dest + pos) = (sbyte)'\'';
                }
                ++pos;
                cursor = (sbyte*)((nint)cursor + 1);
                ch = *cursor;
                *(dest + pos) = ch;
            } while (ch != 0);
        }
        return pos;
    }

    /// <summary>
    /// Maps value types to token type codes. Numeric and String share 262, so a round trip through
    /// TokenTypeToValType turns Numeric into String. Any type not listed gives 260, which maps back
    /// to Long.
    /// </summary>
    static int ValTypeToTokenType(ValType valType)
    {
        switch (valType)
        {
            case ValType.Logic:
                return 266;
            case ValType.Numeric:
            case ValType.String:
                return 262;
            case ValType.Boolean:
                return 264;
            case ValType.Long:
                return 263;
            default:
                return 260;
        }
    }

    /// <summary>
    /// 263, 260 and any unknown code all map to Long, so Long survives a round trip through
    /// ValTypeToTokenType.
    /// </summary>
    static ValType TokenTypeToValType(int tokenType)
    {
        switch (tokenType)
        {
            case 262:
                return ValType.String;
            case 264:
                return ValType.Boolean;
            case 266:
                return ValType.Logic;
            default:
                return ValType.Long;
        }
    }

    /// <summary>
    /// Parse-tree nodes hold the token type at +4, the first child at +8 and the next sibling at
    /// +12. This walks to the end of thisp's sibling chain and links nextp there.
    /// </summary>
    static void AppendSibling(ParseTree* thisp, ParseTree* nextp)
    {
        ParseTree* next;
        while ((next = (ParseTree*)*(int*)((nint)thisp + 12)) != null)
        {
            thisp = next;
        }
        *(int*)((nint)thisp + 12) = (int)nextp;
    }

    static void AddChild(ParseTree* thisp, ParseTree* childp)
    {
        ParseTree* last;
        ParseTree* next;
        *(int*)((nint)childp + 12) = 0;
        if ((last = (ParseTree*)*(int*)((nint)thisp + 8)) != null)
        {
            while ((next = (ParseTree*)*(int*)((nint)last + 12)) != null)
            {
                last = next;
            }
            *(int*)((nint)last + 12) = (int)childp;
        }
        else
        {
            *(int*)((nint)thisp + 8) = (int)childp;
        }
    }

    /// <summary>
    /// oldChildp must be a child of thisp: the loop walks the sibling chain until it finds it and
    /// has no end-of-list check. The new child takes over the old one's sibling link, while the old
    /// child keeps its own link.
    /// </summary>
    static void ReplaceChild(ParseTree* thisp, ParseTree* oldChildp, ParseTree* newChildp)
    {
        if (oldChildp != newChildp)
        {
            ParseTree* prev = (ParseTree*)*(int*)((nint)thisp + 8);
            ParseTree* next;
            if (prev == oldChildp)
            {
                *(int*)((nint)thisp + 8) = (int)newChildp;
            }
            else
            {
                while ((next = (ParseTree*)*(int*)((nint)prev + 12)) != oldChildp)
                {
                    prev = next;
                }
                *(int*)((nint)prev + 12) = (int)newChildp;
            }
            *(int*)((nint)newChildp + 12) = *(int*)((nint)oldChildp + 12);
        }
    }

    /// <summary>
    /// Walks the tree depth first. Leaves of type 265 or 282 release their token string when
    /// HasOwnedString says they own one, and every other node recurses into its children. The node
    /// structures themselves are not released here, so reading a child's sibling after the
    /// recursion still works. Always returns 0.
    /// </summary>
    static int FreeParseTree(ParseTree* thisp)
    {
        ParseTree* child;
        switch (*(int*)((nint)thisp + 4))
        {
            case 265:
            case 282:
                if (HasOwnedString(thisp) != 0) FreeTokenString(thisp);
                break;
            default:
                child = (ParseTree*)*(int*)((nint)thisp + 8);
                while (child != null)
                {
                    FreeParseTree(child);
                    child = (ParseTree*)*(int*)((nint)child + 12);
                }
                break;
        }
        return 0;
    }

    /// <summary>
    /// Folds the comparison codes produced by the scanners (272 to 277) and 267 into the single
    /// code 278.
    /// </summary>
    static int NormalizeTokenType(int tokenType)
    {
        switch (tokenType)
        {
            case 267:
            case 272:
            case 273:
            case 274:
            case 275:
            case 276:
            case 277:
                return 278;
            default:
                return tokenType;
        }
    }

    // Initializes the character buffer.
    static int SetSourceString(sbyte* @string)
    {
        sbyte* end = @string;
        // Walks to the terminator; end then sits one past it, so end - @string - 1 is the string
        // length.
        while (*end++ != 0)
        {
        }

        // Determine length of string
        if ((nuint)((nint)end - (nint)@string - 1) <= 4091u)
        {
            // Allocate a block and copy a string into it
            CharBufferPointer = DuplicateString(@string);
            SetCharBuffer(CharBufferPointer);
            // Resetting CountGn and CountGm starts the new source from a fresh scan state. CountGm
            // is also what GetCompileMode reports.
            CountGn = 0;
            CountGm = 0;
            return 0;
        }
        else
        {
            return 1;
        }
    }

    static int SetSourceStringWithFirstToken(sbyte* @string, int firstTokenType)
    {
        // CountGl is set before the length check, so it changes even when the string is rejected
        // with 1.
        CountGl = firstTokenType;
        sbyte* end = @string;

        while (*end++ != 0);

        int result;
        if ((nuint)((nint)end - (nint)@string - 1) <= 4091u)
        {
            // Allocate a block and copy a string into it
            CharBufferPointer = DuplicateString(@string);
            SetCharBuffer(CharBufferPointer);
            CountGn = 0;
            CountGm = 0;
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result;
    }

    static int GetCompileMode()
    {
        return CountGm;
    }

    static void SetCompileFlag(int flag)
    {
        CompileFlag = flag;
    }

    /// <summary>
    /// Returns the code 279 without consuming input; the other scanners also return 279 for
    /// malformed input.
    /// </summary>
    static int ScanUnknownToken(sbyte* token, sbyte* @string, int* curPosPtr)
    {
        return 279;
    }

    /// <summary>
    /// Skips spaces and tabs, advancing the position by the number skipped (possibly zero), and
    /// returns 261. The token buffer is left untouched.
    /// </summary>
    static int ScanWhitespace(sbyte* token, sbyte* @string, int* curPosPtr)
    {
        int count = 0;
        sbyte ch;
        if ((ch = *@string) != 0)
        {
            do
            {
                if ((ch != 32) && (ch != 9))
                    break;
                ++count;
                ch = *(sbyte*)(count + (nint)@string);
            } while (ch != 0);
        }
        *curPosPtr = *curPosPtr + count;
        return 261;
    }

    // Scans a string enclosed in the quote character found at its start.
    static int ScanQuotedString(sbyte* token, sbyte* @string, int* curPosPtr)
    {
        sbyte quote = *@string;
        @string = (sbyte*)((nint)@string + 1);

        // Copies at most 256 characters, stopping at the closing quote or the terminator. The
        // token buffer therefore needs 257 bytes.
        int length = 0;
        sbyte ch;
        do
        {
            ch = *(sbyte*)(length + (nint)@string);
            *(sbyte*)(length + (nint)token) = ch;
            if ((ch == 0) || (ch == quote))
                break;
            ++length;
        } while (length < 256);
        *(sbyte*)(length + (nint)token) = 0;
        *curPosPtr = *curPosPtr + (length + 2);
        int result;
        // 263 means the character where copying stopped is the quote. An unterminated string, or
        // one cut at 256 characters, gives 279.
        if (*(sbyte*)(length + (nint)@string) != quote)
        {
            result = 279;
        }
        else
        {
            result = 263;
        }
        return result;
    }

    // Checks for a comparison operator: <, <=, <>, =, ==, >, >=
    static int ScanComparisonOperator(sbyte* token, sbyte* @string, int* curPosPtr)
    {
        // Length defaults to 1, so an unrecognised first character still consumes one position and
        // returns 279. The first two source characters are copied before the switch, and the
        // terminator written at length trims the token to the operator. The codes are: > 277, >=
        // 276, = and == 275, < 273, <= 274, <> 272.
        int result, length = 1;
        result = 279;
        *token = *@string;
        sbyte second = *(sbyte*)((nint)@string + 1);
        *(sbyte*)((nint)token + 1) = second;
        int first = *token;
        switch (first)
        {
            case ('>'):
                result = 277;
                if (second != '=')
                    break;
                result = 276;
                length = 2;
                break;
            case ('='):
                result = 275;
                if (second != '=')
                    break;
                length = 2;
                break;
            case ('<'):
                result = 273;
                if (second == '=')
                {
                    result = 274;
                    length = 2;
                }
                else if (second == '>')
                {
                    result = 272;
                    length = 2;
                }
                break;
        }
        *(sbyte*)(length + (nint)token) = 0;
        *curPosPtr = *curPosPtr + length;
        return result;
    }

    /// <summary>
    /// Returns 1 if ch occurs before the terminator. Because the scan stops on the terminator, ch 0
    /// always returns 1, and an empty string returns 1 only for ch 0.
    /// </summary>
    static int ContainsChar(sbyte ch, sbyte* @string)
    {
        int pos = 0;
        sbyte current = *@string;
        if (current != 0)
        {
            while (current != ch)
            {
                ++pos;
                current = *(sbyte*)(pos + (nint)@string);
                if (current == 0)
                    break;
            }
        }
        return *(sbyte*)(pos + (nint)@string) == ch ? 1 : 0;
    }

    /// <summary>
    /// The token type returned is the character code itself.
    /// </summary>
    static int ScanSingleChar(sbyte* token, sbyte* @string, int* curPosPtr)
    {
        ++*curPosPtr;
        *token = *@string;
        *(sbyte*)((nint)token + 1) = 0;
        return *token;
    }

    /// <summary>
    /// A lone minus returns 45 (its own character code) and consumes one position. The pair -&gt;
    /// returns 282 and consumes two.
    /// </summary>
    static int ScanMinusOrArrow(sbyte* token, sbyte* @string, int* curPosPtr)
    {
        *token = (sbyte)45;
        *(sbyte*)((nint)token + 1) = 0;
        ++*curPosPtr;
        sbyte next = *(sbyte*)((nint)@string + 1);
        switch (next)
        {
            case (sbyte)62:
                *(sbyte*)((nint)token + 1) = (sbyte)62;
                *(sbyte*)((nint)token + 2) = 0;
                ++*curPosPtr;
                return 282;
        }
        return 45;
    }

    static int ScanPassThroughChar(sbyte* token, sbyte* @string, int* curPosPtr)
    {
        ++*curPosPtr;
        *token = *@string;
        *(sbyte*)((nint)token + 1) = 0;
        return *token;
    }

    /// <summary>
    /// Writes the two-character token &lt;&gt; with the same code 272 that ScanComparisonOperator
    /// gives &lt;&gt;, but advances only one position.
    /// </summary>
    static int ScanNotEqual(sbyte* token, sbyte* @string, int* curPosPtr)
    {
        *token = (sbyte)60;
        *(sbyte*)((nint)token + 1) = 62;
        *(sbyte*)((nint)token + 2) = 0;
        ++*curPosPtr;
        return 272;
    }

    /// <summary>
    /// Consumes one character, or two when = is doubled. Either way the token is a single = and the
    /// code is 275, matching ScanComparisonOperator.
    /// </summary>
    static int ScanEqual(sbyte* token, sbyte* @string, int* curPosPtr)
    {
        ++*curPosPtr;
        int pos = *curPosPtr;
        sbyte next = *(sbyte*)((nint)@string + 1);
        if (next == 61)
        {
            *curPosPtr = pos + 1;
        }
        *token = (sbyte)61;
        *(sbyte*)((nint)token + 1) = (sbyte)0;
        return 275;
    }

    /// <summary>
    /// Copies from the first character up to, but not including, the first ]. The position advances
    /// by the number copied, so the ] itself stays unconsumed. For example, [ab] gives the token
    /// [ab and an advance of 3. Returns 263, the same code as a closed quoted string.
    /// </summary>
    static int ScanBracketedName(sbyte* token, sbyte* @string, int* curPosPtr)
    {
        sbyte ch;
        sbyte* cursor;
        int length = 0;
        if (*@string != 0)
        {
            cursor = @string;
            do
            {
                ch = *cursor;
                *(sbyte*)(length + (nint)token) = ch;
                if (ch == ']')
                    break;
                ++length;
                ++cursor;
            } while (*cursor != 0);
        }
        *(sbyte*)(length + (nint)token) = (sbyte)'\0';
        *curPosPtr = *curPosPtr + length;
        return 263;
    }

    static int IsLiteralToken(int tokenType)
    {
        return tokenType >= 262 && tokenType <= 264 || tokenType == 266 ? 1 : 0;
    }

    /// <summary>
    /// A record list is 24 bytes: a self pointer at 0, a bit count at 4, and bitmap arrays at 8 and
    /// 16. Only the header words are written here, so callers that later test the bitmap words rely
    /// on them already being zero.
    /// </summary>
    static void InitRecordList(RecordList* list, uint bits)
    {
        *(int*)((nint)list + 4) = (int)bits;
        *(int*)list = (int)list;
    }

    static void InitRecordListWithBitmap(RecordList* list, uint bits)
    {
        *(int*)((nint)list + 4) = (int)bits;
        *(int*)list = (int)list;
        AllocBitMapArray((BitMapArray*)((nint)list + 8), bits);
    }

    /// <summary>
    /// Clearing the self pointer comes first. Each bitmap is freed only if allocated, but the words
    /// are not zeroed afterwards.
    /// </summary>
    static void FreeRecordList(RecordList* list)
    {
        *(int*)list = 0;
        RecordList* first = (RecordList*)((nint)list + 8);
        if (*(int*)first != 0)
        {
            FreeBitMapArray((BitMapArray*)first);
        }
        RecordList* second = (RecordList*)((nint)list + 16);
        if (*(int*)second != 0)
        {
            FreeBitMapArray((BitMapArray*)second);
        }
    }

    /// <summary>
    /// Does nothing if the first bitmap already exists. Otherwise it allocates both bitmaps at the
    /// list's bit count and clears the second.
    /// </summary>
    static void AllocRecordBitmaps(RecordList* list)
    {
        BitMapArray* first = (BitMapArray*)((nint)list + 8);
        if (*(int*)first == 0)
        {
            AllocBitMapArray(first, (uint)(*(int*)((nint)list + 4)));
            BitMapArray* second = (BitMapArray*)((nint)list + 16);
            AllocBitMapArray(second, (uint)(*(int*)((nint)list + 4)));
            ClearBits(second, (uint)(*(int*)((nint)list + 4)));
        }
    }

    /// <summary>
    /// When the second bitmap exists, CopyBits runs between the two arrays over the full bit count.
    /// Otherwise the first bitmap, if allocated, is cleared.
    /// </summary>
    static void MergeRecordLists(RecordList* list)
    {
        RecordList* second;
        if (*(int*)(second = (RecordList*)((nint)list + 16)) != 0)
        {
            CopyBits((BitMapArray*)((nint)list + 8), (BitMapArray*)second, (uint)(*(int*)((nint)list + 4)));
        }
        else
        {
            RecordList* first;
            if (*(int*)(first = (RecordList*)((nint)list + 8)) != 0)
            {
                ClearBits((BitMapArray*)first, (uint)(*(int*)((nint)list + 4)));
            }
        }
    }

    static void AndRecordLists(RecordList* list, RecordList* rl)
    {
        CombineRecordLists(list, rl, &UnionBits);
    }

    static void OrRecordLists(RecordList* list, RecordList* rl)
    {
        CombineRecordLists(list, rl, &IntersectBits);
    }

    /// <summary>
    /// Both arrays are resized using the old count still stored at 4, which is why the new count is
    /// written only afterwards.
    /// </summary>
    static void ResizeRecordList(RecordList* list, uint newBits)
    {
        ResizeBitMapArray((BitMapArray*)((nint)list + 8), newBits, (uint)(*(int*)((nint)list + 4)));
        RecordList* second = (RecordList*)((nint)list + 16);
        if (*(int*)second != 0)
        {
            ResizeBitMapArray((BitMapArray*)second, newBits, (uint)(*(int*)((nint)list + 4)));
        }
        *(int*)((nint)list + 4) = (int)newBits;
    }

    /// <summary>
    /// Copies src by ORing it into a freshly allocated array of the same bit count.
    /// </summary>
    static void CopyBitMapArray(BitMapArray* dest, BitMapArray* src, uint bits)
    {
        AllocBitMapArray(dest, bits);
        OrBitMapArrays(dest, src, bits);
    }

    /// <summary>
    /// Rebuilds list with src's bit count and duplicates each bitmap that src has allocated. Slots
    /// src lacks are not written.
    /// </summary>
    static void CopyRecordList(RecordList* list, RecordList* src)
    {
        InitRecordList(list, (uint)(*(int*)((nint)src + 4)));
        if (*(int*)((nint)src + 8) != 0)
        {
            uint bits = (uint)(*(int*)((nint)list + 4));
            BitMapArray* first = (BitMapArray*)((nint)list + 8);
            AllocBitMapArray(first, bits);
            OrBitMapArrays(first, (BitMapArray*)((nint)src + 8), bits);
        }
        RecordList* srcSecond = (RecordList*)((nint)src + 16);
        if (*(int*)srcSecond != 0)
        {
            uint bits = (uint)(*(int*)((nint)list + 4));
            BitMapArray* second = (BitMapArray*)((nint)list + 16);
            AllocBitMapArray(second, bits);
            OrBitMapArrays(second, (BitMapArray*)srcSecond, bits);
        }
    }

    static RecordList* CloneRecordList(RecordList* src)
    {
        RecordList* list = (RecordList*)Helpers.AllocNative(24u);
        CopyRecordList(list, src);
        return list;
    }

    /// <summary>
    /// The getter keeps a table handle at 44, a started flag at 56 and a record list pointer at 60.
    /// The search starts at 0 on the first call and at the current recno afterwards. It uses the
    /// second bitmap when allocated, otherwise the first, then moves the table to the bit found.
    /// </summary>
    static int GetNextRecno(RecnoGet* getter)
    {
        int current;
        if (*(int*)((nint)getter + 56) == 0)
        {
            current = 0;
        }
        else
        {
            IntPtr tablePtr = new IntPtr(*(int*)((nint)getter + 44));
            current = ((Table)((GCHandle)tablePtr).Target).recno();
        }
        RecordList* list = (RecordList*)*(int*)((nint)getter + 60);
        RecordList* second = (RecordList*)((nint)list + 16);
        RecordList* bitmap;
        if (*(int*)second != 0)
            bitmap = second;
        else
            bitmap = (RecordList*)((nint)list + 8);
        int recno = (int)FindNextSetBit((BitMapArray*)bitmap, (uint)current, (uint)(*(int*)((nint)list + 4)));
        *(int*)((nint)getter + 56) = 1;
        IntPtr indexPtr = new IntPtr(*(int*)((nint)getter + 44));
        GCHandle handle = (GCHandle)indexPtr;
        ((TableIndex)handle.Target).goTo(recno);
        return recno;
    }

    /// <summary>
    /// skipRaw receives the started flag, so the first call skips 0 (staying put) and later calls
    /// skip 1. The result is the new recno, or 0 at end of file.
    /// </summary>
    static int SkipRecno(RecnoGet* getter)
    {
        IntPtr recnoPtr, eofPtr;
        IntPtr skipPtr = new IntPtr(*(int*)((nint)getter + 44));
        GCHandle eofHandle;
        GCHandle skipHandle = (GCHandle)skipPtr;
        ((TableIndex)skipHandle.Target).skipRaw(*(int*)((nint)getter + 56));
        *(int*)((nint)getter + 56) = 1;
        eofPtr = new IntPtr(*(int*)((nint)getter + 44));
        eofHandle = (GCHandle)eofPtr;
        int result;
        if (!((Table)eofHandle.Target).eof())
        {
            recnoPtr = new IntPtr(*(int*)((nint)getter + 44));
            GCHandle recnoHandle = (GCHandle)recnoPtr;
            result = ((Table)recnoHandle.Target).recno();
        }
        else
        {
            result = 0;
        }
        return result;
    }
}
