/*
 * Partial DbServer methods that read field values into an array, read and write BLOB data through
 * VODBInfo, lock the current selection or the file, import a file into a BLOB field, and return a
 * relation expression. Every public method selects the server's work area with VODBSelect, keeping
 * the value it writes back, and hands that value to __DBSSetSelect on both the success and the
 * failure path. Failures inside the begin-sequence try are thrown, caught, turned into an error
 * value by RecoverValue and stored in oErrorInfo. GetArray, BLOBDirectPut, BLOBGet, BLOBRootGet
 * and BLOBRootUnlock then call Error. LockSelection, BLOBImport, Relation and BLOBRootPut instead
 * build oHLStatus with __GenerateStatusHL and return false or an empty string.
 */
using System;
using Sytarix;
using Sytarix.Internal;
using static SytarixRTFuncs.Functions;
using static SytarixVORDDClasses.Functions;

namespace Sytarix.VO
{
    public partial class DbServer : DataServer
    {
		/// <summary>
		/// Codes passed to Notify and __Notify before a read, after a read and after a field is
		/// written.
		/// </summary>
		private const int NotifyIntentToRead = 2;
		private const int NotifyReadDone = 3;
		private const int NotifyFieldChanged = -1;

		/// <summary>
		/// Error codes put into DbError instances built here.
		/// </summary>
		private const int BadArgumentErrorCode = 1;
		private const int LockErrorCode = 41;
		private const int GenericErrorCode = 999;

		/// <summary>
		/// Message ids, resolved to text through __CavoStr or VO_Sprintf.
		/// </summary>
		private const uint BadFieldMessage = 5211u;
		private const uint SeekFailedMessage = 5220u;
		private const uint RLockVerifyFailedMessage = 5225u;
		private const uint LocateFailedMessage = 5230u;
		private const uint NotificationAbortMessage = 5260u;
		private const uint NotificationAbortDescription = 5261u;

		/// <summary>
		/// Ordinals passed to VODBInfo; the value handed in by ref carries the arguments and
		/// receives the result.
		/// </summary>
		private const uint InfoIsFileLocked = 20u;
		private const uint InfoBlobRootUnlock = 209u;
		private const uint InfoBlobRootPut = 210u;
		private const uint InfoBlobRootGet = 211u;
		private const uint InfoBlobDirectPut = 214u;
		private const uint InfoBlobGet = 216u;

		private const uint OrderInfoExpression = 2u;
		private const uint ConcurrencyModeOptimistic = 1u;
		private const short SelectionStatusEof = 1;

		[ClipperCallingConvention(new string[] { "nMaxRows", "uField1", "uSearchValue" })]
		public override __Usual GetArray(params __Usual[] a ) 
		{
			__Usual n ; 
			// M is handed to the codeblock objects given to __DbServerEval, so they share its
			// result array, field position, key value and key block.
			var M = new PositionedResult ();

			// Arguments missing from a become default(__Usual), which the IsNil checks below treat
			// as not given.
			__Usual uRows = (a != null && a.Length>0) ? a[ 0 ] : default(__Usual);
			__Usual uFields = (a != null && a.Length>1) ? a[ 1 ] : default(__Usual);
			__Usual SearchValue = (a != null && a.Length>2) ? a[ 2 ] : default(__Usual);

			uint uCurRecord = 0;
			// Upper bound on rows fetched; a requested count is only used when it is below this.
			uint nEffectiveRows = 32767;
			lErrorFlag = false;
			__Usual errorInfo = default(__Usual);
			object exInfo = null;
	
			// Starts as an empty array so a successful scan that matches nothing still returns an
			// array; seek failure and the catch path replace it with null.
			M.aResult = new __Array(new __Usual[0]);       // the GetArray result. Will be changed when error

			try {
				CompilerServices.EnterBeginSequence();
				try {
					VODBSelect(wWorkArea, ref uCurRecord);
					// A refused intent-to-read notification is thrown as a DbError and handled by
					// the catch below, so Error is called and null is returned.
					if (!this.Notify((__Usual)NotifyIntentToRead)) {
						throw new DbError( new __Usual(this), (__Usual)new __Symbol("GETARRAY"), (__Usual)GenericErrorCode, 
							(__Usual)VO_Sprintf(NotificationAbortMessage));
					}

					// Fetch range checking
					if (IsNil(uRows)) 
					{
						// With no row count 100 rows are fetched; uRows = 500 gives 500, while
						// uRows = 50000 is not below 32767 and leaves 32767.
						nEffectiveRows = 100;
					}
					else if (uRows < (__Usual)nEffectiveRows)
					{
						nEffectiveRows = (uint) uRows;
					}

					// Figure out field positions
					if (IsNil(uFields)) 
					{
						// No field argument means field position 1; a symbol or string is looked
						// up by name, anything else is cast to a position.
						M.wPos = 1;
					}
					else if (IsSymbol(uFields))
					{
						M.wPos = SytarixRTFuncs.Functions.FieldPosSym((__Symbol)uFields);
					}
					else if (IsString(uFields))
					{
						M.wPos = SytarixRTFuncs.Functions.FieldPos((string)uFields);
					}
					else
					{
						M.wPos = (uint) uFields;
					}


					// Process indexed dbf
					if (lSelectionActive) 
					{
						// With an active selection the scan seeks the selection value and passes
						// the selection's key block through M to the block given as the third
						// __DbServerEval argument.
						M.uValue = uSelectionValue;
						M.cbKey = cbSelectionIndexingExpression;
				
						if (! VODBSeek(M.uValue, false) ) {
							// A failed seek throws nothing: the status is set and copied into
							// exInfo, so the code after the sequence sets lErrorFlag and oHLStatus
							// while Error is not called.
							__SetStatusHL((__Usual)new __Symbol("GETARRAY"), (__Usual)1, (__Usual)__CavoStr(SeekFailedMessage));
							exInfo = __Usual.ToObject(oHLStatus);
							M.aResult = null;
						} else {
							__DbServerEval ( (__Usual)new Codeblocks.FieldAppendBlockA(M), __Usual._NIL, (__Usual)new Codeblocks.KeyMatchBlockB(M),
								(__Usual)nEffectiveRows, __Usual._NIL, true, true, false) ;

							// Mark the selection as exhausted and move past its last record
							siSelectionStatus = SelectionStatusEof ;
							// After the scan the pointer goes to the bottom and skips one record
							// further; if either step fails the error is thrown to the catch
							// below.
							if (!VODBGoBottom()) {
								Sytarix.Error errInfo = ErrorBuild( _VODBErrInfoPtr() );
								throw errInfo ;
							}
							if (!VODBSkip(1)) {
								Sytarix.Error errInfo = ErrorBuild( _VODBErrInfoPtr() );
								throw errInfo ;
							}
						}
					} 
					else 
					{
						// Non indexed dbf
						if (! IsNil(SearchValue)) {
							// Without a selection a search value is optional; when given, a failed
							// seek is handled as in the selection branch.
							if (! VODBSeek(SearchValue, false)) {
								// Set seek status and return NIL
								__SetStatusHL((__Usual)new __Symbol("GETARRAY"), (__Usual)1, (__Usual)__CavoStr(SeekFailedMessage));
								exInfo = __Usual.ToObject(oHLStatus);
								M.aResult = null;
							} else {

								// build a codeblock from the key expression of the current order
								M.cbKey = SytarixRTFuncs.Functions.Evaluate ( (string)((__Usual)"{ ||" + __DBSDBOrderInfo(OrderInfoExpression, "", (__Usual)0, __Usual._NIL, 1u) + (__Usual)" }"));
								__DbServerEval ( (__Usual)new Codeblocks.FieldAppendBlockB(M), __Usual._NIL, __Usual._NIL,
								(__Usual)nEffectiveRows, __Usual._NIL, true, true, false) ;
							}
						} else {
							// Collect from the current record on
							__DbServerEval ( (__Usual)new Codeblocks.FieldAppendBlockC(M) ,
										__Usual._NIL , __Usual._NIL,
										(__Usual)nEffectiveRows , __Usual._NIL, 
										true, true, false) ;
						}
					}

					// Concurrency is processed with true here on success and with false in the
					// catch.
					__ProcessConcurrency(true);

					__DBSSetSelect(uCurRecord);			// Return to 'normal'
				} finally {
					CompilerServices.ExitBeginSequence();
				}
			} catch (Exception ex) {
				// Any exception from the steps above lands here: concurrency processing, the work
				// area restore and the Error call all run before the result is cleared.
				errorInfo = RecoverValue(ex);
				__ProcessConcurrency(false);
				__DBSSetSelect(uCurRecord);			// Return to 'normal'
				
				this.Error(errorInfo, (__Usual)new __Symbol("GETARRAY")) ;
				oErrorInfo = errorInfo;
				exInfo = __Usual.ToObject(oHLStatus);
				M.aResult = null;
			}

			// The read-done notification is sent after both the success and the failure path.
			this.__Notify ( (__Usual)NotifyReadDone );
			// exInfo is only set on a failed seek or in the catch; a failed seek leaves errorInfo
			// NIL, so oErrorInfo is reset to null instead of keeping an older error.
			if (! IsNil(new __Usual(exInfo))){ // Set status
				lErrorFlag = true;
				oHLStatus = new __Usual(exInfo);
				if (!IsNil(errorInfo)){
					oErrorInfo = errorInfo;
				}else{
					oErrorInfo = new __Usual((object)null) ;
				}
			}
			n = (__Usual)M.aResult ; return n ;
		} // end method

		/// <exclude/>
		[ClipperCallingConvention(new string[] { "nPointer", "uBlob" })]
		public override __Usual BLOBDirectPut( params __Usual[] a ) 
		{
			__Usual n ;

			__Usual ptrI = (a != null && a.Length>0) ? a[ 0 ] : default(__Usual);
			__Usual uBlob = (a != null && a.Length>1) ? a[ 1 ] : default(__Usual);

			uint	oldWA = 0 ;

			lErrorFlag = false;

			try {
				CompilerServices.EnterBeginSequence();
				try {
					VODBSelect(wWorkArea, ref oldWA);
					// The pointer and blob are packed into a two-element array that VODBInfo reads
					// and overwrites by ref; the returned value is whatever VODBInfo leaves there,
					// or NIL after an error.
					uBlob = (__Usual)new __Array(new __Usual[] { ptrI, uBlob }) ;
					if (!VODBInfo(InfoBlobDirectPut, ref uBlob)) {
						Sytarix.Error errInfo = ErrorBuild( _VODBErrInfoPtr() );
						throw errInfo ;
					}
					__DBSSetSelect(oldWA);
				} finally {
					CompilerServices.ExitBeginSequence();
				}
			} catch (Exception ex) {
				__Usual errorInfo = RecoverValue(ex);
				__DBSSetSelect(oldWA);
				oErrorInfo = errorInfo;
				this.Error(oErrorInfo, (__Usual)new __Symbol("BLOBDIRECTPUT")) ;
				uBlob = __Usual._NIL;
			}

			n = uBlob ; return n ;
		}	// end method

		/// <exclude/>
		[ClipperCallingConvention(new string[] { "uField", "nStart", "nCount" })]
		public override __Usual BLOBGet( params __Usual[] a ) 
		{
			__Usual n ;

			__Usual uField = (a != null && a.Length>0) ? a[ 0 ] : default(__Usual);
			__Usual nStart = (a != null && a.Length>1) ? a[ 1 ] : default(__Usual);
			__Usual nCount = (a != null && a.Length>2) ? a[ 2 ] : default(__Usual);

			uint	    fieldPos ;
            __Usual retVal;
			uint	    oldWA = 0 ;

			lErrorFlag = false;


			try {
				CompilerServices.EnterBeginSequence();
				try {

					VODBSelect(wWorkArea, ref oldWA);

					// __GetFldPos resolves uField against wFieldCount; 0 means it did not resolve,
					// which is raised as a bad-argument DbError naming the uField argument.
					fieldPos = __GetFldPos(uField, wFieldCount) ;
					if (fieldPos == 0) {
						throw new DbError( new __Usual(this), (__Usual)new __Symbol("BLOBGET"), (__Usual)BadArgumentErrorCode, (__Usual)__CavoStr(BadFieldMessage), uField, (__Usual)"uField") ;
					}

					// Field position, start and count are packed into one array for VODBInfo,
					// which replaces it with the value returned to the caller.
					retVal = (__Usual)new __Array(new __Usual[] { (__Usual)fieldPos, nStart, nCount });
					if (!VODBInfo(InfoBlobGet, ref retVal)) {    
						Sytarix.Error errInfo = ErrorBuild( _VODBErrInfoPtr() );
						throw errInfo ;
					}
					__DBSSetSelect(oldWA);
				} finally {
					CompilerServices.ExitBeginSequence();
				}
			} catch (Exception ex) {
				__Usual errorInfo = RecoverValue(ex);
				oErrorInfo = errorInfo;
				this.Error(oErrorInfo, (__Usual)new __Symbol("BLOBGET")); 
				__DBSSetSelect(oldWA);
				retVal = __Usual._NIL;
			}

			n = retVal ; return n ;
		}	// end method

		/// <exclude />
		[ClipperCallingConvention(new string[] { })]
		public override __Usual LockSelection( params __Usual[] a ) 
		{
			__Usual n ;
			// M carries the selection value and key block to the KeyMatchBlockE object used during
			// the scan.
			var M = new KeyValueSlot ();

			lErrorFlag = false;
			bool rslt;
			uint		oldWA = 0 ;
			__Usual recNo;

			try {
				CompilerServices.EnterBeginSequence();
				try {
					VODBSelect(wWorkArea, ref oldWA);
					// With an active selection only the matching records are locked one by one;
					// otherwise the whole file is locked.
					if (lSelectionActive) { // indexed file
						if ((bool)this.Notify((__Usual)NotifyIntentToRead)) {
							// The record number is saved so the pointer returns to it after the
							// scan; a false scan result or a failed VODBGoTo is thrown.
							recNo = VODBRecno();
							M.uValue = uSelectionValue; 
							M.cbKey = cbSelectionIndexingExpression;			
							if (VODBSeek(uSelectionValue, false)) {
								rslt = __DbServerEval( (__Usual)new Codeblocks.LockRecordBlock(), __Usual._NIL,
									 (__Usual)new Codeblocks.KeyMatchBlockE(M) , __Usual._NIL , __Usual._NIL, 
									true, false, false);
								if (rslt == false || !VODBGoTo(recNo)) {
									Sytarix.Error errInfo = ErrorBuild( _VODBErrInfoPtr() );
									throw errInfo ;
								}
							} else {
								rslt = false;
								// Seek and notification refusals only set a status and return
								// false; they do not reach the catch.
								__SetStatusHL( (__Usual)new __Symbol("LOCKSELECTION"), (__Usual)2, (__Usual)__CavoStr(LocateFailedMessage) ) ;
							}
						} else {
							rslt = false;
							__SetStatusHL( (__Usual)new __Symbol("LOCKSELECTION"), (__Usual)__CavoStr(NotificationAbortDescription), (__Usual)__CavoStr(NotificationAbortMessage) ) ;
						}
					} else {
						if ((rslt = VODBFLock()) == false) {
							Sytarix.Error errInfo = ErrorBuild( _VODBErrInfoPtr() );
							throw errInfo ;
						}
					}
					// Reached only when nothing was thrown, so __OptimisticFlushNoLock runs after
					// a lock attempt that did not throw.
					__OptimisticFlushNoLock();
					__DBSSetSelect(oldWA);
				} finally {
					CompilerServices.ExitBeginSequence();
				}
			} catch (Exception ex) {
				__Usual errorInfo = RecoverValue(ex);
				// Lock failures are not passed to Error; the caller sees false and reads oHLStatus
				// and oErrorInfo.
				oHLStatus = new __Usual(__GenerateStatusHL((Sytarix.Error)__Usual.ToObject(errorInfo)));
				oErrorInfo = errorInfo;
				__DBSSetSelect(oldWA);
				rslt = false;
			}

			n = (__Usual)rslt ; return n ;
		}	// end method

		/// <exclude/>
		[ClipperCallingConvention(new string[] { "uField", "oFSSource" })]
		public override __Usual BLOBImport( params __Usual[] a ) 
		{
			__Usual n ;
			bool lOk;
			__Usual uField = (a != null && a.Length>0) ? a[ 0 ] : default(__Usual);
			__Usual oFSSource = (a != null && a.Length>1) ? a[ 1 ] : default(__Usual);

			__Usual errorInfo;
			string cFile = "";
			lErrorFlag = false;
			uint		fieldPos ;
			__Symbol	fieldName ;
			uint		oldWA = 0 ;
			int     recNo = 0;
			__Usual     uOldLockValue = default(__Usual);

			try {
				CompilerServices.EnterBeginSequence();
				try {
					VODBSelect(wWorkArea, ref oldWA);
					fieldPos = __GetFldPos(uField, wFieldCount) ;
					if (fieldPos == 0) {
						throw new DbError( new __Usual(this), (__Usual)new __Symbol("BLOBIMPORT"), (__Usual)BadArgumentErrorCode, (__Usual)__CavoStr(BadFieldMessage), uField, (__Usual)"uField") ;
					}

					// A FILESPEC object supplies its FullPath; any other value is cast to a string
					// path.
					if (IsInstanceOfUsual(oFSSource, "FILESPEC")) {
						cFile = (string)IVarGet(__Usual.ToObject(oFSSource), "FullPath") ;
					} else {
						cFile = (string)oFSSource ;
					}
					fieldName = SytarixRTFuncs.Functions.FieldSym(fieldPos) ;
					// Only in optimistic concurrency mode on an existing record (recno not past
					// LastRec) must a lock be held before writing.
					if ((nEffectiveCCMode == ConcurrencyModeOptimistic) && ((recNo =(int)  VODBRecno() ) <= (int)VODBLastRec())) {
						// In optimistic mode an existing record needs a verified record lock
						// before VODBFilePut writes the file into the field.
						if (this.__RLockVerify()) {
							if ((lOk = VODBFilePut (fieldPos, cFile)) == false) {
								Sytarix.Error errInfo = ErrorBuild( _VODBErrInfoPtr() );
								throw errInfo ;
							}
							// The file-locked state is read after the write, and the record is
							// unlocked only when the file itself is not locked.
							VODBInfo(InfoIsFileLocked, ref uOldLockValue);
							if (!uOldLockValue) {
								VODBUnlock((__Usual)recNo);
							}
						} else {
							// When __RLockVerify left no error a lock DbError is built; otherwise
							// the stored error is thrown, wrapped in SytarixWrappedException if it
							// is not an Exception, which RecoverValue unwraps again.
							if (this.oErrorInfo == new __Usual((object)null)) {
								throw new DbError( new __Usual(this), (__Usual)new __Symbol("BLOBIMPORT"), (__Usual)LockErrorCode, (__Usual)__CavoStr(RLockVerifyFailedMessage));
							}
							object errorObject = __Usual.ToObject(this.oErrorInfo);
							if (!(errorObject is Exception)) {
								errorObject = new SytarixWrappedException(errorObject);
							}
							throw (Exception) errorObject;
						} // __RLockVerify
					} else {
						// A record past LastRec, or any other concurrency mode, is written without
						// checking the lock.
						if ((lOk = VODBFilePut (fieldPos, cFile)) == false) {
							Sytarix.Error errInfo = ErrorBuild( _VODBErrInfoPtr() );
							throw errInfo ;
						}
					}
					// Field-changed notification is sent only after a successful write, with the
					// field's symbol.
					this.Notify((__Usual)NotifyFieldChanged, (__Usual)fieldName) ;
					__DBSSetSelect(oldWA);
				} finally {
					CompilerServices.ExitBeginSequence();
				}
			} catch (Exception ex) {
				errorInfo = RecoverValue(ex);
				__DBSSetSelect(oldWA);
				oHLStatus = new __Usual(__GenerateStatusHL((Sytarix.Error)__Usual.ToObject(errorInfo)));
				oErrorInfo = errorInfo;
				lOk = false;
			}

			n = (__Usual)lOk ; return n ;
		}	// end method

		/// <exclude/>
		[ClipperCallingConvention(new string[] { })]
		public override __Usual BLOBRootGet( params __Usual[] a ) 
		{
			__Usual n ;

			lErrorFlag = false;
			__Usual rOut = default(__Usual);
			uint		oldWA = 0 ;

			try {
				CompilerServices.EnterBeginSequence();
				try {

					VODBSelect(wWorkArea, ref oldWA);
					// VODBInfo writes the value into rOut, which is returned; NIL after an error.
					if (!VODBInfo(InfoBlobRootGet, ref rOut)) {
						Sytarix.Error errInfo = ErrorBuild( _VODBErrInfoPtr() );
						throw errInfo ;
					}
					__DBSSetSelect(oldWA);
				} finally {
					CompilerServices.ExitBeginSequence();
				}
			} catch (Exception ex) {
				__Usual errorInfo = RecoverValue(ex);
				oErrorInfo = errorInfo;
				__DBSSetSelect(oldWA);
				this.Error(oErrorInfo, (__Usual)new __Symbol("BLOBROOTGET"));
				rOut = __Usual._NIL;
			}

			n = rOut  ; return n ;

		}	// end method

		[ClipperCallingConvention(new string[] { "nRelation" })]
		public override __Usual Relation( params __Usual[] a ) 
		{
			__Usual n ;
			__Usual nRelation = (a != null && a.Length>0) ? a[ 0 ] : default(__Usual);

			uint		oldWA = 0 ;

			string  cRet = "";
			lErrorFlag = false;

			try {
				CompilerServices.EnterBeginSequence();
				try {
					VODBSelect(wWorkArea, ref oldWA);

					// VODBRelation fills cRet for the given relation number; an error leaves an
					// empty string as the result.
					if (!VODBRelation((uint) nRelation, ref cRet)) {
						Sytarix.Error errInfo = ErrorBuild( _VODBErrInfoPtr() );
						throw errInfo ;
					}
				} finally {
					CompilerServices.ExitBeginSequence();
				}
			} catch (Exception ex) {
				__Usual errorInfo = RecoverValue(ex);
				oHLStatus = new __Usual(__GenerateStatusHL((Sytarix.Error)__Usual.ToObject(errorInfo)));
				oErrorInfo = errorInfo;
				cRet  = "";
			}

			// Restoring after the try and catch covers both paths with one call.
			__DBSSetSelect(oldWA);
			n = (__Usual)cRet ; return n ;
		}	// end method

		/// <exclude/>
		[ClipperCallingConvention(new string[] { "uBlob" })]
		public override __Usual BLOBRootPut ( params __Usual[] a )		
		{
			__Usual n ;
			__Usual uBlob = (a != null && a.Length>0) ? a[ 0 ] : default(__Usual);
			uint		oldWA = 0 ;
			// The work area is selected before the try, and the restore after the catch covers
			// success and failure.
			VODBSelect(wWorkArea, ref oldWA); 
			lErrorFlag = false;
			try {
				CompilerServices.EnterBeginSequence();
				try {
					if (!VODBInfo(InfoBlobRootPut, ref uBlob )) {
						Sytarix.Error errInfo = ErrorBuild( _VODBErrInfoPtr() );
						throw errInfo ;
					}
				} finally {
					CompilerServices.ExitBeginSequence();
				}
			} catch (Exception ex) {
				__Usual errorInfo = RecoverValue(ex);
				oHLStatus = new __Usual(__GenerateStatusHL((Sytarix.Error)__Usual.ToObject(errorInfo)));
				oErrorInfo = errorInfo;
				// A failed put returns false instead of the value passed in.
				uBlob = (__Usual)false;
			}

			__DBSSetSelect(oldWA);
			n = uBlob ; return n ;
		}	// end method

		/// <exclude/>
		[ClipperCallingConvention(new string[] { })]
		public override __Usual BLOBRootUnlock( params __Usual[] a ) 
		{
			__Usual n ;

			lErrorFlag = false;
			__Usual rOut = default(__Usual);
			uint		oldWA = 0 ;

			try {
				CompilerServices.EnterBeginSequence();
				try {

					VODBSelect(wWorkArea, ref oldWA);
					// On success rOut holds what VODBInfo wrote back; after an error NIL is
					// returned.
					if (!VODBInfo(InfoBlobRootUnlock, ref rOut)) {
						Sytarix.Error errInfo = ErrorBuild( _VODBErrInfoPtr() );
						throw errInfo ;
					}
					__DBSSetSelect(oldWA);
				} finally {
					CompilerServices.ExitBeginSequence();
				}
			} catch (Exception ex) {
				__Usual errorInfo = RecoverValue(ex);
				oErrorInfo = errorInfo;
				__DBSSetSelect(oldWA);
				this.Error(oErrorInfo, (__Usual)new __Symbol("BLOBROOTUNLOCK"));
				rOut = __Usual._NIL;
			}

			n = rOut  ; return n ;
		}	// end method

		// Turns a caught exception into the error value handed to the recover code
		private static __Usual RecoverValue(Exception ex)
		{
			// Unwraps non-Exception values thrown from non-CLS code, then either unwraps a Sytarix
			// wrapper or wraps a raw exception as a Sytarix error, so recover code always gets an
			// error value.
			object errorObject = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
			// SytarixWrappedException carries a non-Exception value that was thrown, as in
			// BLOBImport, so its value is returned unchanged.
			if (errorObject is SytarixWrappedException) {
				errorObject = ((SytarixWrappedException)errorObject).value;
			} else if (!(errorObject is Sytarix.Error) && errorObject is Exception) {
				errorObject = Sytarix.Error._WrapRawException((Exception)errorObject);
			}
			return new __Usual(errorObject);
		}
	}
}// namespace
