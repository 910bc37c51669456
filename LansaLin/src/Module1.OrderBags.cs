/*
 * Manages native order bags and the orders inside them, turns parse trees into record lists,
 * buffers index keys for writing, and frees GCHandle slots. Every struct is reached through raw
 * byte offsets, and managed objects such as the BufferFile are kept as GCHandle values stored in
 * int fields. OpenOrderBag constructs and opens a Cdx, then links it into an OrderBagList.
 * CreateOrder constructs an order, opens its tag and links it into the bag's order list at offset
 * 24. Keys flow through an OrderOutput in a fixed order: InitOrderOutput, then AppendKey or
 * AppendUniqueKey calls, then DisposeOrderOutput to write the rest and free the buffer.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using LansaLin.DBFCDX_Internal;

internal partial class Module1
{
    /// <summary>
    /// Appends a fresh page at the current effective length of the Cdx stored at tag offset 8. For
    /// example, a length of 4096 becomes the new page number. That number is reported through
    /// brotherPagep and, when thisp is given, stored in thisp's link field at offset 8. The new
    /// page gets zeroed shorts at offsets 0 and 2 and -1 in both int links. The link at offset 4
    /// then takes curPage unless curPage is 0.
    /// </summary>
    internal unsafe static CdxPageBase* CreateIndexPage(CdxPageBase* thisp, CdxTag* tagp, int curPage, int* brotherPagep)
    {
        CdxPageBase* cdxPageBase;
        int pageNumber;
        int length = Module1.GetEffectiveLength((Cdx*)(*(int*)((long)tagp + (long)8)));
        *brotherPagep = length;
        pageNumber = length;
        if (thisp != null)
        {
            *(int*)((long)thisp + (long)8) = pageNumber;
        }
        cdxPageBase = (CdxPageBase*)Module1.LoadPage((Cdx*)(*(int*)((long)tagp + (long)8)), pageNumber);
        *((short*)cdxPageBase) = 0;
        *(short*)((long)cdxPageBase + (long)2) = 0;
        *(int*)((long)cdxPageBase + (long)8) = -1;
        *(int*)((long)cdxPageBase + (long)4) = -1;
        if (curPage != 0)
        {
            *(int*)((long)cdxPageBase + (long)4) = curPage;
        }
        return cdxPageBase;
    }

    /// <summary>
    /// Walks a singly linked list in which the list's first int points to the first link and each
    /// link's first int points to the next. An empty list returns 0.
    /// </summary>
    internal unsafe static int CountLinks(ListBase* c)
    {
        SLink* link;
        int count = 0;
        link = (SLink*)(*(int*)c);
        if (link != null)
        {
            do
            {
                count = count + 1;
                link = ((SLink*)(*(int*)link));
            }
            while (link != null);
        }
        return count;
    }

    /// <summary>
    /// Comparator for InsertLink that ignores both links and always returns -1.
    /// </summary>
    internal unsafe static int ComparePreceding(SLink* c, SLink* d)
    {
        return -1;
    }

    /// <summary>
    /// Comparator for InsertLink that ignores both links and always returns 1.
    /// </summary>
    internal unsafe static int CompareFollowing(SLink* c, SLink* d)
    {
        return 1;
    }

    /// <summary>
    /// Frees the two native blocks at offsets 28 and 20, then recovers the BufferFile from the
    /// GCHandle at offset 4. If the file is still valid, it is flushed and closed. Afterwards the
    /// handle's target is set to null, but the handle itself is not freed here.
    /// </summary>
    internal unsafe static void ReleaseOrderBagResources(OrderBagBase* c)
    {
        Helpers.FreeNative((void*)(*(int*)((long)c + (long)28)));
        Helpers.FreeNative((void*)(*(int*)((long)c + (long)20)));
        BufferFile target = (BufferFile)GCHandle.FromIntPtr(new IntPtr(*(int*)((long)c + (long)4))).Target;
        BufferFile bufferFile = (BufferFile)target;
        if (bufferFile.valid() != 0)
        {
            bufferFile.flush(1);
            ((CmxFile)bufferFile).Close();
        }
        GCHandle gCHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)((long)c + (long)4)));
        gCHandle.Target = null;
    }

    /// <summary>
    /// Unlinks the order from the bag's list at offset 24 before destroying it, so the list never
    /// holds a freed pointer. Scopes are cleared first, then the order is destructed and its memory
    /// freed.
    /// </summary>
    internal unsafe static void RemoveOrder(OrderBagBase* c, Order* op)
    {
        Module1.RemoveLink((ListBase*)((long)c + (long)24), op, &Module1.MatchLinkPointer);
        Module1.ClearOrderScopes(op);
        if (op != null)
        {
            Module1.DestructOrder(op);
            Helpers.FreeNative(op);
        }
    }

    /// <summary>
    /// Frees the GCHandle in the tag's slot at offset 4 and zeroes the slot.
    /// </summary>
    internal unsafe static void FreeTagHandle(CdxTag* c)
    {
        HandleSlot* slot = (HandleSlot*)((long)c + (long)4);
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)slot));
        handle.Free();
        *(int*)slot = 0;
    }

    /// <summary>
    /// Returns thisp when name equals either of two strings in one block. The first string starts
    /// at the pointer stored at offset 28. The second starts at that pointer plus the int offset
    /// stored at 32. When neither matches, returns null.
    /// </summary>
    internal unsafe static OrderBagBase* FilterOrderBagByName(OrderBagBase* thisp, sbyte* name)
    {
        OrderBagBase* result;
        int names = *(int*)((long)thisp + (long)28);
        if ((Module1.CompareOrdinalStrings((sbyte*)names, name) == 0 ? false : Module1.CompareOrdinalStrings((sbyte*)(*(int*)((long)thisp + (long)32) + names), name) != 0))
        {
            result = null;
        }
        else
        {
            result = thisp;
        }
        return result;
    }

    /// <summary>
    /// Same match as FilterOrderBagByName: returns the bag on an ordinal match with either name,
    /// otherwise null.
    /// </summary>
    internal unsafe static OrderBagBase* CheckOrderBagName(OrderBagBase* c, sbyte* name)
    {
        int names = *(int*)((long)c + (long)28);
        if ((Module1.CompareOrdinalStrings((sbyte*)names, name) == 0 ? false : Module1.CompareOrdinalStrings((sbyte*)(*(int*)((long)c + (long)32) + names), name) != 0))
        {
            return null;
        }
        return c;
    }

    internal unsafe static void FreeOrderBagHandle(OrderBagBase* c)
    {
        HandleSlot* slot = (HandleSlot*)((long)c + (long)4);
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)slot));
        handle.Free();
        *(int*)slot = 0;
    }

    /// <summary>
    /// Counts the orders in the bag's linked list at offset 24.
    /// </summary>
    internal unsafe static int GetOrderCount(OrderBagBase* thisp)
    {
        return Module1.CountLinks((ListBase*)((long)thisp + (long)24));
    }

    internal unsafe static int GetBagOrderCount(OrderBagBase* c)
    {
        return Module1.CountLinks((ListBase*)((long)c + (long)24));
    }

    /// <summary>
    /// Stores the pointer truncated to an int at offset 12.
    /// </summary>
    internal unsafe static void SetSharedPointer(OrderBagBase* thisp, void* pShared)
    {
        *(int*)((long)thisp + (long)12) = (int)pShared;
    }

    /// <summary>
    /// Copies the first name string (offset 28) into dest, bounded by len through CopyString.
    /// </summary>
    internal unsafe static void CopyOrderBagName(OrderBagBase* c, sbyte* dest, uint len)
    {
        Module1.CopyString((sbyte*)(*(int*)((long)c + (long)28)), dest, len);
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void ReleaseGCHandle(HandleSlot* c)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)c));
        handle.Free();
        *(int*)c = 0;
    }

    internal unsafe static void FreeNativeBuffer2(void* p)
    {
        Helpers.FreeNative(p);
    }

    internal unsafe static void FreeNativeBlock(void* p)
    {
        Helpers.FreeNative(p);
    }

    internal unsafe static void CloseOrderBag(OrderBag* thisp)
    {
        Module1.CommitIndex((Cdx*)thisp);
    }

    /// <summary>
    /// Both key lookups below pass straight through; they differ only in which finder they call.
    /// </summary>
    internal unsafe static void* GetOrderKeyForRecord(OrderBag* thisp, int recno)
    {
        return Module1.FindKeyForRecord(thisp, recno);
    }

    internal unsafe static void* GetOrderKeyForRecordAlt(OrderBag* thisp, int recno)
    {
        return Module1.FindKeyForRecordAlt(thisp, recno);
    }

    /// <summary>
    /// Returns an existing order with the same name instead of creating a duplicate. Otherwise it
    /// allocates 172 bytes and constructs an order in them. The constructed flag makes the finally
    /// block free the raw memory only when ConstructOrder throws. The order joins the bag's list at
    /// offset 24, placed by funp, only when the tag opens and the expressions compile.
    /// </summary>
    internal unsafe static Order* CreateOrder(OrderBag* c, sbyte* ordName, int header, delegate*<SLink*, SLink*, int> funp, int nPos)
    {
        Order* order;
        Order* existing = Module1.FindOrderByName((OrderBagBase*)c, ordName);
        if (existing != null)
        {
            return existing;
        }
        Order* memory = (Order*)Helpers.AllocNative(172);
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                order = Module1.ConstructOrder(memory);
                constructed = true;
            }
            else
            {
                order = null;
                constructed = true;
            }
        }
        finally
        {
            if (!constructed)
            {
                Module1.FreeNativeBlock(memory);
            }
        }
        existing = order;
        // CompileOrderExpressions runs only if OpenTagWithHeader returned 0. Either step failing
        // sends the order down the teardown branch, and null is returned.
        if ((Module1.OpenTagWithHeader((CdxTag*)order, (Cdx*)c, ordName, header, nPos) != 0 ? false : Module1.CompileOrderExpressions(order) == 0))
        {
            Module1.InsertLink((ListBase*)((long)c + (long)24), (SLink*)order, funp);
        }
        else
        {
            Module1.ClearOrderScopes(order);
            if (order != null)
            {
                Module1.DestructOrder(order);
                Helpers.FreeNative(order);
            }
            existing = null;
        }
        return existing;
    }

    /// <summary>
    /// Builds a new order from a descriptor without a name lookup and without linking it into the
    /// bag's list. CreateTag is skipped when ApplyNewOrderDesc already failed. On any failure the
    /// partly built order is torn down and null is returned.
    /// </summary>
    internal unsafe static Order* CreateOrderFromDescriptor(OrderBag* c, NewOrderDesc* descp)
    {
        Order* order;
        Order* memory = (Order*)Helpers.AllocNative(172);
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                order = Module1.ConstructOrder(memory);
                constructed = true;
            }
            else
            {
                order = null;
                constructed = true;
            }
        }
        finally
        {
            if (!constructed)
            {
                Module1.FreeNativeBlock(memory);
            }
        }
        Order* result = order;
        if ((Module1.ApplyNewOrderDesc(order, descp) != 0 ? true : Module1.CreateTag((Cdx*)c, (CdxTag*)order, (NewBtreeDesc*)descp) != 0))
        {
            Module1.ClearOrderScopes(order);
            if (order != null)
            {
                Module1.DestructOrder(order);
                Helpers.FreeNative(order);
            }
            return null;
        }
        return result;
    }

    internal unsafe static void ReleaseOrderBag(OrderBag* thisp)
    {
        Module1.ReleaseCdx((Cdx*)thisp);
    }

    /// <summary>
    /// Tears down one order: clears scopes, destructs it and frees it. It returns the pointer value
    /// it was given, now freed; the second argument is ignored.
    /// </summary>
    internal unsafe static void* DisposeOrder(Order* op, void* __unnamed001)
    {
        Module1.ClearOrderScopes(op);
        if (op != null)
        {
            Module1.DestructOrder(op);
            Helpers.FreeNative(op);
        }
        return op;
    }

    /// <summary>
    /// Picks the comparator from the int at offset 8 of the bag: nonzero uses ComparePreceding,
    /// zero uses CompareFollowing. Where the bag lands is then decided by InsertLink.
    /// </summary>
    internal unsafe static void InsertOrderBagIntoList(OrderBagList* c, OrderBag* obp)
    {
        delegate*<SLink*, SLink*, int> compare;
        if (*(int*)((long)obp + (long)8) != 0)
        {
            compare = &Module1.ComparePreceding;
        }
        else
        {
            compare = &Module1.CompareFollowing;
        }
        Module1.InsertLink((ListBase*)c, (SLink*)obp, compare);
    }

    /// <summary>
    /// Does nothing and returns null when obp equals ptr. Otherwise the bag is released only when
    /// ptr is null or the bag's int at offset 8 is zero. In that case its orders, its Cdx state and
    /// its memory are freed, and the freed pointer is returned. Any other case returns null.
    /// </summary>
    internal unsafe static void* TryReleaseOrderBag(OrderBag* obp, void* ptr)
    {
        if (obp != ptr)
        {
            if (ptr == null || *(int*)((long)obp + (long)8) == 0)
            {
                Module1.ReleaseOrderBagOrders(obp);
                if (obp != null)
                {
                    Module1.DestructCdx((Cdx*)obp);
                    Helpers.FreeNative(obp);
                }
                return obp;
            }
        }
        return null;
    }

    /// <summary>
    /// Allocates and constructs a 172-byte Cdx, guarding ConstructCdx the same way CreateOrder
    /// does. On a successful OpenCdx the bag is linked into the list, using the same comparator
    /// choice as InsertOrderBagIntoList. On failure it is destructed and freed, and null is
    /// returned.
    /// </summary>
    internal unsafe static OrderBag* OpenOrderBag(OrderBagList* c, sbyte* orderBagName, int openMode, int nOrders)
    {
        OrderBag* orderBag;
        OrderBag* memory = (OrderBag*)Helpers.AllocNative(172);
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                Module1.ConstructCdx((Cdx*)memory);
                orderBag = memory;
                constructed = true;
            }
            else
            {
                orderBag = null;
                constructed = true;
            }
        }
        finally
        {
            if (!constructed)
            {
                Module1.FreeNativeChunk(memory);
            }
        }
        delegate*<SLink*, SLink*, int> compare;
        OrderBag* result = orderBag;
        if (Module1.OpenCdx((Cdx*)orderBag, orderBagName, openMode, nOrders) == 0)
        {
            if (*(int*)((long)orderBag + (long)8) != 0)
            {
                compare = &Module1.ComparePreceding;
            }
            else
            {
                compare = &Module1.CompareFollowing;
            }
            Module1.InsertLink((ListBase*)c, (SLink*)orderBag, compare);
        }
        else
        {
            if (orderBag != null)
            {
                Module1.DestructCdx((Cdx*)orderBag);
                Helpers.FreeNative(orderBag);
            }
            result = null;
        }
        return result;
    }

    /// <summary>
    /// Unlinks the bag by pointer match before releasing its orders and memory.
    /// </summary>
    internal unsafe static void RemoveOrderBag(OrderBagList* c, OrderBag* obp)
    {
        Module1.RemoveLink((ListBase*)c, obp, &Module1.MatchLinkPointer);
        Module1.ReleaseOrderBagOrders(obp);
        if (obp != null)
        {
            Module1.DestructCdx((Cdx*)obp);
            Helpers.FreeNative(obp);
        }
    }

    /// <summary>
    /// Returns 1 when the int at offset 8 is zero, otherwise 0.
    /// </summary>
    internal unsafe static int IsOrderBagUnlinked(OrderBag* obp)
    {
        int result;
        if (*(int*)((long)obp + (long)8) == 0)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result;
    }

    internal unsafe static void FreeNativeChunk(void* p)
    {
        Helpers.FreeNative(p);
    }

    /// <summary>
    /// Recursively counts terms in the children, found at offset 8 and chained through offset 12.
    /// If any child's token at offset 4 is not literal, the children's sum is the result.
    /// Otherwise, or with no children, the node adds its own CountIndexTerms, but only if its token
    /// is non-literal and not 265. It must also not be kind 258 unless IsIndexedTerm holds and it
    /// has children.
    /// </summary>
    internal unsafe static int CountParseTreeTerms(ParseTree* thisp)
    {
        ParseTree* child;
        bool allLiteral = true;
        int total = 0;
        int childCount = 0;
        child = (ParseTree*)(*(int*)((long)thisp + (long)8));
        if (child != null)
        {
            do
            {
                total += Module1.CountParseTreeTerms(child);
                if (Module1.IsLiteralToken(*(int*)((long)child + (long)4)) == 0)
                {
                    allLiteral = false;
                }
                child = (ParseTree*)(*(int*)((long)child + (long)12));
                childCount = childCount + 1;
            }
            while (child != null);
            if (!allLiteral)
            {
                return total;
            }
        }
        if (Module1.IsLiteralToken(*(int*)((long)thisp + (long)4)) == 0 && *(int*)((long)thisp + (long)4) != 265)
        {
            if (*(int*)thisp != 258 || (Module1.IsIndexedTerm(thisp) != 0 && childCount != 0))
            {
                total = Module1.CountIndexTerms(thisp) + total;
            }
        }
        return total;
    }

    /// <summary>
    /// Rewrites the token at offset 4 by swapping 273 with 277 and 274 with 276. 275 and any other
    /// value stay unchanged; for example, 274 becomes 276.
    /// </summary>
    internal unsafe static void MapComparisonOperator(ParseTree* thisp)
    {
        switch (*(int*)((long)thisp + (long)4) - 273)
        {
            case 0:
            {
                *(int*)((long)thisp + (long)4) = 277;
                break;
            }
            case 1:
            {
                *(int*)((long)thisp + (long)4) = 276;
                break;
            }
            case 2:
            {
                break;
            }
            case 3:
            {
                *(int*)((long)thisp + (long)4) = 274;
                break;
            }
            case 4:
            {
                *(int*)((long)thisp + (long)4) = 273;
                break;
            }
        }
    }

    /// <summary>
    /// A kind-278 node whose first child has a literal token gets its two children swapped. The
    /// child list is emptied, then the second child and the first are added back in that order. The
    /// operator token is then remapped to match. Kind-278 nodes are not descended into; all other
    /// nodes recurse over every child.
    /// </summary>
    internal unsafe static void SimplifyParseTree(ParseTree* thisp)
    {
        ParseTree* child;
        if (*(int*)thisp == 278)
        {
            ParseTree* first = (ParseTree*)(*(int*)((long)thisp + (long)8));
            if (Module1.IsLiteralToken(*(int*)((long)first + (long)4)) != 0)
            {
                ParseTree* second = (ParseTree*)(*(int*)((long)first + (long)12));
                *(int*)((long)thisp + (long)8) = 0;
                Module1.AddChild(thisp, second);
                Module1.AddChild(thisp, first);
                Module1.MapComparisonOperator(thisp);
            }
            return;
        }
        child = (ParseTree*)(*(int*)((long)thisp + (long)8));
        if (child != null)
        {
            do
            {
                Module1.SimplifyParseTree(child);
                child = ((ParseTree*)(*(int*)((long)child + (long)12)));
            }
            while (child != null);
        }
    }

    /// <summary>
    /// Runs in a fixed order: count terms, normalize every node, then simplify. TransformParseTree
    /// may return a different root, so the caller must use the returned pointer.
    /// </summary>
    internal unsafe static ParseTree* OptimizeParseTree(ParseTree* thisp)
    {
        Module1.CountParseTreeTerms(thisp);
        thisp = Module1.TransformParseTree(thisp, &Module1.NormalizeParseNode);
        Module1.SimplifyParseTree(thisp);
        return thisp;
    }

    /// <summary>
    /// Ignores the tree and returns a new, initialized 24-byte record list sized by CountEg.
    /// </summary>
    internal unsafe static RecordList* CreateRecordList(ParseTree* c)
    {
        RecordList* recordList;
        uint size = (uint)Module1.CountEg;
        recordList = (RecordList*)Helpers.AllocNative(24);
        Module1.InitRecordList(recordList, size);
        return recordList;
    }

    /// <summary>
    /// Dispatches on node kind and token. Kind 278 goes to the comparison builder. Tokens 268 and
    /// 269 go to the and/or builders. Token 270 builds its first child's list and merges it in
    /// place. Token 36 returns a fresh list sized by CountEg. Term tokens 258, 265, 266 and 282 go
    /// to BuildTermRecordList. Anything else yields null.
    /// </summary>
    internal unsafe static RecordList* BuildRecordList(ParseTree* thisp)
    {
        int token = *(int*)((long)thisp + (long)4);
        if (*(int*)thisp == 278)
        {
            return Module1.BuildComparisonRecordList(thisp);
        }
        if (token == 268)
        {
            return Module1.BuildAndRecordList(thisp);
        }
        if (token == 269)
        {
            return Module1.BuildOrRecordList(thisp);
        }
        if (token == 270)
        {
            RecordList* recordListPointer = Module1.BuildRecordList((ParseTree*)(*(int*)((long)thisp + (long)8)));
            Module1.MergeRecordLists(recordListPointer);
            return recordListPointer;
        }
        if (token == 36)
        {
            uint size = (uint)Module1.CountEg;
            RecordList* recordList = (RecordList*)Helpers.AllocNative(24);
            Module1.InitRecordList(recordList, size);
            return recordList;
        }
        switch (token)
        {
            case 258:
            case 265:
            case 266:
            case 282:
            {
                return Module1.BuildTermRecordList(thisp);
            }
        }
        return null;
    }

    internal static int GetDefaultSegmentSize()
    {
        return Module1.CountEf;
    }

    /// <summary>
    /// Allocates len bytes with new and copies them byte by byte. With len 0 the block is returned
    /// with nothing copied.
    /// </summary>
    internal unsafe static void* CloneNativeBuffer(void* src, uint len)
    {
        void* target = Module1.@new(len);
        uint remaining = len;
        byte* source = (byte*)src;
        byte* dest = (byte*)target;
        if (remaining != 0)
        {
            do
            {
                remaining = remaining - 1;
                *dest = *source;
                dest = dest + 1;
                source = source + 1;
            }
            while (remaining != 0);
        }
        return target;
    }

    /// <summary>
    /// Visits orders by number starting at 1 until getOrderByNumber returns null. For each, it
    /// deletes the block at offset 48 and zeroes the field so it is not deleted twice.
    /// </summary>
    internal unsafe static void ClearOrderKeys(TableIndex tablep)
    {
        Order* order;
        int number = 1;
        order = tablep.getOrderByNumber(1);
        if (order != null)
        {
            do
            {
                Module1.delete((void*)(*(int*)((long)order + (long)48)));
                *(int*)((long)order + (long)48) = 0;
                number = number + 1;
                order = tablep.getOrderByNumber(number);
            }
            while (order != null);
        }
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void ReleaseTypedHandle(ObjectHandleSlot* c)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)c));
        handle.Free();
        *(int*)c = 0;
    }

    /// <summary>
    /// The measured length includes the terminating zero, so "NAME" gives 5. If the current offset
    /// at 76 plus that length exceeds 512, it returns 1 and writes nothing. For example, offset 10
    /// gives 15, which fits. The length is stored at byte 506 of the header page and in the tag at
    /// offset 78. The bytes then go into the page at header + 512, starting at the offset from 76.
    /// </summary>
    internal unsafe static int WriteTagExpression(CdxTag* c, sbyte* expr)
    {
        int length;
        sbyte current;
        sbyte* cursor = expr;
        do
        {
            current = *cursor;
            cursor = cursor + 1;
        }
        while (current != 0);
        length = (int)((long)cursor - (long)expr);
        if ((int)((long)(*(short*)((long)c + (long)76)) + (long)length) > 512)
        {
            return 1;
        }
        BufferFile target = (BufferFile)GCHandle.FromIntPtr(new IntPtr(*(int*)((long)c + (long)4))).Target;
        BufferFile bufferFile = (BufferFile)target;
        short storedLength = (short)length;
        *(short*)((long)bufferFile.readpUpdate(*(int*)((long)c + (long)56)) + (long)506) = storedLength;
        *(short*)((long)c + (long)78) = storedLength;
        int expressionPage = *(int*)((long)c + (long)56) + 512;
        BufferFile bufferFile1 = (BufferFile)GCHandle.FromIntPtr(new IntPtr(*(int*)((long)c + (long)4))).Target;
        byte* page = (byte*)bufferFile1.readpUpdate(expressionPage);
        uint remaining = (uint)length;
        byte* source = (byte*)expr;
        byte* dest = (byte*)((long)page + (long)(*(short*)((long)c + (long)76)));
        if (length != 0)
        {
            do
            {
                remaining = remaining - 1;
                *dest = *source;
                dest = dest + 1;
                source = source + 1;
            }
            while (remaining != 0);
        }
        return 0;
    }

    /// <summary>
    /// Stores custom at offset 36 and mirrors it into bit value 4 of byte 14 of the on-disk header.
    /// Any nonzero value sets the bit; zero clears it, since &amp; -5 keeps every other bit.
    /// </summary>
    internal unsafe static void SetCustomTagFlag(CdxTag* c, int custom)
    {
        CdxTag.DiskHeader* header;
        *(int*)((long)c + (long)36) = custom;
        int headerPage = *(int*)((long)c + (long)56);
        BufferFile target = (BufferFile)GCHandle.FromIntPtr(new IntPtr(*(int*)((long)c + (long)4))).Target;
        BufferFile bufferFile = (BufferFile)target;
        header = (CdxTag.DiskHeader*)bufferFile.readpUpdate(headerPage);
        sbyte* flags = (sbyte*)((long)header + (long)14);
        if (custom == 0)
        {
            *flags = (sbyte)(*flags & -5);
        }
        else
        {
            *flags = (sbyte)(*flags | 4);
        }
    }

    /// <summary>
    /// Returns 1 when the code block's GCHandle at offset 4 has no target, otherwise 0.
    /// </summary>
    internal unsafe static int IsCodeBlockEmpty(CodeBlock* c)
    {
        int result;
        if (GCHandle.FromIntPtr(new IntPtr(*(int*)((long)c + (long)4))).Target != null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Field layout: 0 is the tag, 4 the key length, 8 the buffer, 12 the bytes used, 16 the
    /// capacity, and 20 the offset of the last key written, with -1 meaning none. Capacity is the
    /// largest multiple of the key length not above 2048. For example, 12-byte keys give 170 * 12 =
    /// 2040, so the buffer always fills exactly. keyLenTotal must be nonzero, or the division
    /// throws.
    /// </summary>
    internal unsafe static void InitOrderOutput(OrderOutput* c, CdxTag* orderp, int keyLenTotal)
    {
        *(int*)c = (int)orderp;
        *(int*)((long)c + (long)4) = keyLenTotal;
        *(int*)((long)c + (long)12) = 0;
        uint bufferSize = (uint)(((long)(2048 / keyLenTotal)) * (long)keyLenTotal);
        *(int*)((long)c + (long)16) = (int)bufferSize;
        *(int*)((long)c + (long)8) = (int)Helpers.AllocNative(bufferSize);
        *(int*)((long)c + (long)20) = -1;
    }

    /// <summary>
    /// Writes whatever keys remain, then frees the buffer, so it must be the last call on this
    /// OrderOutput.
    /// </summary>
    internal unsafe static void DisposeOrderOutput(OrderOutput* c)
    {
        Module1.WriteKeys((CdxTag*)(*(int*)c), (void*)(*(int*)((long)c + (long)8)), (uint)(*(int*)((long)c + (long)12)));
        *(int*)((long)c + (long)12) = 0;
        Helpers.FreeNative((void*)(*(int*)((long)c + (long)8)));
    }

    /// <summary>
    /// Copies one key at buffer + used and advances used by the key length. Once used reaches
    /// capacity, the whole buffer is written and used is reset. With 12-byte keys that happens
    /// after the 170th key.
    /// </summary>
    internal unsafe static void AppendKey(OrderOutput* c, void* keyp)
    {
        uint remaining = (uint)(*(int*)((long)c + (long)4));
        byte* source = (byte*)keyp;
        byte* dest = (byte*)(*(int*)((long)c + (long)12) + *(int*)((long)c + (long)8));
        if (remaining != 0)
        {
            do
            {
                remaining = remaining - 1;
                *dest = *source;
                dest = dest + 1;
                source = source + 1;
            }
            while (remaining != 0);
        }
        *(int*)((long)c + (long)12) = *(int*)((long)c + (long)12) + *(int*)((long)c + (long)4);
        uint used = (uint)(*(int*)((long)c + (long)12));
        if (used >= (uint)(*(int*)((long)c + (long)16)))
        {
            Module1.WriteKeys((CdxTag*)(*(int*)c), (void*)(*(int*)((long)c + (long)8)), used);
            *(int*)((long)c + (long)12) = 0;
        }
    }

    /// <summary>
    /// Skips the key when bytes 4 onward match the previous key appended through here. The first
    /// four bytes are excluded from the comparison. The loop compares all but the last byte while
    /// they match, then tests the final byte. With a 4-byte key length, every key after the first
    /// is skipped. An accepted key's offset is recorded before AppendKey advances used.
    /// </summary>
    internal unsafe static void AppendUniqueKey(OrderOutput* c, void* keyp)
    {
        uint lastKey = (uint)(*(int*)((long)c + (long)20));
        if (lastKey != uint.MaxValue)
        {
            uint remaining = (uint)(*(int*)((long)c + (long)4) - 4);
            byte* current = (byte*)((long)keyp + (long)4);
            byte* previous = (byte*)((long)((int)lastKey + *(int*)((long)c + (long)8)) + (long)4);
            if (remaining == 0)
            {
                return;
            }
            remaining = remaining - 1;
            while (remaining != 0 && *previous == *current)
            {
                previous = previous + 1;
                current = current + 1;
                remaining = remaining - 1;
            }
            if (*previous == *current)
            {
                return;
            }
        }
        *(int*)((long)c + (long)20) = *(int*)((long)c + (long)12);
        Module1.AppendKey(c, keyp);
    }

    /// <summary>
    /// Writes the buffered keys and resets the count but keeps the buffer for further appends.
    /// </summary>
    internal unsafe static void FlushOrderOutput(OrderOutput* c)
    {
        Module1.WriteKeys((CdxTag*)(*(int*)c), (void*)(*(int*)((long)c + (long)8)), (uint)(*(int*)((long)c + (long)12)));
        *(int*)((long)c + (long)12) = 0;
    }

    /// <summary>
    /// Callback form of AppendKey that always reports success as a one-byte bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool TryAppendKey(void* thisp, byte* keyp)
    {
        Module1.AppendKey((OrderOutput*)thisp, keyp);
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool TryAppendUniqueKey(void* thisp, byte* keyp)
    {
        Module1.AppendUniqueKey((OrderOutput*)thisp, keyp);
        return true;
    }

    /// <summary>
    /// The sort's GCHandle slot sits at offset 46; it is freed and zeroed.
    /// </summary>
    internal unsafe static void FreeSortHandleSlot(Sort* c)
    {
        SortHandleSlot* slot = (SortHandleSlot*)((long)c + (long)46);
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)slot));
        handle.Free();
        *(int*)slot = 0;
    }

    /// <summary>
    /// Table reads the next record number from the Table behind the GCHandle at offset 44. Skip,
    /// Next and Scan call their helpers, and any other kind returns 0.
    /// </summary>
    internal unsafe static int GetRecnoByKind(RecnoGet* c, RecnoGetFunc funp)
    {
        switch (funp)
        {
            case RecnoGetFunc.Table:
            {
                return ((Table)GCHandle.FromIntPtr(new IntPtr(*(int*)((long)c + (long)44))).Target).getNext();
            }
            case RecnoGetFunc.Skip:
            {
                return Module1.SkipRecno(c);
            }
            case RecnoGetFunc.Next:
            {
                return Module1.GetNextRecno(c);
            }
            case RecnoGetFunc.Scan:
            {
                return Module1.ScanRecno(c);
            }
            default:
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// Allocates a GCHandle with a null target and stores its value, as an int, in the slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal unsafe static RecnoHandleSlot* AllocateRecnoHandle(RecnoHandleSlot* c)
    {
        IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)c = (int)handle.ToPointer();
        return c;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void ReleaseRecnoHandle(RecnoHandleSlot* c)
    {
        ((GCHandle)new IntPtr(*(int*)c)).Free();
        *(int*)c = 0;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void ReleaseSortHandle(SortHandleSlot* c)
    {
        ((GCHandle)new IntPtr(*(int*)c)).Free();
        *(int*)c = 0;
    }

    /// <summary>
    /// Resets the int at offset 128 and this slot's flag at 104 + 4 * slot. Only when the int at
    /// offset 36 is zero is the flag set, from the FOR block at 120. An empty FOR block counts as
    /// true. For example, with slot 1 the flag lives at offset 108. When the flag is set, the key
    /// block at 112 fills the buffer at 96 + 4 * slot, using the length at offset 44, and 1 is
    /// returned.
    /// </summary>
    internal unsafe static int EvaluateOrderSlot(Order* c, int slot)
    {
        int result = 0;
        *(int*)((long)c + (long)128) = 0;
        *(int*)((long)(slot * 4) + (long)c + (long)104) = 0;
        if (*(int*)((long)c + (long)36) == 0)
        {
            int condition;
            CodeBlock* forBlock = (CodeBlock*)((long)c + (long)120);
            if (GCHandle.FromIntPtr(new IntPtr(*(int*)((long)forBlock + (long)4))).Target == null)
            {
                condition = 1;
            }
            else
            {
                condition = Module1.EvalCodeBlockCondition(forBlock);
            }
            *(int*)((long)c + (long)104 + (slot * (long)4)) = condition;
        }
        if (*(int*)((long)c + (long)104 + (slot * (long)4)) != 0)
        {
            Module1.EvalCodeBlockString((CodeBlock*)((long)c + (long)112), (void*)(*(int*)((long)c + (long)96 + (slot * (long)4))), *(int*)((long)c + (long)44));
            result = 1;
        }
        return result;
    }

    internal unsafe static int EvaluateDefaultSlot(Order* thisp)
    {
        return Module1.EvaluateOrderSlot(thisp, 0);
    }

    internal unsafe static int EvaluateOrderDefault(Order* c)
    {
        return Module1.EvaluateOrderSlot(c, 0);
    }

    /// <summary>
    /// Returns the result of ReleaseOrder for this order.
    /// </summary>
    internal unsafe static int ResolveOrderSlot(Order* thisp)
    {
        return Module1.ReleaseOrder(thisp);
    }
}
