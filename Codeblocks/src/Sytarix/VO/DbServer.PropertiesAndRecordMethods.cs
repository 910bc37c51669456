/*
 * Implements DbServer properties and record-level operations that act on the server's own work
 * area. Most operations select wWorkArea with VODBSelect, remember the caller's area, call the
 * underlying VODB/DB functions, and put the caller's area back with __DBSSetSelect on both the
 * success and the failure path. Each such operation clears lErrorFlag first, runs between
 * EnterBeginSequence and ExitBeginSequence, and in its catch block turns whatever was thrown into
 * a __Usual stored in oErrorInfo. RecSize, RLockList, FieldGetFormatted and RDDINFO then pass that
 * error to this.Error with their own symbol, while RLOCK, Recall and CreateOrder record a
 * high-level status and return false. The Scope and WhileBlock setters fill the stored scope state
 * that Recall uses when it is called without arguments.
 */
using System;
using System.Runtime.CompilerServices;
using Sytarix.Internal;
using static SytarixRTFuncs.Functions;
using static SytarixVORDDClasses.Functions;

namespace Sytarix.VO
{
	public partial class DbServer : DataServer
	{
		/// <summary>
		/// Asks the driver for record info code 3u in this server's work area; the result arrives
		/// in xValue by ref. If the call fails, this.Error is invoked and xValue is returned with
		/// whatever value it holds at that point.
		/// </summary>
		public override __Usual RecSize
		{
			get
			{
				// Starts at 0 because the catch block restores this value even when VODBSelect
				// threw before filling it in.
				uint nOldWorkArea = 0;
				__Usual oErr;
				__Usual xValue = default;
				lErrorFlag = false;

				try
				{
					CompilerServices.EnterBeginSequence();
					try
					{
						VODBSelect(wWorkArea, ref nOldWorkArea);
						// A false result becomes an exception built from the driver's error info,
						// so it takes the same catch path as a thrown error.
						if (!VODBRecordInfo(3u, (__Usual)0, ref xValue))
						{
							throw ErrorBuild(_VODBErrInfoPtr());
						}
						__DBSSetSelect(nOldWorkArea);
					}
					finally
					{
						CompilerServices.ExitBeginSequence();
					}
				}
				catch (Exception ex)
				{
					// Normalises the caught object: non-Exception throws arrive as
					// RuntimeWrappedException and are unwrapped, a SytarixWrappedException yields
					// its carried value, and any other exception that is not a Sytarix.Error is
					// wrapped into one. The later catch blocks repeat this same sequence.
					object caught = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
					if (caught is SytarixWrappedException)
						caught = ((SytarixWrappedException)caught).value;
					else if (!(caught is Sytarix.Error) && caught is Exception)
						caught = Sytarix.Error._WrapRawException((Exception)caught);
					oErr = new __Usual(caught);

					oErrorInfo = oErr;
					__DBSSetSelect(nOldWorkArea);
					// The caller's work area is already restored when Error runs; the symbol tells
					// the handler which member failed.
					this.Error(new __Usual[] { oErrorInfo, (__Usual)new __Symbol("RECSIZE") });
				}

				return xValue;
			}
		}

		/// <summary>
		/// The record number is optional; when it is omitted, NIL is passed to __DBSRLock. The
		/// retry count is copied from nReTries before the lock attempt, and __OptimisticFlushNoLock
		/// runs while this server's area is still selected.
		/// </summary>
		[ClipperCallingConvention(new string[] { "nRecordNumber" })]
		public override __Usual RLOCK(params __Usual[] args)
		{
			__Usual n = default;
			if (args != null && args.Length > 0)
			{
				n = args[0];
			}
			bool lReturn;
			uint nOldWorkArea = 0;
			__Usual oErr;
			uint nRetries = nReTries;
			lErrorFlag = false;

			try
			{
				CompilerServices.EnterBeginSequence();
				try
				{
					VODBSelect(wWorkArea, ref nOldWorkArea);
					lReturn = __DBSRLock(n, nRetries);
					__OptimisticFlushNoLock();
					__DBSSetSelect(nOldWorkArea);
				}
				finally
				{
					CompilerServices.ExitBeginSequence();
				}
			}
			catch (Exception ex)
			{
				object caught = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				if (caught is SytarixWrappedException)
					caught = ((SytarixWrappedException)caught).value;
				else if (!(caught is Sytarix.Error) && caught is Exception)
					caught = Sytarix.Error._WrapRawException((Exception)caught);
				oErr = new __Usual(caught);

				// Instead of calling Error, RLOCK turns the exception into a high-level status and
				// reports failure through the false return value.
				oHLStatus = new __Usual(__GenerateStatusHL((Sytarix.Error)__Usual.ToObject(oErr)));
				oErrorInfo = oErr;
				__DBSSetSelect(nOldWorkArea);
				lReturn = false;
			}

			return (__Usual)lReturn;
		}

		public override __Usual Retries
		{
			get
			{
				return (__Usual)nReTries;
			}
			set
			{
				// Only numbers greater than zero are accepted; 0, -1 or the string "5" leave
				// nReTries unchanged without any error.
				if (IsNumeric(value) && value > (__Usual)0)
				{
					nReTries = (uint)value;
				}
			}
		}

		public override __Usual RelationChildren
		{
			get
			{
				return (__Usual)aRelationChildren;
			}
			set
			{
				// A non-array value is ignored, but lRelationsActive is still recomputed from the
				// current array, so an empty array turns relations off.
				if (IsArray(value))
				{
					aRelationChildren = (__Array)value;
				}

				if (ALen(aRelationChildren) == 0u)
				{
					lRelationsActive = false;
				}
				else
				{
					lRelationsActive = true;
				}
			}
		}

		public override __Usual RLockList
		{
			get
			{
				uint nOldWorkArea = 0;
				__Usual oErr;
				// Starts as an empty array, so an array rather than NIL is returned if DBRLockList
				// throws and Error returns.
				__Array aValue = new __Array(new __Usual[0]);
				lErrorFlag = false;

				try
				{
					CompilerServices.EnterBeginSequence();
					try
					{
						VODBSelect(wWorkArea, ref nOldWorkArea);
						aValue = DBRLockList();
						__DBSSetSelect(nOldWorkArea);
					}
					finally
					{
						CompilerServices.ExitBeginSequence();
					}
				}
				catch (Exception ex)
				{
					object caught = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
					if (caught is SytarixWrappedException)
						caught = ((SytarixWrappedException)caught).value;
					else if (!(caught is Sytarix.Error) && caught is Exception)
						caught = Sytarix.Error._WrapRawException((Exception)caught);
					oErr = new __Usual(caught);

					oErrorInfo = oErr;
					__DBSSetSelect(nOldWorkArea);
					this.Error(new __Usual[] { oErrorInfo, (__Usual)new __Symbol("RLOCKLIST") });
				}

				return (__Usual)aValue;
			}
		}

		/// <summary>
		/// __GetFldPos resolves uField, a name or a number, to a 1-based position checked against
		/// wFieldCount; 0 means the field is unknown and raises a DbError. Position pos maps to
		/// index pos - 1 in every buffer and array used below.
		/// </summary>
		[ClipperCallingConvention(new string[] { "uField" })]
		public override __Usual FieldGetFormatted(params __Usual[] args)
		{
			__Usual uField = default;
			__Usual oErr;
			uint pos;
			uint nOldWa = 0;
			__Usual xValue = default;
			if (args != null && args.Length > 0)
			{
				uField = args[0];
			}

			lErrorFlag = false;

			try
			{
				CompilerServices.EnterBeginSequence();
				try
				{
					VODBSelect(wWorkArea, ref nOldWa);

					pos = __GetFldPos(uField, wFieldCount);
					if (pos == 0u)
					{
						throw new DbError(new __Usual[] { new __Usual(this), (__Usual)new __Symbol("FIELDGETFORMATTED"), (__Usual)BadArgumentErrorCode, (__Usual)__CavoStr(BadFieldMessage), uField, (__Usual)"uField" });
					}

					// In optimistic mode, a pending edit is read from row 0 of aCurrentBuffer when
					// row 1 for that field is true there and false in aOriginalBuffer; for field 3
					// both checks use column 2. In every other case the value is read from the
					// work area.
					if (nEffectiveCCMode == ConcurrencyModeOptimistic && lCCOptimisticRecChg
						&& (bool)aCurrentBuffer.__GetElement(new int[] { 1, (int)pos - 1 })
						&& !(bool)aOriginalBuffer.__GetElement(new int[] { 1, (int)pos - 1 }))
					{
						xValue = aCurrentBuffer.__GetElement(new int[] { 0, (int)pos - 1 });
					}
					else
					{
						if (!VODBFieldGet(pos, ref xValue))
						{
							throw ErrorBuild(_VODBErrInfoPtr());
						}
					}

					// The caller's work area is restored before formatting, so Transform runs with
					// the caller's area selected.
					__DBSSetSelect(nOldWa);

					// DataField objects are built lazily from the matching aStruct entry and
					// cached in aDataFields, so later calls reuse them.
					if (IsNil(aDataFields.__GetElement((int)pos - 1)))
					{
						aDataFields.__SetElement(new __Usual(__BuildDataField((__Array)aStruct.__GetElement((int)pos - 1))), (int)pos - 1);
					}

					// The raw value is passed to Transform on the field's FieldSpec, and the
					// formatted result replaces xValue.
					xValue = __InternalSend(IVarGet(__Usual.ToObject(aDataFields.__GetElement((int)pos - 1)), "FieldSpec"), "Transform", new __Usual[] { xValue });
				}
				finally
				{
					CompilerServices.ExitBeginSequence();
				}
			}
			catch (Exception ex)
			{
				object caught = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				if (caught is SytarixWrappedException)
					caught = ((SytarixWrappedException)caught).value;
				else if (!(caught is Sytarix.Error) && caught is Exception)
					caught = Sytarix.Error._WrapRawException((Exception)caught);
				oErr = new __Usual(caught);

				oErrorInfo = oErr;
				// Here Error runs before the caller's work area is restored, and an empty string
				// is returned instead of a value.
				this.Error(new __Usual[] { oErrorInfo, (__Usual)new __Symbol("FIELDGETFORMATTED") });
				__DBSSetSelect(nOldWa);
				return (__Usual)"";
			}

			return xValue;
		}

		public override __Usual Scope
		{
			get
			{
				return uStoredScope;
			}
			// Maps the scope to stored flags: NIL clears all of them, a number such as 5 sets
			// nStoredNextCount to 5, true sets rest-of-file, and any other value, false included,
			// sets all-records.
			set
			{
				uStoredScope = value;

				if (value == __Usual._NIL)
				{
					lStoredAllRecords = (__Usual)false;
					lStoredRestOfFile = false;
					nStoredNextCount = 0;
				}
				else if (IsNumeric(value))
				{
					lStoredAllRecords = (__Usual)false;
					lStoredRestOfFile = false;
					nStoredNextCount = (int)value;
				}
				else if (value == (__Usual)true)
				{
					lStoredAllRecords = (__Usual)false;
					lStoredRestOfFile = true;
					nStoredNextCount = 0;
				}
				else
				{
					lStoredAllRecords = (__Usual)true;
					lStoredRestOfFile = false;
					nStoredNextCount = 0;
				}

				// lActiveScope is true if any of the stored for block, while block or scope is
				// non-NIL; Recall without arguments uses it to choose the stored-scope path.
				lActiveScope = __Usual.__InexactNotEquals(cbStoredForBlock, __Usual._NIL)
					|| __Usual.__InexactNotEquals(cbStoredWhileBlock, __Usual._NIL)
					|| __Usual.__InexactNotEquals(uStoredScope, __Usual._NIL);
			}
		}

		public override __Usual SelectionWorkArea
		{
			get
			{
				return (__Usual)wSelectionWorkArea;
			}
		}

		public override __Usual Shared
		{
			get
			{
				return (__Usual)lShared;
			}
		}

		public override __Usual Status
		{
			// Returns oHLStatus only while lErrorFlag is set; the operations above clear the flag
			// when they start, so after one of them completes without setting it, Status reads as
			// a null usual.
			get
			{
				if (lErrorFlag)
				{
					return oHLStatus;
				}
				else
				{
					return new __Usual((object)null);
				}
			}
			set
			{
				// Setting a status also raises lErrorFlag, so the getter returns the value just
				// set.
				base.Status = value;
				lErrorFlag = true;
			}
		}

		public override __Usual TableExt
		{
			get
			{
				// Delegates to Info with code 9.
				return Info(new __Usual[] { (__Usual)9 });
			}
		}

		public override __Usual WhileBlock
		{
			get
			{
				return cbStoredWhileBlock;
			}
			set
			{
				// A string or symbol is compiled into a codeblock; for example "Age > 30" becomes
				// "{ ||Age > 30 }". Any other value, NIL included, is stored as given.
				if (IsString(value))
				{
					cbStoredWhileBlock = Evaluate("{ ||" + (string)value + " }");
				}
				else if (IsSymbol(value))
				{
					cbStoredWhileBlock = Evaluate("{ ||" + Symbol2String((__Symbol)value) + " }");
				}
				else
				{
					cbStoredWhileBlock = value;
				}

				lActiveScope = __Usual.__InexactNotEquals(cbStoredForBlock, __Usual._NIL)
					|| __Usual.__InexactNotEquals(cbStoredWhileBlock, __Usual._NIL)
					|| __Usual.__InexactNotEquals(uStoredScope, __Usual._NIL);
			}
		}

		public override __Usual WorkArea
		{
			get
			{
				return (__Usual)wWorkArea;
			}
		}

		/// <summary>
		/// kRDDInfoType is cast to int, and uRDDVal is both input and output through the ref
		/// argument. The returned value is whatever uRDDVal holds afterwards, even when the call
		/// failed and Error was invoked.
		/// </summary>
		[ClipperCallingConvention(new string[] { "kRDDInfoType", "uRDDVal" })]
		public override __Usual RDDINFO(params __Usual[] args)
		{
			__Usual kRDDInfoType = default, uRDDVal = default;
			__Usual oErr;
			uint nOldWa = 0;
			if (args != null && args.Length > 0)
			{
				kRDDInfoType = args[0];
				if (args.Length > 1)
				{
					uRDDVal = args[1];
				}
			}
			lErrorFlag = false;

			try
			{
				CompilerServices.EnterBeginSequence();
				try
				{
					VODBSelect(wWorkArea, ref nOldWa);

					if (!VODBRDDInfo((int)kRDDInfoType, ref uRDDVal))
					{
						throw ErrorBuild(_VODBErrInfoPtr());
					}

					__DBSSetSelect(nOldWa);
				}
				finally
				{
					CompilerServices.ExitBeginSequence();
				}
			}
			catch (Exception ex)
			{
				object caught = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				if (caught is SytarixWrappedException)
					caught = ((SytarixWrappedException)caught).value;
				else if (!(caught is Sytarix.Error) && caught is Exception)
					caught = Sytarix.Error._WrapRawException((Exception)caught);
				oErr = new __Usual(caught);

				oErrorInfo = oErr;
				__DBSSetSelect(nOldWa);
				this.Error(new __Usual[] { oErrorInfo, (__Usual)new __Symbol("RDDINFO") });
			}

			return uRDDVal;
		}

		/// <summary>
		/// Recalls deleted records by one of three routes. Explicit for, while or scope arguments
		/// take priority; otherwise an active stored scope is used; otherwise only the current
		/// record is recalled.
		/// </summary>
		[ClipperCallingConvention(new string[] { "cbForBlock", "cbWhileBlock", "uScope" })]
		public override __Usual Recall(params __Usual[] args)
		{
			__Usual cbForBlock = default, cbWhileBlock = default, uScope = default;
			bool lRecalled;
			__Usual oErr;
			uint nOldWa = 0;
			int nRecordNumber;
			int ii = 0;
			bool lEof = false;
			__Usual aFields = default;
			if (args != null && args.Length > 0)
			{
				cbForBlock = args[0];
				if (args.Length > 1)
				{
					cbWhileBlock = args[1];
					if (args.Length > 2)
					{
						uScope = args[2];
					}
				}
			}

			lErrorFlag = false;

			try
			{
				CompilerServices.EnterBeginSequence();
				try
				{
					VODBSelect(wWorkArea, ref nOldWa);

					if (!IsNil(cbForBlock) || !IsNil(cbWhileBlock) || !IsNil(uScope))
					{
						// Notify with 2 must return true before a bulk recall starts; otherwise an
						// abort status is set and false is returned without touching any records.
						if ((bool)this.Notify(new __Usual[] { (__Usual)2 }))
						{
							// Only string conditions are compiled here; codeblocks and symbols are
							// passed on unchanged.
							if (IsString(cbForBlock))
							{
								cbForBlock = Evaluate("{ || " + (string)cbForBlock + " }");
							}

							if (IsString(cbWhileBlock))
							{
								cbWhileBlock = Evaluate("{ || " + (string)cbWhileBlock + " }");
							}

							// A numeric scope becomes a record count, and any other non-NIL scope
							// is read as a logical rest-of-file flag; for example 10 gives ii =
							// 10, and true gives ii = 0 with lEof = true.
							if (!IsNil(uScope))
							{
								if (IsNumeric(uScope))
								{
									ii = (int)uScope;
								}
								else
								{
									lEof = (bool)uScope;
								}
							}

							lRecalled = __DbServerEval((__Usual)new Codeblocks.RecallRecordBlockA(), cbForBlock, cbWhileBlock, (__Usual)ii, __Usual._NIL, lEof, true, true);

							this.Notify(new __Usual[] { (__Usual)10 });
						}
						else
						{
							lRecalled = false;
							__SetStatusHL((__Usual)new __Symbol("RECALL"), (__Usual)__CavoStr(NotificationAbortDescription), (__Usual)__CavoStr(NotificationAbortMessage));
						}
					}
					else if (lActiveScope)
					{
						if ((bool)this.Notify(new __Usual[] { (__Usual)2 }))
						{
							// Same evaluation as above, but it uses the blocks, count and
							// rest-of-file flag stored by the WhileBlock and Scope setters.
							lRecalled = __DbServerEval((__Usual)new Codeblocks.RecallRecordBlockB(), cbStoredForBlock, cbStoredWhileBlock, (__Usual)nStoredNextCount, __Usual._NIL, lStoredRestOfFile, true, true);
							this.Notify(new __Usual[] { (__Usual)10 });
						}
						else
						{
							lRecalled = false;
							__SetStatusHL((__Usual)new __Symbol("RECALL"), (__Usual)__CavoStr(NotificationAbortDescription), (__Usual)__CavoStr(NotificationAbortMessage));
						}
					}
					else
					{
						// aFields receives the file-locked info value for the work area, and the
						// optimistic branch uses it to decide whether to lock the record itself.
						VODBInfo(InfoIsFileLocked, ref aFields);
						if (nEffectiveCCMode == ConcurrencyModeOptimistic && (int)VODBRecno() <= (int)VODBLastRec() && !(bool)aFields) // EOF /File is aleady locked
						{
							// The current record is locked explicitly, recalled, and then
							// unlocked. A failed lock raises a DbError with LockErrorCode.
							nRecordNumber = (int)VODBRecno();
							if (!VODBRLock((__Usual)nRecordNumber))
							{
								throw new DbError(new __Usual[] { __Usual._NIL, (__Usual)new __Symbol("RECALL"), (__Usual)LockErrorCode, (__Usual)__CavoStr(5212u) });
							}

							if (!VODBRecall())
							{
								throw ErrorBuild(_VODBErrInfoPtr());
							}

							lRecalled = true;

							if (!(bool)aFields)
							{
								VODBUnlock((__Usual)nRecordNumber);
							}
						}
						else
						{
							if (!VODBRecall())
							{
								throw ErrorBuild(_VODBErrInfoPtr());
							}

							lRecalled = true;
						}

						// The single-record route notifies with 3, while both bulk routes notify
						// with 10.
						this.Notify(new __Usual[] { (__Usual)3 });
					}

					// Concurrency processing runs with true on success and with false in the catch
					// block; in both cases it runs before the work area is restored.
					__ProcessConcurrency(true);
					__DBSSetSelect(nOldWa);
				}
				finally
				{
					CompilerServices.ExitBeginSequence();
				}
			}
			catch (Exception ex)
			{
				object caught = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				if (caught is SytarixWrappedException)
					caught = ((SytarixWrappedException)caught).value;
				else if (!(caught is Sytarix.Error) && caught is Exception)
					caught = Sytarix.Error._WrapRawException((Exception)caught);
				oErr = new __Usual(caught);

				oHLStatus = new __Usual(__GenerateStatusHL((Sytarix.Error)__Usual.ToObject(oErr)));
				oErrorInfo = oErr;
				__ProcessConcurrency(false);
				__DBSSetSelect(nOldWa);
				lRecalled = false;
			}

			return (__Usual)lRecalled;
		}

		/// <summary>
		/// Creates an index order. The file name may be a FileSpec, and NIL is allowed only when an
		/// order name is given. cExpr may be a string or a symbol, and NIL is allowed only when
		/// cbExpr is supplied. If lUnique is omitted, it defaults to SetUnique().
		/// </summary>
		[ClipperCallingConvention(new string[] { "cOrderName", "cIndexFileName", "cExpr", "cbExpr", "lUnique" })]
		public override __Usual CreateOrder(params __Usual[] args)
		{
			__Usual cOrderName = default, cIndexFileName = default, cExpr = default, cbExpr = default, lUnique = default;
			if (args != null && args.Length > 0)
			{
				cOrderName = args[0];
				if (args.Length > 1)
				{
					cIndexFileName = args[1];
					if (args.Length > 2)
					{
						cExpr = args[2];
						if (args.Length > 3)
						{
							cbExpr = args[3];
							if (args.Length > 4)
							{
								lUnique = args[4];
							}
						}
					}
				}
			}

			bool lCreated;
			__Usual oErr = default;
			uint nOldWa = 0;
			bool lRest;
			object errHLSt = null;

			// The previous setting returned here is put back just before the method returns, on
			// every path.
			lRest = DbSetRestoreWorkarea((__Usual)true);

			lErrorFlag = false;

			try
			{
				CompilerServices.EnterBeginSequence();
				try
				{
					VODBSelect(wWorkArea, ref nOldWa);

					if ((bool)this.Notify(new __Usual[] { (__Usual)2 }))
					{
						if (IsInstanceOfUsual(cIndexFileName, "FILESPEC"))
						{
							// A FileSpec is replaced by its FullPath string before it reaches the
							// driver.
							cIndexFileName = IVarGet(__Usual.ToObject(cIndexFileName), "FullPath");
						}
						else if (IsNil(cIndexFileName))
						{
							if (IsNil(cOrderName))
							{
								throw new DbError(new __Usual[] { new __Usual(this), (__Usual)new __Symbol("CREATEORDER"), (__Usual)BadArgumentErrorCode, (__Usual)VO_Sprintf(5265u, new object[0]) });
							}
							else
							{
								cIndexFileName = (__Usual)"";
							}
						}

						if (IsSymbol(cExpr))
						{
							cExpr = (__Usual)Symbol2String((__Symbol)cExpr);
						}
						else if (IsNil(cExpr))
						{
							cExpr = (__Usual)"";
							if (IsNil(cbExpr))
							{
								throw new DbError(new __Usual[] { new __Usual(this), (__Usual)new __Symbol("CREATEORDER"), (__Usual)BadArgumentErrorCode, (__Usual)VO_Sprintf(5264u, new object[0]) });
							}
						}

						// If no block is given, one is compiled from the key text; for example
						// "Name" becomes "{ || Name }".
						if (IsNil(cbExpr))
						{
							cbExpr = Evaluate("{ || " + (string)cExpr + " }");
						}

						if (IsNil(lUnique))
						{
							lUnique = (__Usual)SetUnique();
						}

						if (!VODBOrdCreate((string)cIndexFileName, cOrderName, (string)cExpr, cbExpr, (bool)lUnique, null))
						{
							throw ErrorBuild(_VODBErrInfoPtr());
						}

						lCreated = true;

						// A successful creation sets siSelectionStatus to 1.
						siSelectionStatus = 1;
					}
					else
					{
						lCreated = false;
						__SetStatusHL((__Usual)new __Symbol("CREATEORDER"), (__Usual)__CavoStr(NotificationAbortDescription), (__Usual)__CavoStr(NotificationAbortMessage));
						// The abort status is captured so it can be reinstated after the final
						// notification below.
						errHLSt = __Usual.ToObject(oHLStatus);
					}

					__DBSSetSelect(nOldWa);
				}
				finally
				{
					CompilerServices.ExitBeginSequence();
				}
			}
			catch (Exception ex)
			{
				object caught = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				if (caught is SytarixWrappedException)
					caught = ((SytarixWrappedException)caught).value;
				else if (!(caught is Sytarix.Error) && caught is Exception)
					caught = Sytarix.Error._WrapRawException((Exception)caught);
				oErr = new __Usual(caught);

				oHLStatus = new __Usual(__GenerateStatusHL((Sytarix.Error)__Usual.ToObject(oErr)));
				errHLSt = __Usual.ToObject(oHLStatus);
				oErrorInfo = oErr;
				__DBSSetSelect(nOldWa);
				lCreated = false;
			}

			// This notification runs on every path: success, notification abort and exception.
			this.__Notify(new __Usual[] { (__Usual)10 });

			// On failure, the captured status is reinstated and lErrorFlag is set so Status
			// returns it. oErr is still NIL on the abort path, so oErrorInfo becomes a null usual
			// there.
			if (!lCreated && !IsNil(new __Usual(errHLSt)))
			{
				lErrorFlag = true;
				oHLStatus = new __Usual(errHLSt);
				if (!IsNil(oErr))
				{
					oErrorInfo = oErr;
				}
				else
				{
					oErrorInfo = new __Usual((object)null);
				}
			}

			DbSetRestoreWorkarea((__Usual)lRest);
			return (__Usual)lCreated;
		}
	}
}
