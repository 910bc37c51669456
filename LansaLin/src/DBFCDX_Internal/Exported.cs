/*
 * Adapts a table engine to integer and pointer based entry points: most wrappers turn engine
 * results of true or false into 1 or 0 and turn nonzero int flags into true. WorkArea and Table
 * expose protected state such as record number, buffer and flags. TableIndex adds index orders
 * held as native pointers: masterOrder_ picks the order that navigation follows, and currency_
 * says whether that order's position still matches the current record. Ordered moves follow one
 * sequence: goCold, EnterOrderScope, a Module1 seek or skip, base.goTo with the record it returns,
 * then ReleaseLock when the bag is dirty. An optional native record list in filterRlp_ narrows
 * skipping and key counting.
 */
namespace LansaLin.DBFCDX_Internal
{
using Sytarix;
using System;
using System.Text;
using System.Runtime.CompilerServices;

public abstract class 
	WorkArea
	:
	Self
{

public int cNew()
{

	return 0;
}

public int cOpen(
	DBOPENINFO 
		descp)
{

	return Open(descp) ? 1 : 0;
}


public void ReleaseResources()
{

	Close();
}

public int addField(
	DBFFIELD 
		infop)
{

	return AddField(ref infop) ? 1 : 0;
}

public int clearFilter()
{

	return ClearFilter() ? 1 : 0;
}

public int fieldCount()
{

	return (int)m_uiFieldCount;
}

/// <summary>
/// fNum indexes m_fields directly with no range check, so it is zero-based here.
/// </summary>
public uint fieldDec(
	int 
		fNum)
{

	return m_fields[fNum].fieldDecimals;
}

public uint fieldLen(
	int 
		fNum)
{

	return m_fields[fNum].fieldLength;
}

public object resultp()
{

	return m_valResult;
}

public void setBof(
	int 
		bof)
{

	m_fBof =(bof != 0) ? true : false;
}

public void setBottom(
	int 
		bottom)
{

	m_fBottom =(bottom != 0) ? true : false;
}

public void setEof(
	int 
		eof)
{

	m_fEof =(eof != 0) ? true : false;
}

public int setFieldExtent(
	uint 
		numFields)
{

	return SetFieldExtent(numFields) ? 1 : 0;
}

public void setFound(
	int 
		found)
{

	m_fFound =(found != 0) ? true : false;
}

public void setTop(
	int 
		top)
{

	m_fTop =(top != 0) ? true : false;
}

public int skip(
	int 
		count)
{

	return Skip(count) ? 1 : 0;
}

public int skipFilter(
	int 
		dir)
{

	return SkipFilter(dir) ? 1 : 0;
}

/***** methods providing public access to protected members *****/

public Encoding GetEncoding()
{

	return m_encoding;
}

public bool GetAnsi()
{

	return m_fAnsi;
}

public bool GetRT_Ansi()
{

	return RDDBase.RT_Ansi;
}

public static WorkArea CurrentArea()
{

	return RDDBase.CurrentWorkarea;
}

/***** methods providing public access to protected members *****/

}

public abstract class 
	Table
	:
	WorkArea
{

public void ReleaseResources()
{

	Close();
}

/// <summary>
/// When RT_AutoShare is 2, the open is forced exclusive by clearing fShared before Open runs.
/// </summary>
public int cOpen(
	DBOPENINFO 
		descp)
{
	if (RT_AutoShare == 2u)
	{
		descp.fShared =false;
	}

	return !Open(descp)? 1 : 0;
}

public bool appended()
{

	return m_fNewRecord;
}

public bool bof()
{

	return m_fBof;
}

public bool changed()
{

	return HotBuffer;
}

public bool commit()
{

	return Flush();
}

/// <summary>
/// Deleted writes its answer through the ref argument, so the false start value is what comes back
/// if it is not set.
/// </summary>
public bool deleted()
{
	bool 
		__ref_lpfDeleted = false;

	Deleted(ref __ref_lpfDeleted);

	return __ref_lpfDeleted;
}

public bool eof()
{

	return m_fEof;
}

public uint fieldOfs(
	int 
		fNum)
{

	return m_fieldOffsets[fNum];
}

public bool forceRel()
{

	return ForceRel();
}

/// <summary>
/// Moves to record 1 but then resets m_lRecno to 0, so the next getNext computes 0+1 and returns
/// record 1 as the first record.
/// </summary>
public bool getNextC()
{
	goTo(1);
	m_lRecno=0;
		
	return true;
}

public void getNextD()
{
}

/// <summary>
/// Always calls goTo, even past the end. With m_lRecCount 5 and m_lRecno 5, nextRec is 6, goTo(6)
/// runs, and 0 is returned.
/// </summary>
public int getNext()
{
	int nextRec = (int) m_lRecno+1;
	goTo(nextRec);
	return nextRec > (int) m_lRecCount ? 0 : nextRec;
}

public bool goTo(
	int 
		recno)
{

	return GoTo((uint)recno);
}

public bool goBottom()
{

	return GoBottom();
}

public bool goCold()
{

	return GoCold();
}

public bool goHot()
{

	return GoHot();
}

public int headerLen()
{

	return (int)m_uiDataOffs;
}

/// <summary>
/// A record fails if RT_Deleted hides deleted records and this one is deleted. Otherwise the filter
/// codeblock, if there is one, is evaluated and its result in resultp is read with
/// Convert.ToBoolean.
/// </summary>
public bool meetsFilter()
{
	if (RDDBase.RT_Deleted && deleted())
	{
		return false;
	}

	if (filter() != null)
	{
		EvalBlock(filter());
		if (! System.Convert.ToBoolean(resultp()))
		{
			return false;
		}
	}

	return true;
}

public string name()

{
	return m_fileName;
}

public bool pack()
{

	return Pack();
}

public DBRELINFO pendingRel()
{

	return m_lpdbriPending;
}

public bool readOnly()
{

	return m_fReadOnly;
}

public int recCount()
{
	uint 
		lpulRecCount = 0;

	Reccount(ref lpulRecCount);

	return (int)lpulRecCount;
}

public uint recLen()
{

	return m_uiRecSize;
}

public int recno()
{

	return (int)m_lRecno;
}

/// <summary>
/// Record numbers are 1-based: with a header length of 98 and a record length of 20, record 3
/// starts at 20*2+98 = 138.
/// </summary>
public int recOfs(
	int 
		recno)
{

	return (int)recLen() * (recno - 1) + headerLen();
}

public byte[] recp()

{
	return m_lpbBuffer;
}

public bool recpValid()
{

	return m_fBuffValid;
}

public void setPendingRel(
	DBRELINFO 
		rel)
{

	m_lpdbriPending = rel;
}

public void setStructural(
	bool 
		flag)
{

	m_header.ProdIndex = flag;
}

public void shared(
	bool 
		pShared)
{

	m_fShared = pShared;
}

public bool shared()
{

	return m_fShared;
}

public bool skip(
	int 
		count)
{

	return Skip(count);
}

public bool skipRaw(
	int 
		count)
{

	return SkipRaw(count);
}

public bool structural()
{

	return m_header.ProdIndex;
}

public bool zap()
{

	return Zap();
}

public static int deletedFlag()
{

	return RDDBase.RT_Deleted ? 1 : 0;
}

public static int calvetro()
{
	return RDDBase.RT_Calvetro ? 1 : 0;
}

/// <summary>
/// A null codeblock means no filter, and meetsFilter then passes the record.
/// </summary>
private Sytarix.Runtime.ICodeblock filter()

{
	return m_dbfi.itmCobExpr;
}

/***** methods providing public access to protected members *****/

protected object resultp()

{
	return m_valResult;
}

protected void setFound(
	int 
		found)
{

	m_fFound =(found != 0) ? true : false;
}

protected void setBof(
	int 
		bof)
{

	m_fBof =(bof != 0) ? true : false;
}

/***** methods providing public access to protected members *****/

public enum 
	Limits
{
	AliasLenMax=(int)10,
}

public enum 
	Signature
{
	FPTMemo=(int)0xF5,
	DBTMemo=(int)0x83,
	NoMemo=(int)0x03,
}

}

public unsafe abstract partial class 
	TableIndex
	:
	Table
{
	/// <summary>
	/// Null means navigation uses physical record order.
	/// </summary>
	private Order* 
		masterOrder_;
	/// <summary>
	/// 1 when the master order's position matches the current record; 0 makes keyVal, skipRaw and
	/// skipFilterX resynchronize through seekCurrent before they use the order.
	/// </summary>
	private int 
		currency_;
	private OrderBagList* 
		obl_;
	private int 
		seekKeyLen_;
	private void* 
		seekKey_;
	/// <summary>
	/// Native record-list filter, where null means none; setFilter frees the old list and exFilter
	/// gives up ownership.
	/// </summary>
	private RecordList* 
		filterRlp_;
	private Order* 
		createOrderp_;
	private sbyte 
		exprValid_;

	/// <summary>
	/// Static, so shared by every instance: when nonzero, meetsFilter removes rejected records from
	/// filterRlp_.
	/// </summary>
	private static int 
		_smartFilter_=1;

/// <summary>
/// obl_ stays null if the native allocation fails; obTag is zeroed only on success.
/// </summary>
public TableIndex()
{
OrderBagList* list=(OrderBagList*)Helpers.AllocNative((uint)sizeof(OrderBagList));

if (list!=null)
{
list->obTag=0;
}

obl_=list;
}

/***** destructors *****/

private void DisposeOrderBagList()
{
FreeOrderBagList();
}

private void FreeOrderBagList()
{
// obl_ is nulled so it no longer points at freed memory.
Helpers.FreeNative((void*)obl_);
obl_=null;
}
/***** destructors *****/

/***** methods on this class *****/

public void ReleaseResources()
{
// Cools the buffer and resolves any pending relation before obl_ goes to Module1.xb and the table
// closes.
goCold();
forceRel();
Module1.xb(obl_);
base.ReleaseResources();
}

public int clearFilter()
{
// Releases the record-list filter before the base clears the codeblock filter.
setFilter(null);
return base.clearFilter();
}

public void close()
{
close(null, null);
}

public void close(
	sbyte* 
		ordBagName)
{
close(ordBagName, null);
}

public void close(
	sbyte* 
		ordBagName, 
	sbyte* 
		ordName)
{
// A tag name closes only that order. Otherwise a non-empty bag name removes that bag, and with
// neither every order closes. masterOrder_ is cleared in every case.
goCold();
masterOrder_=null;
OrderBag* obp;

if (ordName != null)
{
Order* op=Module1.GetOrderByName(obl_, ordName, ordBagName);

if (op != null)
Module1.CloseOrders(obl_, op);
}
 else 
if (ordBagName != null && *ordBagName != 0)
{
obp=Module1.GetOrderBagByName(obl_, ordBagName);

if (obp != null)
Module1.RemoveOrderBag(obl_, obp);
}
 else 
Module1.CloseOrders(obl_);
}

public Order* createOrderp()

{
return createOrderp_;
}

public int custom(
	Order* 
		op, 
	int 
		addKey)
{
int rtn=1;

// A null order or eof skips the key change and returns 1. Touching the master order invalidates
// currency_.
if (op != null && !eof())
{
rtn=(addKey != 0) ? Module1.AddOrderKey(op, recno()) : Module1.DeleteOrderKey(op, recno());

if (op == masterOrder_)
currency_=0;
}

return rtn;
}

public int delOrder(
	sbyte* 
		tagName)
{
return delOrder(tagName, null);
}

public int delOrder(
	sbyte* 
		tagName, 
	sbyte* 
		bagName)
{
// Returns 1 when DeleteOrder gives back no order and 0 otherwise. If the returned order was the
// master, navigation falls back to physical order.
Order* op=Module1.DeleteOrder(obl_, tagName, bagName);

if (op == masterOrder_)
masterOrder_=null;

return op == null ? 1 : 0;
}

public void doLinear()
{

if (filterRlp_ != null)
doLinearX();
}

public RecordList* exFilter()
{
// Ownership passes to the caller, so a later setFilter will not free this list.
RecordList* rlp=filterRlp_;

filterRlp_=null;
return rlp;
}

public int exprValid(
	sbyte* 
		cExpr)
{

return exprValid_;
}

public RecordList* filter()
{

return filterRlp_;
}

public int forceRel()
{
int 
		rtn=0;
DBRELINFO 
		lpdbPendingRel;
bool 
		lfEOF=false;

lpdbPendingRel=pendingRel();

// The pending relation is cleared before it is evaluated, so it resolves only once. A parent at
// eof moves to record 0. With a master order, the result is sought as a key, leaving rtn 0.
// Otherwise the result is a record number and found follows eof.
if (lpdbPendingRel != null)
{
setPendingRel(null);
RelEval(lpdbPendingRel);
lpdbPendingRel.lpaParent.Eof(ref lfEOF);

if (lfEOF)
rtn=(GoTo(0)) ? 1 : 0;
 else 
if (masterOrder() != null)
seek(resultp(), 0);
 else 
{
rtn=(GoTo((uint)System.Convert.ToInt32(resultp()))) ? 1 : 0;
setFound(!m_fEof ? 1 : 0);
}

setBof(0);
}

return rtn;
}

public Order* getOrderByNumber(
	int 
		number)
{

// Number 0 means the current master order.
return (number == 0) 
		  ? masterOrder_ 
		  : Module1.GetOrderByNumber(obl_, number);
}

public Order* getOrderByName(
	sbyte* 
		name, 
	sbyte* 
		bagName)
{

return Module1.GetOrderByName(obl_, name, bagName);
}

public void goBottom()
{
OrderBagBase* obp;
goCold();
Order* op=masterOrder_;

if (op != null)
{
Module1.EnterOrderScope(op);
// SeekReverse gives the last key's record, then skipFilter(-1) backs off records the filter
// rejects.
base.goTo(Module1.SeekReverse(masterOrder_));
currency_=1;
skipFilter(-1);
obp=masterOrder_->obbp;

if (obp->isDirty != 0)
Module1.ReleaseLock((Cdx*)(obp));
}
 else 
base.goBottom();
}

public bool goCold()
{

return GoCold();
}

public void goTo(
	int 
		recno)
{
base.goTo(recno);
currency_=0;
}

public void goTop()
{
goCold();
Order* op=masterOrder_;

if (op != null)
{
Module1.EnterOrderScope(op);
}

// goTopRaw lands on the first key or record 1, then skipFilter(1) moves forward past rejected
// records.
goTopRaw();
skipFilter(1);
op=masterOrder_;

if (op != null)
{
OrderBagBase* obp=op->obbp;

if (obp->isDirty != 0)
Module1.ReleaseLock((Cdx*)obp);
}
}

public void goTopRaw()
{
goCold();
Order* op=masterOrder_;

if (op != null)
{
Module1.EnterOrderScope(op);
base.goTo(Module1.SeekTop(masterOrder_));
OrderBagBase* obp=masterOrder_->obbp;

if (obp->isDirty != 0)
Module1.ReleaseLock((Cdx*)obp);
currency_=1;
}
 else 
base.goTo(1);
}

public int keyNo()
{

return keyNo(null);
}

public int keyNo(
	Order* 
		op)
{

goCold();
doLinear();

if (op == null)
{
op=masterOrder_;

if (op == null)
{
RecordList* rlp=filterRlp_;

if (rlp == null)
return recno();

// With no order, the key number is the count from CountRecords at recno+1, and 0 when the record
// is not in the list.
return Module1.IsRecordInList(rlp,(uint)recno()) != 0 ? (int)Module1.CountRecords(filterRlp_,(uint)(recno() + 1)) : 0;
}
}

// With an order, the key position comes from GetOrderKeyNo and takes the record-list filter into
// account.
return Module1.GetOrderKeyNo(op, recno(), filterRlp_);
}

public int keyCount()
{

return keyCount(null);
}

public int keyCount(
	Order* 
		op)
{

goCold();
doLinear();

if (op == null)
{
op=masterOrder_;

if (op == null)
{
RecordList* rlp=filterRlp_;

if (rlp == null)
return recCount();

// With only a record list, the count is CountRecords from 0; with neither order nor list, it is
// recCount.
return (int)Module1.CountRecords(rlp,0);
}
}

return Module1.GetOrderKeyCount(op, filterRlp_);
}

public int keyVal(
	void* 
		buf)
{
Order* op=masterOrder_;

if (op != null && !eof())
{
if (currency_==0)
{
Module1.EnterOrderScope(op);
seekCurrent(recno());
OrderBagBase* obp=op->obbp;

if (obp->isDirty != 0)
Module1.ReleaseLock((Cdx*)(obp));
}

// The result counts only when GetCurrentKeyRecno agrees with the current record; any mismatch, eof
// or a missing master order gives 0.
int keyNo=Module1.GetCurrentKeyRecno((CdxTag*)(op), buf);

return keyNo != recno() ? 0 : keyNo;
}

return 0;
}

public Order* masterOrder()
{

return masterOrder_;
}

public int meetsFilter()
{
int rtn=base.meetsFilter() ? 1 : 0;

// Pruning the list means later filtered skips don't re-test records already rejected.
if (rtn == 0 && _smartFilter_ != 0)
Module1.RemoveRecordFromList(filterRlp_,(uint)recno());

return rtn;
}

public OrderBag* open(
	sbyte* 
		ordBagName)
{

return open(ordBagName, null, 0);
}

public OrderBag* open(
	sbyte* 
		ordBagName, 
	sbyte* 
		ordName)
{

return open(ordBagName, ordName, 0);
}

public int orderCount()
{

return orderCount(null);
}

public int orderCount(
	sbyte* 
		bagName)
{

return Module1.CountOrders(obl_, bagName);
}

public int orderNumber(
	Order* 
		orderp)
{

return Module1.GetOrderNumber(obl_, orderp);
}

public bool pack()
{

// The && skips reIndex when Pack fails.
return Pack() && reIndex();
}

public bool reIndex()
{

return reIndex(0);
}

public void setMasterOrder(
	Order* 
		orderp)
{

// Setting the same order keeps currency_, so its position is not needlessly resynchronized.
if (masterOrder_ != orderp)
{
masterOrder_=orderp;
currency_=0;
}
}

public void seek(
	object 
		oValue, 
	int 
		isSoft)
{

seek(oValue, isSoft, 0);
}

public void seek(
	void* 
		key, 
	int 
		keyLen, 
	int 
		recno, 
	int 
		isSoft)
{

seek(key, keyLen, recno, isSoft, 0);
}

public void setFilter(
	RecordList* 
		rlp)
{
RecordList* orlp=filterRlp_;

// Only a self-linked list is freed; rlp is stored as given, including null.
if (orlp != null && isSelfLinked(orlp))
{
RecordList* trlp=orlp;
Module1.FreeRecordList(trlp);
Helpers.FreeNative((void*)trlp);
}

filterRlp_=rlp;
}

/***** methods on this class *****/

/***** methods providing public access to protected members *****/

public int shared()
{

	return base.shared() ? 1 : 0;
}

/***** methods providing public access to protected members *****/

public int skip(
	int 
		count)
{

if (count != 0 && filterRlp_ != null)
{
goCold();
int dir=0;

// dir 1 means backward. For count -3 at eof: count becomes 3, goBottom counts as one step (2), the
// pre-decrement leaves 1, and the loop runs twice, making three moves in all. It stops early at
// bof or eof and always returns 0.
if (count < 0)
{
count=-count;
dir=1;
}

if (m_fEof && dir != 0)
{
goBottom();
count-= 1;
}

count-= 1;

if (count >= 0)
do
{
skipFilterX(dir);

if (m_fBof || m_fEof)
break;
count-= 1;
}while (count >= 0);

return 0;
}

return base.skip(count) ? 1 : 0;
}

public void skipAdjust(
	int 
		skipCount)
{

if (m_fBof)
skipAdjustX(skipCount);
}

public void skipAdjustX(
	int 
		skipCount)
{
// Bof is cleared, and a backward skip that ran off the top goes to the raw top and sets bof again.
setBof(0);

if (skipCount < 0)
{
goTopRaw();
setBof(1);
}
}

public int skipFilter(
	int 
		direction)
{

if (filterRlp_ == null)
return base.skipFilter(direction);

goCold();
RecordList* orlp=filterRlp_;

if (!isSelfLinked(orlp))
Sytarix.Runtime.ErrorInfo.Throw(9001);

// The record stays if it is in the list and passes the filter; otherwise skipFilterX moves in the
// requested direction.
if (Module1.IsRecordInList(filterRlp_,(uint)recno()) == 0 || meetsFilter() == 0)
{
int 
		lfBack=direction < 0 ? 1 : 0;
skipFilterX(lfBack);
}

return 0;
}

public void skipRaw(
	int 
		count)
{

if (masterOrder_ != null && count != 0)
{
goCold();

if (Module1.EnterOrderScope(masterOrder_) != 0)
currency_=0;

// Moving backward from eof starts at the last key, which uses up one step.
if (count < 0 && eof())
{
Module1.SeekReverse(masterOrder_);
currency_=1;
count+= 1;
}

if (currency_ == 0)
{
int 
		currentRecno=recno();

// If resynchronizing returns something other than the current record and the move is forward, one
// step is treated as already taken.
if (seekCurrent(currentRecno) != currentRecno && count > 0)
count-= 1;
}

int 
		tRecno=Module1.SkipRecords(masterOrder_, count);

// A nonzero seek key length can replace the target with record 0 according to Module1.rg.
if (seekKeyLen_ != 0 && Module1.rg((CdxTag*)(masterOrder_), seekKey_, seekKeyLen_) != 0)
tRecno=0;
base.goTo(tRecno);
OrderBagBase* obp=masterOrder_->obbp;

if (obp->isDirty != 0)
Module1.ReleaseLock((Cdx*)(obp));
}
 else 
base.skipRaw(count);
}

public void skipUnique(
	int 
		dir)
{

// Without an order, this falls back to an ordinary skip by dir.
if (masterOrder_ == null)
{
skip(dir);
}
 else 
{
goCold();
Module1.EnterOrderScope(masterOrder_);
int 
		lfBack=1;

if (dir < 0)
lfBack=-lfBack;

int 
		ldir=lfBack;

// At eof an ordinary skip is used; otherwise SkipUnique moves to the next distinct key. A backward
// move that reaches bof then clears eof.
if (eof())
{
skip(ldir);
}
 else 
{
base.goTo( Module1.SkipUnique 
    (
    masterOrder_, 
    ldir));
currency_=1;
skipAdjust(ldir);
}

skipFilter(ldir);

if (m_fBof && ldir < 0)
{
setEof(0);
}
OrderBagBase* obp=masterOrder_->obbp;

if (obp->isDirty != 0)
Module1.ReleaseLock((Cdx*)obp);
}
}

public static int smartFilter(
	int 
		pSmartFilter)
{
// Returns the previous setting so the caller can restore it.
int old=_smartFilter_;

_smartFilter_=pSmartFilter;
return old;
}

public static int smartFilter()

{
return _smartFilter_;
}
/***** methods on this class *****/

private static bool isSelfLinked(
	RecordList* 
		rlp)
{

// True when the list's first int-sized word holds the list's own address.
return (IntPtr)(*(int*)rlp) == (IntPtr)rlp;
}

private void doLinearX()
{

goCold();
RecordList* orlp=filterRlp_;

if (!isSelfLinked(orlp))
Sytarix.Runtime.ErrorInfo.Throw(9001);

// When that word of the list is nonzero, the current record is re-read through base.goTo.
if (*(int*)((byte*)filterRlp_ + 16) != 0)
base.goTo(recno());
}

private int error(
	int 
		code, 
	Sytarix.Runtime.GenCodes 
		genCode, 
	int 
		options)
{

return error(code, genCode, options, null);
}

private int error(
	int 
		code, 
	Sytarix.Runtime.GenCodes 
		genCode, 
	int 
		options, 
	sbyte* 
		tagName)
{
Sytarix.Runtime.ErrorInfo trEi=new Sytarix.Runtime.ErrorInfo(); 
trEi.SubCode=(uint)code;
trEi.GenCode=(uint)genCode;
// tagName becomes the FileName text, and 1 is returned when Error reports true.
trEi.FileName=new string(tagName);
return Error(trEi, false) ? 1 : 0;
}

private static int resolveMaybe(
	TableIndex 
		thisp, 
	int 
		recno)
{
((Table)thisp).goTo(recno);
return ((Table)thisp).meetsFilter() ? 1 : 0;
}

private int seekCurrent(
	int 
		recno)
{
int 
		key_no=0;
// At eof nothing is sought and 0 is returned, yet currency_ is still marked current.
if (eof())
masterOrder_->lastKeyBytesInfo=0;
 else 
key_no=Module1.SeekCurrentRecord(masterOrder_, recno);
currency_=1;
return key_no;
}

private void skipFilterX(
	int 
		goBack)
{
int 
		thisrec=recno();

if (masterOrder_ != null)
{
int 
		lDir=1;

if (goBack != 0)
lDir=-1;

if (Module1.EnterOrderScope(masterOrder_) != 0 || currency_==0)
seekCurrent(thisrec);
// Keeps taking filtered order steps until a record passes meetsFilter or record 0 ends the scan.
thisrec=Module1.SkipFiltered(masterOrder_, lDir, filterRlp_);
base.goTo(thisrec);

if (thisrec != 0)
{
while (meetsFilter() == 0)
{
thisrec=Module1.SkipFiltered(masterOrder_, lDir, filterRlp_);
base.goTo(thisrec);

if (thisrec == 0)
break;
}
}
OrderBagBase* obp=masterOrder_->obbp;

if (obp->isDirty != 0)
Module1.ReleaseLock((Cdx*)(obp));
}
 else 
{
RecordList* orlp=filterRlp_;
BitMapArray* ibmp;

// Without an order, set bits of a bitmap are scanned; the bitmap at offset 16 is used when
// nonzero, otherwise the one at offset 8. A forward scan is bounded by recordCount.
if (*(int*)((byte*)(orlp) + 16) != 0)
ibmp=(BitMapArray*)((byte*)(orlp) + 16);
 else 
ibmp=(BitMapArray*)((byte*)(orlp) + 8);

uint 
		recordCount=(uint)orlp->recordCount;

do
{
if (goBack != 0)
thisrec=(int)Module1.FindPreviousSetBit(ibmp,(uint)thisrec);
 else 
thisrec=(int)Module1.FindNextSetBit(ibmp,(uint)thisrec,recordCount);
base.goTo(thisrec);
}while (thisrec != 0 && meetsFilter() == 0);
}

// Hitting bof while moving backward goes to the top and keeps bof set; a forward move clears it.
if (m_fBof)
{
if (goBack != 0)
{
goTop();
setBof(1);
}
 else 
{
setBof(0);
}
}
}

protected override void Dispose(
	bool 
		disposing)
{

if (disposing)
{
// The finally blocks make sure base disposal still runs if freeing the native list throws.
try
{
DisposeOrderBagList();
}
finally
{
base.Dispose(true);
}
}
 else 
{
try
{
FreeOrderBagList();
}
finally
{
base.Dispose(false);
}
}
}
}

}
