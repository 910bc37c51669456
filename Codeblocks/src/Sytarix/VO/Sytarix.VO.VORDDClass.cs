using System;
using System.Runtime.CompilerServices;

namespace Sytarix.VO
{
	public partial class DbServer : DataServer
	{
		/// <summary>
		/// Is the file shared?
		/// </summary>
		protected bool lShared;
		/// <summary>
		/// Is the file read-only?
		/// </summary>
		protected bool lReadOnly;
		/// <summary>
		/// Alias name (symbol form)
		/// </summary>
		protected Sytarix.__Symbol symAlias;
		/// <summary>
		/// Workarea number
		/// </summary>
		protected uint wWorkArea;
		/// <summary>
		/// Driver name
		/// </summary>
		protected string cRDDName;
		/// <summary>
		/// FileSpec of the file
		/// </summary>
		protected FileSpec oFileSpec;

		#region Relations

		/// <summary>
		/// Array of record pointers used with optimistic CC to determine if a record changed after it was buffered.
		/// </summary>
		protected Sytarix.__Array aOriginalBuffer;

		/// <summary>
		/// Suspend notifications if ActiveRelation greater than 0
		/// </summary>
		protected short siSuspendNotification;

		/// <summary>
		/// Are any relations active?
		/// </summary>
		protected bool lRelationsActive;

		/// <summary>
		/// CDX or NTX selection set active?
		/// </summary>
		protected bool lCDXSelectionActive;

		/// <summary>
		/// An array of all DbServers which have selected this server as a parent.
		/// </summary>
		protected Sytarix.__Array aRelationChildren;

		#endregion

		#region Selection

		/// <summary>
		/// Is a selection set active?
		/// </summary>
		protected bool lSelectionActive;

		/// <summary>
		/// The parent of a selection for this DbServer
		/// </summary>
		protected object oDBSelectionParent;

		/// <summary>
		/// The workarea of the selection parent
		/// </summary>
		protected uint wSelectionWorkArea;

		/// <summary>
		/// The NTX or CDX selection block
		/// </summary>
		protected Sytarix.__Usual cbSelectionParentExpression;

		/// <summary>
		/// The description of the link to the selection parent
		/// </summary>
		protected Sytarix.__Usual uSelectionValue;

		/// <summary>
		/// An NTX or CDX key or tag
		/// </summary>
		protected Sytarix.__Usual cbSelectionIndexingExpression;

		/// <summary>
		/// The status of the current selection
		/// </summary>
		protected short siSelectionStatus;

		#endregion

		#region Scoping

		/// <summary>
		/// Is a scope currently active?
		/// </summary>
		protected bool lActiveScope;

		/// <summary>
		/// The stored FOR block from a Locate operation
		/// </summary>
		protected Sytarix.__Usual cbStoredForBlock;

		/// <summary>
		/// The stored WHILE block from a Locate operation
		/// </summary>
		protected Sytarix.__Usual cbStoredWhileBlock;

		/// <summary>
		/// The stored scope from a Locate operation
		/// </summary>
		protected Sytarix.__Usual uStoredScope;

		/// <summary>
		/// The stored next count from a Locate operation
		/// </summary>
		protected int nStoredNextCount;

		/// <summary>
		/// Are we scoping for all records?
		/// </summary>
		protected Sytarix.__Usual lStoredAllRecords;

		/// <summary>
		/// Does the scope go to the end of the file?
		/// </summary>
		protected bool lStoredRestOfFile;

		protected int wLastSelectionRec;

		#endregion

		#region Error handling methods for optimistic locking

		/// <summary>
		///  The error from the last DbServer operation
		/// </summary>
		protected Sytarix.__Usual oErrorInfo;

		/// <summary>
		///  The flag which broadcast error state across multiple records.
		/// </summary>
		protected bool lErrorFlag;

		#endregion

		#region Concurrency Control

		/// <summary>
		/// Concurrency Control mode for this DbServer
		/// </summary>
		/// <value>
		///    <item><term>0</term>
		///        <description>No additional concurrency control (default)</description>
		///    </item>
		///    <item><term>1</term>
		///        <description>Optimistic record lock.  No area lock.</description>
		///    </item>
		///    <item><term>2</term>
		///        <description>Record lock.  No area lock.  Lock will be held until
		///        a new lock is established.</description>
		///    </item>
		///    <item><term>3</term>
		///        <description>Record lock.  No area lock.  Each record is locked
		///        as it is moved to.</description>
		///    </item>
		///    <item><term>4</term>
		///        <description>Area lock.</description>
		///    </item>
		/// </value>
		protected uint nEffectiveCCMode;

		/// <summary>
		/// Storage for the optimistic CC update routine
		/// </summary>
		protected Sytarix.__Array aCurrentBuffer;

		/// <summary>
		/// Is the optimistic CC update full record?
		/// </summary>
		protected bool lCCOptimisticRecChg;

		#endregion

		/// <summary>
		/// the structure of the table
		/// </summary>
		protected Sytarix.__Array aStruct;

		/// <summary>
		/// a one dimensional array of available RDDs
		/// </summary>
		protected Sytarix.__Array aRdds;

		/// <summary>
		/// the number of lock retries
		/// </summary>
		protected uint nReTries;

		/// <summary>
		/// Unwraps non-Exception throws and runtime-wrapped values so callers always receive a
		/// Sytarix.Error or the wrapped value inside a __Usual.
		/// </summary>
		private static Sytarix.__Usual WrapException(System.Exception ex)
		{
			object error = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
			if (error is Sytarix.Internal.SytarixWrappedException)
			{
				error = ((Sytarix.Internal.SytarixWrappedException)error).value;
			}
			else if (!(error is Sytarix.Error) && error is System.Exception)
			{
				error = Sytarix.Error._WrapRawException((System.Exception)error);
			}
			return new Sytarix.__Usual(error);
		}

		/// <summary>
		/// Records this server as the child of a selective relation; the parent's workarea and
		/// selection block are stored before the driver is consulted.
		/// </summary>
		public override void __AcceptSelectiveRelation(DbServer oDBParent, uint wParentWorkArea, Sytarix.__Usual cbSelection)
		{
			string cIndexExt = "";

			oDBSelectionParent = oDBParent;
			wSelectionWorkArea = wParentWorkArea;
			cbSelectionParentExpression = cbSelection;
			uint dwOldArea = 0;

			SytarixRTFuncs.Functions.VODBSelect(wWorkArea, ref dwOldArea);
			cIndexExt = SytarixRTFuncs.Functions.IndexExt();

			// For MDX index files a selection index object is built on the current order; any
			// other index extension falls back to the CDX/NTX selection flag.
			if (SytarixRTFuncs.Functions.InStr("MDX", cIndexExt))
			{
				lSelectionActive = true;
				siSelectionStatus = 0;
				cbSelectionIndexingExpression = new Sytarix.__Usual(new DBSelectionIndex(new Sytarix.__Usual[] {
					new Sytarix.__Usual(this),
					SytarixVORDDClasses.Functions.__DBSDBOrderInfo(2u, "", (Sytarix.__Usual)0, Sytarix.__Usual._NIL, 1u),
					(Sytarix.__Usual)wWorkArea }));
			}
			else
			{
				lCDXSelectionActive = true;
			}

			// The caller's workarea is restored on every path; VODBSelect above returned it in
			// dwOldArea.
			SytarixVORDDClasses.Functions.__DBSSetSelect(dwOldArea);
		}

		/// <summary>
		/// The DbEval() method of the DbServer class
		/// </summary>
		/// <param name="uBlock">A code block to be evaluated against each record in the table.</param>
		/// <param name="uCobFor">A code block which returns TRUE or FALSE to indicate if the current record should be evaluated.</param>
		/// <param name="uCobWhile">A code block which returns TRUE or FALSE to indicate if the DbEval() should continue.</param>
		/// <param name="nNext">The maximum number of records to process from the current record pointer.</param>
		/// <param name="nRecno">Not used.</param>
		/// <param name="lRest">TRUE to perform the DbEval() operation starting from the current record.</param>
		/// <param name="lCC">TRUE indicates to lock records while the DbEval() is running.  FALSE indicates no special locking is used.</param>
		/// <param name="lCCUpdate">If lCC is TRUE, lCCUpdate indicates if record locks should be updated for each block evaluation.<br/>
		/// Ignored while the file is locked.</param>
		public override bool __DbServerEval(Sytarix.__Usual uBlock, Sytarix.__Usual uCobFor, Sytarix.__Usual uCobWhile, Sytarix.__Usual nNext, Sytarix.__Usual nRecno, bool lRest, bool lCC, bool lCCUpdate)
		{
			bool lRetVal = true;
			bool lNext, lBlockEval, lForEval, lWhileEval;
			bool lErrorRaised = false;

			int nCountNext = 0;
			uint dwOldArea = 0;
			uint nLockedRecno = 0;
			Sytarix.__Usual uLockFieldVal;
			Sytarix.__Usual lFileLocked = default(Sytarix.__Usual);

			// Restore of the workarea is forced on for the duration of the run and the previous
			// setting is put back before returning.
			bool lOldRestore = SytarixVORDDClasses.Functions.DbSetRestoreWorkarea((Sytarix.__Usual)true);

			SytarixRTFuncs.Functions.VODBSelect(wWorkArea, ref dwOldArea);

			lErrorFlag = false;

			try
			{
				Sytarix.Internal.CompilerServices.EnterBeginSequence();
				try
				{
					// A NIL or zero nNext means no limit; any other value below 1 is rejected as
					// BADNEXT before the pointer moves.
					if (!SytarixRTFuncs.Functions.IsNil(nNext) && nNext != (Sytarix.__Usual)0)
					{
						lNext = true;
						nCountNext = (int)nNext;
						if (nCountNext < 1)
						{
							oHLStatus = new Sytarix.__Usual(new HyperLabel(new Sytarix.__Usual[] {
								(Sytarix.__Usual)new Sytarix.__Symbol("BADNEXT"),
								(Sytarix.__Usual)SytarixRTFuncs.Functions.__CavoStr(5208u),
								(Sytarix.__Usual)SytarixRTFuncs.Functions.__CavoStr(5207u) }));
							// lErrorRaised marks errors already described in oHLStatus, so the
							// catch below records them without calling Error() a second time.
							lErrorRaised = true;
							throw SytarixRTFuncs.Functions.ErrorBuild(SytarixRTFuncs.Functions._VODBErrInfoPtr());
						}
					}
					else
					{
						lNext = false;
						// Without a WHILE block and without lRest, the run covers the whole file
						// and must start at the top; with either one, it starts at the current
						// record.
						if (SytarixRTFuncs.Functions.IsNil(uCobWhile) && !lRest && !GoTop())
						{
							oHLStatus = new Sytarix.__Usual(new HyperLabel(new Sytarix.__Usual[] {
								(Sytarix.__Usual)new Sytarix.__Symbol("NOGOTOP"),
								(Sytarix.__Usual)SytarixRTFuncs.Functions.__CavoStr(5219u),
								(Sytarix.__Usual)SytarixRTFuncs.Functions.__CavoStr(5218u) }));
							lErrorRaised = true;
							throw SytarixRTFuncs.Functions.ErrorBuild(SytarixRTFuncs.Functions._VODBErrInfoPtr());
						}
					}

					lBlockEval = !SytarixRTFuncs.Functions.IsNil(uBlock);
					lForEval = !SytarixRTFuncs.Functions.IsNil(uCobFor);
					lWhileEval = !SytarixRTFuncs.Functions.IsNil(uCobWhile);

					// is the whole file locked?
					if (!SytarixRTFuncs.Functions.VODBInfo(InfoIsFileLocked, ref lFileLocked))
					{
						throw SytarixRTFuncs.Functions.ErrorBuild(SytarixRTFuncs.Functions._VODBErrInfoPtr());
					}

					while (!SytarixRTFuncs.Functions.VODBEof())
					{
						if (lWhileEval && !SytarixRTFuncs.Functions.Eval(uCobWhile))
						{
							break;
						}

						bool lForOk = !lForEval || (bool)SytarixRTFuncs.Functions.Eval(uCobFor);

						if (lForOk && lBlockEval)
						{
							// Before we actually evaluate the block
							// we need to do some concurrency control.
							if (lCC)
							{
								// optimistic mode locks the record while the block runs.
								if (nEffectiveCCMode == 1u)
								{
									if (lCCUpdate && !lFileLocked)
									{
										nLockedRecno = SytarixRTFuncs.Functions.VODBRecno();
										SytarixRTFuncs.Functions.VODBRLock((Sytarix.__Usual)nLockedRecno);
									}
								}
								// record locking needs to update the lock.
								else if (nEffectiveCCMode == 2u && lCCUpdate && !lFileLocked)
								{
									// nLastLock carries over between calls, so the lock left by an
									// earlier operation is dropped first; zero means no lock is
									// held.
									if (nLastLock != 0u)
									{
										SytarixRTFuncs.Functions.VODBUnlock((Sytarix.__Usual)nLastLock);
									}
									nLastLock = SytarixRTFuncs.Functions.VODBRecno();
									// The skip at the end of the previous pass may have reached
									// end of file; in that case no record is locked and nLastLock
									// goes back to zero so the next release is skipped.
									if (!SytarixRTFuncs.Functions.VODBEof())
									{
										lRetVal = SytarixRTFuncs.Functions.VODBRLock((Sytarix.__Usual)nLastLock);
									}
									else
									{
										nLastLock = 0u;
									}
								}
								// hybrid mode needs to lock each record as you move.
								else if (nEffectiveCCMode == 3u)
								{
									if (!SytarixRTFuncs.Functions.VODBEof())
									{
										lRetVal = SytarixRTFuncs.Functions.VODBRLock(SytarixRTFuncs.Functions.VODBRecno());
									}
								}
							}

							uLockFieldVal = SytarixRTFuncs.Functions.Eval(uBlock);

							// In optimistic mode the record was locked only for the
							// evaluation of the block, so it is unlocked again here.
							if (lCC && nEffectiveCCMode == 1u && lCCUpdate && !lFileLocked)
							{
								// nLockedRecno was set by the lock above in this same pass, so
								// only the record locked for this evaluation is released; if the
								// block throws, the catch path skips this unlock.
								SytarixRTFuncs.Functions.VODBUnlock((Sytarix.__Usual)nLockedRecno);
							}

							// Only a logical result from the block can stop the loop; any other
							// return type is ignored. A failed lock in modes 2 or 3 also turns
							// lRetVal false here, so it ends the loop only once the block has
							// returned a logical value.
							if (SytarixRTFuncs.Functions.IsLogic(uLockFieldVal))
							{
								lRetVal = lRetVal && (bool)uLockFieldVal;

								if (!lRetVal)
								{
									break;
								}
							}
						}

						// nCountNext counts processed records, whether or not the FOR block
						// accepted them. With nNext = 3 the loop stops after the third record
						// without skipping past it, so the record pointer stays on the last
						// processed record.
						if (lNext && --nCountNext == 0)
						{
							break;
						}

						if (!SytarixRTFuncs.Functions.VODBSkip(1))
						{
							throw SytarixRTFuncs.Functions.ErrorBuild(SytarixRTFuncs.Functions._VODBErrInfoPtr());
						}
					}
				}
				finally
				{
					Sytarix.Internal.CompilerServices.ExitBeginSequence();
				}
			}
			catch (System.Exception ex)
			{
				oErrorInfo = WrapException(ex);
				if (!lErrorRaised)
				{
					// The caller's workarea is reselected before Error() runs, so any handler it
					// invokes sees the original selection; it is selected again after the catch,
					// which does no harm.
					SytarixVORDDClasses.Functions.__DBSSetSelect(dwOldArea);
					Error(new Sytarix.__Usual[] { oErrorInfo, (Sytarix.__Usual)new Sytarix.__Symbol("__DBSERVEREVAL") });
				}
				lRetVal = false;
			}

			SytarixVORDDClasses.Functions.__DBSSetSelect(dwOldArea);

			SytarixVORDDClasses.Functions.DbSetRestoreWorkarea((Sytarix.__Usual)lOldRestore);

			return lRetVal;
		}

		/// <summary>
		/// The BlobExport() method of the DbServer class
		/// </summary>
		/// <param name="args">uField: the field of the memo that will be copied.<br/>
		/// oFSTarget: the FileSpec object or the full path name where the memo will be written.<br/>
		/// kMode: receives the memo type of the table.</param>
		[Sytarix.Internal.ClipperCallingConvention(new string[] { "uField", "oFSTarget", "kMode" })]
		public override Sytarix.__Usual BLOBExport(params Sytarix.__Usual[] args)
		{
			Sytarix.__Usual uField = default(Sytarix.__Usual), oFSTarget = default(Sytarix.__Usual), kMode = default(Sytarix.__Usual);
			if (args != null && args.Length > 0)
			{
				uField = args[0];
				if (args.Length > 1)
				{
					oFSTarget = args[1];
					if (args.Length > 2)
					{
						kMode = args[2];
					}
				}
			}

			bool lRetCode;
			uint uFieldPos;
			string cFileName = "";
			uint dwOldArea = 0;

			lErrorFlag = false;

			try
			{
				Sytarix.Internal.CompilerServices.EnterBeginSequence();
				try
				{
					SytarixRTFuncs.Functions.VODBSelect(wWorkArea, ref dwOldArea);

					uFieldPos = SytarixVORDDClasses.Functions.__GetFldPos(uField, wFieldCount);
					// A position of zero means the field name or number is not in this table.
					if (uFieldPos == 0u)
					{
						throw new DbError(new Sytarix.__Usual[] {
							new Sytarix.__Usual(this),
							(Sytarix.__Usual)new Sytarix.__Symbol("BLOBEXPORT"),
							(Sytarix.__Usual)BadArgumentErrorCode,
							(Sytarix.__Usual)SytarixRTFuncs.Functions.__CavoStr(BadFieldMessage),
							uField,
							(Sytarix.__Usual)"uField" });
					}

					// A FileSpec target supplies its full path; anything else is cast to a string
					// as the file name.
					if (SytarixRTFuncs.Functions.IsInstanceOfUsual(oFSTarget, "FILESPEC"))
					{
						cFileName = (string)SytarixRTFuncs.Functions.IVarGet(Sytarix.__Usual.ToObject(oFSTarget), "FullPath");
					}
					else
					{
						cFileName = (string)oFSTarget;
					}

					// kMode is overwritten with the driver's memo type, so any value passed in is
					// discarded.
					if (!SytarixRTFuncs.Functions.VODBInfo(219u, ref kMode))
					{
						throw SytarixRTFuncs.Functions.ErrorBuild(SytarixRTFuncs.Functions._VODBErrInfoPtr());
					}

					lRetCode = SytarixRTFuncs.Functions.VODBFileGet(uFieldPos, cFileName);
					if (!lRetCode)
					{
						throw SytarixRTFuncs.Functions.ErrorBuild(SytarixRTFuncs.Functions._VODBErrInfoPtr());
					}

					SytarixVORDDClasses.Functions.__DBSSetSelect(dwOldArea);
				}
				finally
				{
					Sytarix.Internal.CompilerServices.ExitBeginSequence();
				}
			}
			catch (System.Exception ex)
			{
				Sytarix.__Usual oError = WrapException(ex);
				oHLStatus = new Sytarix.__Usual(__GenerateStatusHL((Sytarix.Error)Sytarix.__Usual.ToObject(oError)));
				oErrorInfo = oError;
				SytarixVORDDClasses.Functions.__DBSSetSelect(dwOldArea);
				lRetCode = false;
			}

			return (Sytarix.__Usual)lRetCode;
		}

		/// <summary>
		/// The Info() method of the DbServer class
		/// </summary>
		/// <param name="args">kInfoType: the DBI constant of the value to get.<br/>
		/// uInfo: the value passed to the driver, which is returned changed depending on kInfoType.</param>
		[Sytarix.Internal.ClipperCallingConvention(new string[] { "kInfoType", "uInfo" })]
		public override Sytarix.__Usual Info(params Sytarix.__Usual[] args)
		{
			Sytarix.__Usual kInfoType = default(Sytarix.__Usual), uInfo = default(Sytarix.__Usual);
			if (args != null && args.Length > 0)
			{
				kInfoType = args[0];
				if (args.Length > 1)
				{
					uInfo = args[1];
				}
			}

			lErrorFlag = false;
			uint dwOldArea = 0;

			try
			{
				Sytarix.Internal.CompilerServices.EnterBeginSequence();
				try
				{
					SytarixRTFuncs.Functions.VODBSelect(wWorkArea, ref dwOldArea);

					if (!SytarixRTFuncs.Functions.VODBInfo((uint)kInfoType, ref uInfo))
					{
						throw SytarixRTFuncs.Functions.ErrorBuild(SytarixRTFuncs.Functions._VODBErrInfoPtr());
					}

					SytarixVORDDClasses.Functions.__DBSSetSelect(dwOldArea);
				}
				finally
				{
					Sytarix.Internal.CompilerServices.ExitBeginSequence();
				}
			}
			catch (System.Exception ex)
			{
				oErrorInfo = WrapException(ex);
				SytarixVORDDClasses.Functions.__DBSSetSelect(dwOldArea);
				Error(new Sytarix.__Usual[] { oErrorInfo, (Sytarix.__Usual)new Sytarix.__Symbol("INFO") });
			}

			// On failure uInfo is returned as it stood after the failed driver call, after Error()
			// has been raised.
			return uInfo;
		}

		/// <summary>
		/// The __BuildDataField() method of the DbServer class
		/// </summary>
		/// <param name="aArray">An array which is the output of GetStruct or DBSTRUCT, except that pos 2 is the character version of the type.</param>
		public override DataField __BuildDataField(Sytarix.__Array aArray)
		{
			object result = null;
			// Elements 0..3 are name, type, length and decimals; a non-array input yields null.
			if (SytarixRTFuncs.Functions.IsArray((Sytarix.__Usual)aArray))
			{
				result = new DataField(new Sytarix.__Usual[] {
					aArray.__GetElement(0),
					new Sytarix.__Usual(new FieldSpec(new Sytarix.__Usual[] {
						aArray.__GetElement(0),
						aArray.__GetElement(1),
						aArray.__GetElement(2),
						aArray.__GetElement(3) })) });
			}
			return (DataField)result;
		}

		/// <summary>
		/// The __ClearChildRelation() method of the DbServer class
		/// </summary>
		/// <param name="oChild">The DbServer child which was using this DbServer as a parent in a relationship</param>
		public override void __ClearChildRelation(DbServer oChild)
		{
			uint a = SytarixRTFuncs.Functions.AScan(new Sytarix.__Usual[] { (Sytarix.__Usual)aRelationChildren, new Sytarix.__Usual(oChild) });

			if (a != 0u)
			{
				// The last child leaving also clears lRelationsActive, so a fresh empty array
				// replaces the old one.
				if (SytarixRTFuncs.Functions.ALen(aRelationChildren) == 1u)
				{
					lRelationsActive = false;
					aRelationChildren = new Sytarix.__Array(new Sytarix.__Usual[0]);
				}
				else
				{
					// move the last child into the freed slot and shrink the array
					uint dwLen = SytarixRTFuncs.Functions.ALen(aRelationChildren);
					// Order of children is not kept: the last child fills the freed slot. With
					// children [A,B,C] and B removed, the result is [A,C].
					aRelationChildren.__SetElement(aRelationChildren.__GetElement((int)dwLen - 1), (int)a - 1);
					SytarixRTFuncs.Functions.ASize(aRelationChildren, dwLen - 1u);
				}
			}
		}

		/// <summary>
		/// The DBStruct property of the DbServer class
		/// </summary>
		public override Sytarix.__Usual DBStruct
		{
			get
			{
				// An empty structure is reported through Error(); the clone below is still
				// returned so callers cannot change aStruct.
				if (SytarixRTFuncs.Functions.ALen(aStruct) == 0u)
				{
					Error(new Sytarix.__Usual[] {
						SytarixVORDDClasses.Functions.__MakeErrObj(new Sytarix.__Usual[] { (Sytarix.__Usual)0 }),
						(Sytarix.__Usual)new Sytarix.__Symbol("DBSTRUCT") });
				}
				return (Sytarix.__Usual)SytarixRTFuncs.Functions.AClone(aStruct);
			}
		}

		/// <summary>
		/// The LockCurrentRecord() method of the DbServer class
		/// </summary>
		[Sytarix.Internal.ClipperCallingConvention(new string[] { })]
		public override Sytarix.__Usual LockCurrentRecord(params Sytarix.__Usual[] args)
		{
			lErrorFlag = false;
			bool lRetCode;
			uint dwOldArea = 0;

			try
			{
				Sytarix.Internal.CompilerServices.EnterBeginSequence();
				try
				{
					SytarixRTFuncs.Functions.VODBSelect(wWorkArea, ref dwOldArea);

					// The record is locked before the optimistic buffer is flushed, so the flush
					// runs against a record this server now holds.
					lRetCode = SytarixRTFuncs.Functions.VODBRLock(SytarixRTFuncs.Functions.VODBRecno());
					if (!lRetCode)
					{
						throw SytarixRTFuncs.Functions.ErrorBuild(SytarixRTFuncs.Functions._VODBErrInfoPtr());
					}

					__OptimisticFlushNoLock();

					SytarixVORDDClasses.Functions.__DBSSetSelect(dwOldArea);
				}
				finally
				{
					Sytarix.Internal.CompilerServices.ExitBeginSequence();
				}
			}
			catch (System.Exception ex)
			{
				Sytarix.__Usual oError = WrapException(ex);
				oHLStatus = new Sytarix.__Usual(__GenerateStatusHL((Sytarix.Error)Sytarix.__Usual.ToObject(oError)));
				oErrorInfo = oError;
				SytarixVORDDClasses.Functions.__DBSSetSelect(dwOldArea);
				lRetCode = false;
			}

			return (Sytarix.__Usual)lRetCode;
		}

		#region Default Destructor

		/// <summary>
		/// The workarea is pushed and popped around the close so whichever area was selected on the
		/// finalizer thread stays selected.
		/// </summary>
		~DbServer()
		{
			if (wWorkArea != 0u)
			{
				try
				{
					Sytarix.Internal.CompilerServices.EnterBeginSequence();
					try
					{
						SytarixRTFuncs.Functions.__pushWorkarea((Sytarix.__Usual)wWorkArea);
						SytarixRTFuncs.Functions.VODBCloseArea();
						SytarixRTFuncs.Functions.__popWorkarea();
					}
					finally
					{
						Sytarix.Internal.CompilerServices.ExitBeginSequence();
					}
				}
				catch (System.Exception ex)
				{
					Sytarix.__Usual oError = WrapException(ex);
					if (SytarixRTFuncs.Functions.IsInstanceOfUsual(oError, "ERROR"))
					{
						SytarixRTFuncs.Functions.__InternalSend(oError, "Throw", new Sytarix.__Usual[0]);
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// The NotifyBufferFlush() method of the DbServer class
		/// </summary>
		public override void __NotifyBufferFlush()
		{
			// Children are notified first so their buffers are flushed before this server flushes
			// its own.
			SytarixRTFuncs.Functions.ASend(aRelationChildren, "__NOTIFYBUFFERFLUSH", new Sytarix.__Usual[0]);

			uint a = 0;
			SytarixRTFuncs.Functions.VODBSelect(wWorkArea, ref a);

			__OptimisticFlush();

			SytarixVORDDClasses.Functions.__DBSSetSelect(a);
		}

		/// <summary>
		/// The ErrInfo property of the DbServer class
		/// </summary>
		public override Sytarix.__Usual ErrInfo
		{
			get
			{
				// The stored error is exposed only while lErrorFlag is set; every operation here
				// clears the flag at its start.
				if (lErrorFlag)
				{
					return oErrorInfo;
				}
				return new Sytarix.__Usual((object)null);
			}
		}

		/// <summary>
		/// The ClearLocate() method of the DbServer class
		/// </summary>
		[Sytarix.Internal.ClipperCallingConvention(new string[] { })]
		public override Sytarix.__Usual ClearLocate(params Sytarix.__Usual[] args)
		{
			uint dwOldArea = 0;
			bool lRetCode;

			SytarixRTFuncs.Functions.VODBSelect(wWorkArea, ref dwOldArea);

			lErrorFlag = false;

			try
			{
				Sytarix.Internal.CompilerServices.EnterBeginSequence();
				try
				{
					lRetCode = SytarixRTFuncs.Functions.VODBClearScope();
					if (!lRetCode)
					{
						throw SytarixRTFuncs.Functions.ErrorBuild(SytarixRTFuncs.Functions._VODBErrInfoPtr());
					}
				}
				finally
				{
					Sytarix.Internal.CompilerServices.ExitBeginSequence();
				}
			}
			catch (System.Exception ex)
			{
				Sytarix.__Usual oError = WrapException(ex);
				oHLStatus = new Sytarix.__Usual(__GenerateStatusHL((Sytarix.Error)Sytarix.__Usual.ToObject(oError)));
				oErrorInfo = oError;
				lRetCode = false;
			}

			SytarixVORDDClasses.Functions.__DBSSetSelect(dwOldArea);

			return (Sytarix.__Usual)lRetCode;
		}

		/// <summary>
		/// Clears any existing locks held by SELF.
		/// </summary>
		public override void __ClearLocks()
		{
			Sytarix.__Usual lLogTemp = default(Sytarix.__Usual);

			// Each mode releases what it took: mode 1 flushes its optimistic buffer, mode 2
			// releases only the last tracked lock, mode 3 releases all locks, and mode 4 releases
			// the area lock.
			if (nEffectiveCCMode == 1u)
			{
				__OptimisticFlush();
			}
			else if (nEffectiveCCMode == 2u)
			{
				if (!SytarixRTFuncs.Functions.VODBInfo(InfoIsFileLocked, ref lLogTemp))
				{
					throw SytarixRTFuncs.Functions.ErrorBuild(SytarixRTFuncs.Functions._VODBErrInfoPtr());
				}

				// When the whole file is locked, record unlocks are skipped, leaving the file lock
				// in place.
				if (!lLogTemp)
				{
					UnLock(new Sytarix.__Usual[] { (Sytarix.__Usual)nLastLock });
				}
			}
			else if (nEffectiveCCMode == 3u)
			{
				if (!SytarixRTFuncs.Functions.VODBInfo(InfoIsFileLocked, ref lLogTemp))
				{
					throw SytarixRTFuncs.Functions.ErrorBuild(SytarixRTFuncs.Functions._VODBErrInfoPtr());
				}

				if (!lLogTemp)
				{
					UnLock(new Sytarix.__Usual[0]);
				}
			}
			else if (nEffectiveCCMode == 4u)
			{
				UnLock(new Sytarix.__Usual[0]);
			}
		}
	}
}
