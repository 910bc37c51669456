/*
 * Wraps the Sytarix runtime's workarea calls (append, commit, seek, goto, skip, locks, info
 * queries) in retry loops driven by a try count and NetErr. On top of these it builds the file
 * transfer commands: append from and copy to DBF, delimited and SDF files, plus total, sort and
 * update. Most transfer commands follow one path. They unpack positional arguments, note the
 * current workarea and ANSI setting, and create or open a second area through an RDD list. They
 * then run DBTrans or a record loop inside a begin-sequence, restore the error block, areas and
 * ANSI mode, and only then rethrow any captured error. Two static settings, a restore-workarea
 * flag and a default lock mode, are swapped by small accessors, and helpers resolve field
 * positions, unique aliases, field type checks and debug output.
 */
using System;
using System.Collections.Generic;
using Sytarix;
using Sytarix.Internal;
using Sytarix.VO;

namespace SytarixVORDDClasses {

// Functions are wrappers around the RDD methods.
// There are also some functions that are used by the VO 2 SDK

#pragma warning disable 1591

public sealed class Functions {
    /// <summary>
    /// Info ordinals passed to __DBSDBINFO; __DBSDBCopy reads the file and memo handles for its
    /// whole-file path, and the ANSI flag is compared with the global ANSI setting by the append
    /// and copy commands.
    /// </summary>
    private const UInt32 DbInfoFileHandle = 23u;
    private const UInt32 DbInfoMemoHandle = 24u;
    private const UInt32 DbInfoIsAnsi = 25u;
    private const UInt32 DbInfoFastCopyCheck = 38u;
    /// <summary>
    /// Order info ordinals: __DBSDBOrderInfo turns a key-value request into an expression request,
    /// and __DBSDBCopy asks for the active order when choosing its path.
    /// </summary>
    private const UInt32 OrderInfoExpression = 2u;
    private const UInt32 OrderInfoKeyValue = 38u;
    private const UInt32 OrderInfoActiveOrder = 44u;
    /// <summary>
    /// Field info ordinal queried by __IsBlob; any non-NIL answer marks the field as a blob.
    /// </summary>
    private const UInt32 FieldInfoBlobType = 102u;
    /// <summary>
    /// Message ids turned into text with __CavoStr for the DbError raised when a field list or file
    /// argument is rejected.
    /// </summary>
    private const UInt32 MessageParameterArray = 5266u;
    private const UInt32 MessageFileArgument = 5205u;
    private const UInt32 MessageSourceFile = 5217u;
    private const UInt32 MessageFieldList = 5216u;
    /// <summary>
    /// Message ids stored, untranslated, in the error arrays that __CheckFieldType hands back
    /// through uError.
    /// </summary>
    private const Int32 MessageDataWidth = 5251;
    private const Int32 MessageDataType = 5257;

    /// <summary>
    /// While false, __DBSSetSelect leaves the selected area untouched and just echoes the number it
    /// was given; DbSetRestoreWorkarea changes it.
    /// </summary>
    protected internal static bool RestoreWorkarea = false;
    /// <summary>
    /// Starts at 1; in this class it is only read and written through DbSetDefaultLockMode and
    /// DbGetDefaultLockMode.
    /// </summary>
    protected internal static UInt32 DefaultLockMode = 1;

    /// <summary>
    /// Every member is static, so the private constructor keeps the class from being instantiated
    /// outside itself.
    /// </summary>
    private Functions() {
    }

/// <summary>
/// Appends records from another DBF file into the current area: the file is opened in a second
/// area, and DBTrans then copies matching records from it into the caller's area.
/// </summary>
[ClipperCallingConvention(new string[] { "cFile", "aFields", "uCobFor", "uCobWhile", "nNext", "nRec", "lRest", "cDriver", "aRDD", "aStruct" })]
public static Boolean __DBSDBAPP(params __Usual[] args) {
    __Usual cFile = default(__Usual), aFields = default(__Usual), uCobFor = default(__Usual), uCobWhile = default(__Usual), nNext = default(__Usual);
    __Usual nRec = default(__Usual), lRest = default(__Usual), cDriver = default(__Usual), aRDD = default(__Usual), aStruct = default(__Usual);
    __Usual caughtError = default(__Usual);
    Boolean failed = false;
    // Arguments arrive positionally and any missing trailing ones stay NIL; e.g. a call with three
    // values leaves uCobWhile through aStruct as NIL.
    if (args != null && args.Length > 0) {
        cFile = args[0];
        if (args.Length > 1) {
            aFields = args[1];
            if (args.Length > 2) {
                uCobFor = args[2];
                if (args.Length > 3) {
                    uCobWhile = args[3];
                    if (args.Length > 4) {
                        nNext = args[4];
                        if (args.Length > 5) {
                            nRec = args[5];
                            if (args.Length > 6) {
                                lRest = args[6];
                                if (args.Length > 7) {
                                    cDriver = args[7];
                                    if (args.Length > 8) {
                                        aRDD = args[8];
                                        if (args.Length > 9) {
                                            aStruct = args[9];
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    Boolean result;
    __Usual oldErrorBlock;
    UInt32 sourceArea;
    UInt32 targetArea;
    UInt32 fieldIndex;
    UInt32 fieldCount;
    Boolean success;
    // SetAnsi() with no argument only reads the setting; the value kept here is put back before
    // the method returns or rethrows.
    Boolean oldAnsi = SytarixRTFuncs.Functions.SetAnsi();
    targetArea = SytarixRTFuncs.Functions.VODBGetSelect();
    // First __DBFLEDIT pass, with no source structure; an empty result rejects the command before
    // any file is opened.
    aStruct = (__Usual)SytarixRTFuncs.Functions.__DBFLEDIT((__Array)aStruct, (__Array)aFields, null);
    if (SytarixRTFuncs.Functions.Empty(aStruct)) {
        throw new DbError(new __Usual[] { __Usual._NIL, (__Usual)new __Symbol("APPENDDB"), (__Usual)1, (__Usual)SytarixRTFuncs.Functions.__CavoStr(MessageParameterArray), aFields, (__Usual)"aFields" });
    }
    // The driver name and RDD array are combined into the driver list used to open the source
    // under an alias from __UniqueAlias.
    __Array rddList = SytarixRTFuncs.Functions.__RddList(cDriver, aRDD);
    __Array sourceStruct;
    _RDDLIST rddNames = SytarixRTFuncs.Functions.__AllocRddList(rddList);
    success = SytarixRTFuncs.Functions.VODBUseArea(true, rddNames, (String)cFile, SytarixRTFuncs.Functions.__UniqueAlias((String)cFile), true, true);
    if (!success) {
        throw SytarixRTFuncs.Functions.ErrorBuild(SytarixRTFuncs.Functions._VODBErrInfoPtr());
    }
    // The area selected right after the open is taken as the source area.
    sourceArea = SytarixRTFuncs.Functions.VODBGetSelect();
    // aFields is rebuilt as the names of every source field, so the second __DBFLEDIT pass edits
    // the requested structure against the fields the source really has.
    aFields = (__Usual)new __Array(new __Usual[0]);
    fieldCount = SytarixRTFuncs.Functions.FCount();
    sourceStruct = SytarixRTFuncs.Functions.DBStruct();
    for (fieldIndex = 1; fieldIndex <= fieldCount; fieldIndex++) {
        SytarixRTFuncs.Functions.AAdd((__Array)aFields, (__Usual)SytarixRTFuncs.Functions.FieldName(fieldIndex));
    }
    // ANSI mode is only switched on, when it was on already and the source RDD reports ANSI; it is
    // never switched off here.
    if (oldAnsi && (Boolean)__DBSDBINFO(DbInfoIsAnsi, __Usual._NIL, 1u)) { // Set Ansi to Ansi with RDD
        SytarixRTFuncs.Functions.SetAnsi(true);
    }
    // A temporary error block is installed for the transfer, and the previous block is kept so
    // that it can be reinstated whether DBTrans returns or throws.
    oldErrorBlock = SytarixRTFuncs.Functions.ErrorBlock(new Codeblocks.BreakBlockOne());
    try {
        CompilerServices.EnterBeginSequence();
        try {
            // If this edited structure is empty, no transfer runs and success keeps the true left
            // by the open.
            aStruct = (__Usual)SytarixRTFuncs.Functions.__DBFLEDIT((__Array)aStruct, (__Array)aFields, sourceStruct);
            if (!SytarixRTFuncs.Functions.Empty(aStruct)) {
                // DBTrans runs with the source selected and writes into targetArea, applying the
                // FOR and WHILE blocks and the NEXT, RECORD and REST scope.
                success = SytarixRTFuncs.Functions.DBTrans(new __Usual[] { (__Usual)targetArea, aStruct, uCobFor, uCobWhile, nNext, nRec, lRest });
            }
        } finally {
            // Leaving the begin-sequence in finally keeps it balanced even when DBTrans throws.
            CompilerServices.ExitBeginSequence();
        }
    } catch (Exception ex) {
        // Errors are normalised to a Sytarix.Error or the raw value thrown by BREAK. The rethrow
        // below then keeps the original error object after areas and ANSI have been restored.
        object rawError = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
        if (rawError is SytarixWrappedException) {
            rawError = ((SytarixWrappedException)rawError).value;
        } else if (!(rawError is Sytarix.Error) && rawError is Exception) {
            rawError = Sytarix.Error._WrapRawException((Exception)rawError);
        }
        caughtError = new __Usual(rawError);
        // The old block is set here and again after the catch; the later call is the only restore
        // on the success path.
        SytarixRTFuncs.Functions.ErrorBlock((Codeblock)oldErrorBlock);
        failed = true;
    }
    SytarixRTFuncs.Functions.ErrorBlock((Codeblock)oldErrorBlock);
    // Closes whichever area is selected at this point, which is expected to still be the source.
    if (sourceArea != 0) {
        SytarixRTFuncs.Functions.VODBCloseArea();
    }
    // Order of cleanup: the source closes first, then the caller's area and ANSI setting return,
    // and only after that is a captured error rethrown, so the caller sees its own state even on
    // failure.
    SytarixRTFuncs.Functions.VODBSetSelect((Int32)targetArea);
    SytarixRTFuncs.Functions.SetAnsi(oldAnsi);
    if (failed) {
        object thrownError = __Usual.ToObject(caughtError);
        // A value that is not an exception, such as a number passed to BREAK, is wrapped again so
        // that it can be thrown.
        if (!(thrownError is Exception)) {
            thrownError = new SytarixWrappedException(thrownError);
        }
        throw (Exception)thrownError;
    }
    result = success;
    return result;
}

/// <summary>
/// Resolves a field reference to a 1-based position. A number counts only within 1..wFieldCount, a
/// symbol or a string is looked up by name, and any other type or an out-of-range number gives 0.
/// With 5 fields, 3 gives 3 and 7 gives 0.
/// </summary>
public static UInt32 __GetFldPos(__Usual uField, UInt32 wFieldCount) {
    UInt32 result;
    UInt32 position = default(UInt32);
    if (SytarixRTFuncs.Functions.IsNumeric(uField)) {
        if ((uField > (__Usual)0) && (uField <= (__Usual)wFieldCount)) {
            position = (UInt32)uField;
        }
    } else if (SytarixRTFuncs.Functions.IsSymbol(uField)) {
        position = SytarixRTFuncs.Functions.FieldPosSym((__Symbol)uField);
    } else if (SytarixRTFuncs.Functions.IsString(uField)) {
        position = SytarixRTFuncs.Functions.FieldPos((String)uField);
    }
    result = position;
    return result;
}

/// <summary>
/// Tries VODBAppend up to nTries times and retries after any failure, not only after a network
/// error. If all tries fail, NetErr is set to true and false is returned; nTries of 0 makes no
/// attempt and also ends with NetErr true.
/// </summary>
public static Boolean __DBSAPPEND(Boolean lRelease, [DefaultParameterValue(1, 0)] UInt32 nTries) {
    Boolean result;
    Boolean success = default(Boolean);
    while (true) {
        if (nTries == 0) {
            break;
        }
        // NetErr is cleared before each attempt so that a flag left by an earlier operation is not
        // read as this attempt's result.
        SytarixRTFuncs.Functions.NetErr(false);
        if (SytarixRTFuncs.Functions.VODBAppend(lRelease)) {
            success = true;
            break;
        }
        nTries -= 1;
    }
    if (!success) {
        SytarixRTFuncs.Functions.NetErr(true);
    }
    result = success;
    return result;
}

/// <summary>
/// Reads field wPos of the current record and turns an RDD failure into a thrown error built from
/// the last RDD error info; __DBSDBTOTAL sums fields through it.
/// </summary>
public static __Usual __DBSFieldGet(UInt32 wPos) {
    __Usual result;
    __Usual value = default(__Usual);
    if (!SytarixRTFuncs.Functions.VODBFieldGet(wPos, ref value)) {
        throw SytarixRTFuncs.Functions.ErrorBuild(SytarixRTFuncs.Functions._VODBErrInfoPtr());
    }
    result = value;
    return result;
}

/// <summary>
/// Stores the new lock mode as given and returns the previous one, so a caller can put it back
/// afterwards.
/// </summary>
public static UInt32 DbSetDefaultLockMode(UInt32 dwLockMode) {
    UInt32 result;
    UInt32 oldMode;
    oldMode = Functions.DefaultLockMode;
    Functions.DefaultLockMode = dwLockMode;
    result = oldMode;
    return result;
}

/// <summary>
/// Commits the current area, retrying only while the failure sets NetErr; a failure without NetErr
/// stops at once. No error is thrown: with nTries 3 and three network failures, three commits run
/// and false comes back.
/// </summary>
public static Boolean __DBSCommit([DefaultParameterValue(1, 0)] UInt32 nTries) {
    Boolean result;
    Boolean success = default(Boolean);
    while (true) {
        if (nTries == 0) {
            break;
        }
        SytarixRTFuncs.Functions.NetErr(false);
        if (SytarixRTFuncs.Functions.VODBCommit()) {
            success = true;
            break;
        }
        else if (SytarixRTFuncs.Functions.NetErr()) {
            nTries -= 1;
        }
        else
        {
            break;
        }
    }
    result = success;
    return result;
}

/// <summary>
/// Copies the current area to a delimited text file: the file is created through the DELIM driver,
/// then DBTrans runs from the caller's area into the new one.
/// </summary>
[ClipperCallingConvention(new string[] { "cFile", "cDelim", "aFields", "uCobFor", "uCobWhile", "nNext", "nRec", "lRest", "aStruct" })]
public static Boolean __DBSDBCOPYDELIM(params __Usual[] args) {
    Boolean result;
    __Usual cFile = default(__Usual), cDelim = default(__Usual), aFields = default(__Usual), uCobFor = default(__Usual), uCobWhile = default(__Usual);
    __Usual nNext = default(__Usual), nRec = default(__Usual), lRest = default(__Usual), aStruct = default(__Usual);
    if (args != null && args.Length > 0) {
        cFile = args[0];
        if (args.Length > 1) {
            cDelim = args[1];
            if (args.Length > 2) {
                aFields = args[2];
                if (args.Length > 3) {
                    uCobFor = args[3];
                    if (args.Length > 4) {
                        uCobWhile = args[4];
                        if (args.Length > 5) {
                            nNext = args[5];
                            if (args.Length > 6) {
                                nRec = args[6];
                                if (args.Length > 7) {
                                    lRest = args[7];
                                    if (args.Length > 8) {
                                        aStruct = args[8];
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    __Usual oldErrorBlock;
    __Usual caughtError = default(__Usual);
    Boolean failed = false;
    UInt32 currentArea;
    UInt32 newArea = 0;
    Boolean success;
    Boolean oldAnsi = SytarixRTFuncs.Functions.SetAnsi();
    currentArea = SytarixRTFuncs.Functions.VODBGetSelect();
    aStruct = (__Usual)SytarixRTFuncs.Functions.__DBFLEDIT((__Array)aStruct, (__Array)aFields, null);
    // The field list and the file name are both checked before anything is created, each failing
    // with a DbError that names the bad argument.
    if (SytarixRTFuncs.Functions.Empty(aStruct)) {
        throw new DbError(new __Usual[] { __Usual._NIL, (__Usual)new __Symbol("COPYDELIMITED"), (__Usual)1, (__Usual)SytarixRTFuncs.Functions.__CavoStr(MessageParameterArray), aFields, (__Usual)"aFields" });
    }
    if (SytarixRTFuncs.Functions.Empty(cFile)) {
        throw new DbError(new __Usual[] { __Usual._NIL, (__Usual)new __Symbol("COPYDELIMITED"), (__Usual)1, (__Usual)SytarixRTFuncs.Functions.__CavoStr(MessageFileArgument), cFile, (__Usual)"cFile" });
    }
    // A name without a dot gets .TXT appended, e.g. "export" becomes "export.TXT"; any dot, even
    // one in a directory part, counts as an extension.
    if (SytarixRTFuncs.Functions.At(".", (String)cFile) == 0) {
        cFile += (__Usual)".TXT";
    }
    // A NIL delimiter is passed to VODBCreate as an empty string.
    if (SytarixRTFuncs.Functions.IsNil(cDelim)) {
        cDelim = (__Usual)"";
    }
    // The ANSI flag is read before the create, while the caller's area is still selected, so it
    // describes the source table.
    Boolean ansiRdd = (Boolean)__DBSDBINFO(DbInfoIsAnsi, __Usual._NIL, 1u);
    _RDDLIST rddNames = SytarixRTFuncs.Functions.__AllocRddList(new __Array(new __Usual[] { (__Usual)"DELIM" }));
    success = SytarixRTFuncs.Functions.VODBCreate((String)cFile, (__Array)aStruct, rddNames, true, SytarixRTFuncs.Functions.__UniqueAlias((String)cFile), (String)cDelim, true, false);
    if (!success) {
        throw SytarixRTFuncs.Functions.ErrorBuild(SytarixRTFuncs.Functions._VODBErrInfoPtr());
    }
    if (oldAnsi && ansiRdd) { // Set Ansi to Ansi with RDD
        SytarixRTFuncs.Functions.SetAnsi(true);
    }
    // VODBSelect switches back to the caller's area and stores the previously selected area, the
    // new text file, in newArea, which is then DBTrans's destination.
    SytarixRTFuncs.Functions.VODBSelect(currentArea, ref newArea);
    oldErrorBlock = SytarixRTFuncs.Functions.ErrorBlock(new Codeblocks.BreakBlockFive());
    try {
        CompilerServices.EnterBeginSequence();
        try {
            success = SytarixRTFuncs.Functions.DBTrans(new __Usual[] { (__Usual)newArea, aStruct, uCobFor, uCobWhile, nNext, nRec, lRest });
        } finally {
            CompilerServices.ExitBeginSequence();
        }
    } catch (Exception ex) {
        object rawError = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
        if (rawError is SytarixWrappedException) {
            rawError = ((SytarixWrappedException)rawError).value;
        } else if (!(rawError is Sytarix.Error) && rawError is Exception) {
            rawError = Sytarix.Error._WrapRawException((Exception)rawError);
        }
        caughtError = new __Usual(rawError);
        SytarixRTFuncs.Functions.ErrorBlock((Codeblock)oldErrorBlock);
        failed = true;
    }
    SytarixRTFuncs.Functions.ErrorBlock((Codeblock)oldErrorBlock);
    // The text file's area is selected so that it can be closed, then the caller's area is
    // reselected.
    SytarixRTFuncs.Functions.VODBSetSelect((Int32)newArea);
    SytarixRTFuncs.Functions.VODBCloseArea();
    SytarixRTFuncs.Functions.VODBSetSelect((Int32)currentArea);
    SytarixRTFuncs.Functions.SetAnsi(oldAnsi);
    if (failed) {
        object thrownError = __Usual.ToObject(caughtError);
        if (!(thrownError is Exception)) {
            thrownError = new SytarixWrappedException(thrownError);
        }
        throw (Exception)thrownError;
    }
    result = success;
    return result;
}

/// <summary>
/// Same flow as the delimited copy, but through the SDF driver with an empty delimiter; the alias
/// is worked out once before the create.
/// </summary>
[ClipperCallingConvention(new string[] { "cFile", "aFields", "uCobFor", "uCobWhile", "nNext", "nRec", "lRest", "aStruct" })]
public static Boolean __DBSDBCOPYSDF(params __Usual[] args) {
    Boolean result;
    __Usual cFile = default(__Usual), aFields = default(__Usual), uCobFor = default(__Usual), uCobWhile = default(__Usual);
    __Usual nNext = default(__Usual), nRec = default(__Usual), lRest = default(__Usual), aStruct = default(__Usual);
    if (args != null && args.Length > 0) {
        cFile = args[0];
        if (args.Length > 1) {
            aFields = args[1];
            if (args.Length > 2) {
                uCobFor = args[2];
                if (args.Length > 3) {
                    uCobWhile = args[3];
                    if (args.Length > 4) {
                        nNext = args[4];
                        if (args.Length > 5) {
                            nRec = args[5];
                            if (args.Length > 6) {
                                lRest = args[6];
                                if (args.Length > 7) {
                                    aStruct = args[7];
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    __Usual oldErrorBlock;
    __Usual caughtError = default(__Usual);
    Boolean failed = false;
    UInt32 currentArea;
    UInt32 newArea = 0;
    Boolean success;
    String alias = "";
    Boolean oldAnsi = SytarixRTFuncs.Functions.SetAnsi();
    currentArea = SytarixRTFuncs.Functions.VODBGetSelect();
    aStruct = (__Usual)SytarixRTFuncs.Functions.__DBFLEDIT((__Array)aStruct, (__Array)aFields, null);
    if (SytarixRTFuncs.Functions.Empty(aStruct)) {
        throw new DbError(new __Usual[] { __Usual._NIL, (__Usual)new __Symbol("COPYSDF"), (__Usual)1, (__Usual)SytarixRTFuncs.Functions.__CavoStr(MessageParameterArray), aFields, (__Usual)"aFields" });
    }
    if (SytarixRTFuncs.Functions.Empty(cFile)) {
        throw new DbError(new __Usual[] { __Usual._NIL, (__Usual)new __Symbol("COPYSDF"), (__Usual)1, (__Usual)SytarixRTFuncs.Functions.__CavoStr(MessageFileArgument), cFile, (__Usual)"cFile" });
    }
    if (SytarixRTFuncs.Functions.At(".", (String)cFile) == 0) {
        cFile += (__Usual)".TXT";
    }
    // The alias from __UniqueAlias is computed before the create and reused as the new area's
    // alias.
    alias = SytarixRTFuncs.Functions.__UniqueAlias((String)cFile);
    Boolean ansiRdd = (Boolean)__DBSDBINFO(DbInfoIsAnsi, __Usual._NIL, 1u);
    _RDDLIST rddNames = SytarixRTFuncs.Functions.__AllocRddList(new __Array(new __Usual[] { (__Usual)"SDF" }));
    success = SytarixRTFuncs.Functions.VODBCreate((String)cFile, (__Array)aStruct, rddNames, true, alias, "", true, false);
    if (!success) {
        throw SytarixRTFuncs.Functions.ErrorBuild(SytarixRTFuncs.Functions._VODBErrInfoPtr());
    }
    if (oldAnsi && ansiRdd) { // Set Ansi to Ansi with RDD
        SytarixRTFuncs.Functions.SetAnsi(true);
    }
    SytarixRTFuncs.Functions.VODBSelect(currentArea, ref newArea);
    oldErrorBlock = SytarixRTFuncs.Functions.ErrorBlock(new Codeblocks.BreakBlockSix());
    try {
        CompilerServices.EnterBeginSequence();
        try {
            // newArea holds the SDF file's area, returned by the VODBSelect call just above.
            success = SytarixRTFuncs.Functions.DBTrans(new __Usual[] { (__Usual)newArea, aStruct, uCobFor, uCobWhile, nNext, nRec, lRest });
        } finally {
            CompilerServices.ExitBeginSequence();
        }
    } catch (Exception ex) {
        object rawError = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
        if (rawError is SytarixWrappedException) {
            rawError = ((SytarixWrappedException)rawError).value;
        } else if (!(rawError is Sytarix.Error) && rawError is Exception) {
            rawError = Sytarix.Error._WrapRawException((Exception)rawError);
        }
        caughtError = new __Usual(rawError);
        SytarixRTFuncs.Functions.ErrorBlock((Codeblock)oldErrorBlock);
        failed = true;
    }
    SytarixRTFuncs.Functions.ErrorBlock((Codeblock)oldErrorBlock);
    SytarixRTFuncs.Functions.VODBSetSelect((Int32)newArea);
    SytarixRTFuncs.Functions.VODBCloseArea();
    SytarixRTFuncs.Functions.VODBSetSelect((Int32)currentArea);
    SytarixRTFuncs.Functions.SetAnsi(oldAnsi);
    if (failed) {
        object thrownError = __Usual.ToObject(caughtError);
        if (!(thrownError is Exception)) {
            thrownError = new SytarixWrappedException(thrownError);
        }
        throw (Exception)thrownError;
    }
    result = success;
    return result;
}

/// <summary>
/// Seeks xValue in the current order and returns VODBFound. lSoft defaults to the global soft-seek
/// setting, lLast to false and xValue to an empty string.
/// </summary>
public static Boolean __DBSSeek(__Usual xValue, __Usual lSoft, __Usual lLast, [DefaultParameterValue(1, 0)] UInt32 nTries) {
    SytarixRTFuncs.Functions.Default(ref lSoft, (__Usual)SytarixRTFuncs.Functions.SetSoftSeek());
    SytarixRTFuncs.Functions.Default(ref lLast, (__Usual)false);
    SytarixRTFuncs.Functions.Default(ref xValue, (__Usual)"");
    // A failed seek that raised NetErr is retried; one that fails without it breaks out with tries
    // left, so the method goes on to report VODBFound instead of throwing.
    while (true) {
        if (nTries == 0) {
            break;
        }
        SytarixRTFuncs.Functions.NetErr(false);
        if (SytarixRTFuncs.Functions.VODBSeek(xValue, (Boolean)lSoft, (Boolean)lLast)) {
            break;
        }
        else if (SytarixRTFuncs.Functions.NetErr()) {
            nTries -= 1;
        }
        else
        {
            break;
        }
    }
    // Only running out of tries throws; nTries of 0 therefore throws without any seek.
    if (nTries == 0) {
        throw SytarixRTFuncs.Functions.ErrorBuild(SytarixRTFuncs.Functions._VODBErrInfoPtr());
    }
    Boolean result;
    Boolean found;
    found = SytarixRTFuncs.Functions.VODBFound();
    result = found;
    return result;
}

/// <summary>
/// Appends from a delimited text file into the current area: the file is opened through the DELIM
/// driver by VODBCreate, with the final argument true where the copy variants pass false, and
/// DBTrans runs from it into the caller's area.
/// </summary>
[ClipperCallingConvention(new string[] { "cFile", "cDelim", "aFields", "uCobFor", "uCobWhile", "nNext", "nRec", "lRest", "aStruct" })]
public static Boolean __DBSDBAPPDELIM(params __Usual[] args) {
    Boolean result;
    __Usual cFile = default(__Usual), cDelim = default(__Usual), aFields = default(__Usual), uCobFor = default(__Usual), uCobWhile = default(__Usual);
    __Usual nNext = default(__Usual), nRec = default(__Usual), lRest = default(__Usual), aStruct = default(__Usual);
    if (args != null && args.Length > 0) {
        cFile = args[0];
        if (args.Length > 1) {
            cDelim = args[1];
            if (args.Length > 2) {
                aFields = args[2];
                if (args.Length > 3) {
                    uCobFor = args[3];
                    if (args.Length > 4) {
                        uCobWhile = args[4];
                        if (args.Length > 5) {
                            nNext = args[5];
                            if (args.Length > 6) {
                                nRec = args[6];
                                if (args.Length > 7) {
                                    lRest = args[7];
                                    if (args.Length > 8) {
                                        aStruct = args[8];
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    __Usual oldErrorBlock;
    __Usual caughtError = default(__Usual);
    Boolean failed = false;
    UInt32 currentArea;
    Boolean success;
    Boolean oldAnsi = SytarixRTFuncs.Functions.SetAnsi();
    currentArea = SytarixRTFuncs.Functions.VODBGetSelect();
    // The structure to read is aStruct edited by aFields, so the text file is read with that
    // layout.
    aStruct = (__Usual)SytarixRTFuncs.Functions.__DBFLEDIT((__Array)aStruct, (__Array)aFields, null);
    if (SytarixRTFuncs.Functions.Empty(aStruct)) {
        throw new DbError(new __Usual[] { __Usual._NIL, (__Usual)new __Symbol("APPENDDELIMITED"), (__Usual)1, (__Usual)SytarixRTFuncs.Functions.__CavoStr(MessageParameterArray), aFields, (__Usual)"aFields" });
    }
    if (SytarixRTFuncs.Functions.Empty(cFile)) {
        throw new DbError(new __Usual[] { __Usual._NIL, (__Usual)new __Symbol("APPENDDELIMITED"), (__Usual)1, (__Usual)SytarixRTFuncs.Functions.__CavoStr(MessageSourceFile), cFile, (__Usual)"cFile" });
    }
    if (SytarixRTFuncs.Functions.At(".", (String)cFile) == 0) {
        cFile += (__Usual)".TXT";
    }
    Boolean ansiRdd;
    _RDDLIST rddNames = SytarixRTFuncs.Functions.__AllocRddList(new __Array(new __Usual[] { (__Usual)"DELIM" }));
    success = SytarixRTFuncs.Functions.VODBCreate((String)cFile, (__Array)aStruct, rddNames, true, SytarixRTFuncs.Functions.__UniqueAlias((String)cFile), (String)cDelim, true, true);
    if (!success) {
        throw SytarixRTFuncs.Functions.ErrorBuild(SytarixRTFuncs.Functions._VODBErrInfoPtr());
    }
    // Here the ANSI flag is read after the create, while the text file's area is selected.
    ansiRdd = (Boolean)__DBSDBINFO(DbInfoIsAnsi, __Usual._NIL, 1u);
    if (oldAnsi && ansiRdd) { // Set Ansi to Ansi with RDD
        SytarixRTFuncs.Functions.SetAnsi(true);
    }
    oldErrorBlock = SytarixRTFuncs.Functions.ErrorBlock(new Codeblocks.BreakBlockTwo());
    try {
        CompilerServices.EnterBeginSequence();
        try {
            // DBTrans runs with the text file selected and currentArea as destination, which is
            // why no VODBSelect is needed first.
            success = SytarixRTFuncs.Functions.DBTrans(new __Usual[] { (__Usual)currentArea, aStruct, uCobFor, uCobWhile, nNext, nRec, lRest });
        } finally {
            CompilerServices.ExitBeginSequence();
        }
    } catch (Exception ex) {
        object rawError = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
        if (rawError is SytarixWrappedException) {
            rawError = ((SytarixWrappedException)rawError).value;
        } else if (!(rawError is Sytarix.Error) && rawError is Exception) {
            rawError = Sytarix.Error._WrapRawException((Exception)rawError);
        }
        caughtError = new __Usual(rawError);
        SytarixRTFuncs.Functions.ErrorBlock((Codeblock)oldErrorBlock);
        failed = true;
    }
    SytarixRTFuncs.Functions.ErrorBlock((Codeblock)oldErrorBlock);
    // Closes the area selected after the transfer, expected to be the text file, before the
    // caller's area is reselected.
    SytarixRTFuncs.Functions.VODBCloseArea();
    SytarixRTFuncs.Functions.VODBSetSelect((Int32)currentArea);
    SytarixRTFuncs.Functions.SetAnsi(oldAnsi);
    if (failed) {
        object thrownError = __Usual.ToObject(caughtError);
        if (!(thrownError is Exception)) {
            thrownError = new SytarixWrappedException(thrownError);
        }
        throw (Exception)thrownError;
    }
    result = success;
    return result;
}

/// <summary>
/// Appends from an SDF text file into the current area; the layout comes from the current area's
/// own structure filtered by aFields, and the file must exist.
/// </summary>
[ClipperCallingConvention(new string[] { "cFile", "aFields", "uCobFor", "uCobWhile", "nNext", "nRec", "lRest", "aStruct" })]
public static Boolean __DBSDBAPPSDF(params __Usual[] args) {
    Boolean result;
    __Usual cFile = default(__Usual), aFields = default(__Usual), uCobFor = default(__Usual), uCobWhile = default(__Usual);
    __Usual nNext = default(__Usual), nRec = default(__Usual), lRest = default(__Usual), aStruct = default(__Usual);
    if (args != null && args.Length > 0) {
        cFile = args[0];
        if (args.Length > 1) {
            aFields = args[1];
            if (args.Length > 2) {
                uCobFor = args[2];
                if (args.Length > 3) {
                    uCobWhile = args[3];
                    if (args.Length > 4) {
                        nNext = args[4];
                        if (args.Length > 5) {
                            nRec = args[5];
                            if (args.Length > 6) {
                                lRest = args[6];
                                if (args.Length > 7) {
                                    aStruct = args[7];
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    __Usual oldErrorBlock;
    __Usual caughtError = default(__Usual);
    Boolean failed = false;
    UInt32 currentArea;
    Boolean success;
    Boolean oldAnsi = SytarixRTFuncs.Functions.SetAnsi();
    currentArea = SytarixRTFuncs.Functions.VODBGetSelect();
    // The aStruct argument is replaced here by the current structure edited by aFields, so
    // whatever the caller passed for it is ignored.
    aStruct = (__Usual)SytarixRTFuncs.Functions.__DBFLEDIT(SytarixRTFuncs.Functions.DBStruct(), (__Array)aFields, null);
    if (SytarixRTFuncs.Functions.Empty(aStruct)) {
        throw new DbError(new __Usual[] { __Usual._NIL, (__Usual)new __Symbol("APPENDSDF"), (__Usual)1, (__Usual)SytarixRTFuncs.Functions.__CavoStr(MessageParameterArray), aFields, (__Usual)"aFields" });
    }
    if (SytarixRTFuncs.Functions.Empty(cFile)) {
        throw new DbError(new __Usual[] { __Usual._NIL, (__Usual)new __Symbol("APPENDSDF"), (__Usual)1, (__Usual)SytarixRTFuncs.Functions.__CavoStr(MessageSourceFile), cFile, (__Usual)"cFile" });
    }
    if (SytarixRTFuncs.Functions.At(".", (String)cFile) == 0) {
        cFile += (__Usual)".TXT";
    }
    // A missing file is rejected up front with a DbError naming cFile.
    if (!SytarixRTFuncs.Functions.File((String)cFile)) {
        throw new DbError(new __Usual[] { __Usual._NIL, (__Usual)new __Symbol("APPENDSDF"), (__Usual)1, (__Usual)SytarixRTFuncs.Functions.__CavoStr(MessageFileArgument), cFile, (__Usual)"cFile" });
    }
    Boolean ansiRdd = (Boolean)__DBSDBINFO(DbInfoIsAnsi, __Usual._NIL, 1u);
    _RDDLIST rddNames = SytarixRTFuncs.Functions.__AllocRddList(new __Array(new __Usual[] { (__Usual)"SDF" }));
    success = SytarixRTFuncs.Functions.VODBCreate((String)cFile, (__Array)aStruct, rddNames, true, SytarixRTFuncs.Functions.__UniqueAlias((String)cFile), "", true, true);
    if (!success) {
        throw SytarixRTFuncs.Functions.ErrorBuild(SytarixRTFuncs.Functions._VODBErrInfoPtr());
    }
    if (oldAnsi && ansiRdd) { // Set Ansi to Ansi with RDD
        SytarixRTFuncs.Functions.SetAnsi(true);
    }
    oldErrorBlock = SytarixRTFuncs.Functions.ErrorBlock(new Codeblocks.BreakBlockThree());
    try {
        CompilerServices.EnterBeginSequence();
        try {
            // As in the delimited append, the SDF file is selected during DBTrans and the caller's
            // area receives the records.
            success = SytarixRTFuncs.Functions.DBTrans(new __Usual[] { (__Usual)currentArea, aStruct, uCobFor, uCobWhile, nNext, nRec, lRest });
        } finally {
            CompilerServices.ExitBeginSequence();
        }
    } catch (Exception ex) {
        object rawError = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
        if (rawError is SytarixWrappedException) {
            rawError = ((SytarixWrappedException)rawError).value;
        } else if (!(rawError is Sytarix.Error) && rawError is Exception) {
            rawError = Sytarix.Error._WrapRawException((Exception)rawError);
        }
        caughtError = new __Usual(rawError);
        SytarixRTFuncs.Functions.ErrorBlock((Codeblock)oldErrorBlock);
        failed = true;
    }
    SytarixRTFuncs.Functions.ErrorBlock((Codeblock)oldErrorBlock);
    SytarixRTFuncs.Functions.VODBCloseArea();
    SytarixRTFuncs.Functions.VODBSetSelect((Int32)currentArea);
    SytarixRTFuncs.Functions.SetAnsi(oldAnsi);
    if (failed) {
        object thrownError = __Usual.ToObject(caughtError);
        if (!(thrownError is Exception)) {
            thrownError = new SytarixWrappedException(thrownError);
        }
        throw (Exception)thrownError;
    }
    result = success;
    return result;
}

/// <summary>
/// Adds the value of each codeblock in acbExpression to the matching slot of aResults, in place;
/// e.g. aResults {10, 0} with blocks yielding 2 and 5 becomes {12, 5}. aResults needs at least as
/// many elements as there are blocks, each already holding a value that supports +.
/// </summary>
public static void __IterateForSum(__Array acbExpression, __Array aResults) {
    UInt32 count;
    UInt32 index;
    count = SytarixRTFuncs.Functions.ALen(acbExpression);
    for (index = 1; index <= count; index++) {
        aResults.__SetElement(aResults.__GetElement((Int32)index - 1) + SytarixRTFuncs.Functions.Eval(acbExpression.__GetElement((Int32)index - 1), new __Usual[0]), (Int32)index - 1);
    }
}

/// <summary>
/// Copies the current area to a new table. When nothing narrows or changes the copy it copies by
/// file handle; otherwise it creates the target, opens it and moves records with DBTrans.
/// </summary>
[ClipperCallingConvention(new string[] { "cFile", "aFields", "uCobFor", "uCobWhile", "nNext", "nRec", "lRest", "cDriver", "aRDD", "aStruct" })]
public static Boolean __DBSDBCopy(params __Usual[] args) {
    Boolean result;
    __Usual cFile = default(__Usual), aFields = default(__Usual), uCobFor = default(__Usual), uCobWhile = default(__Usual), nNext = default(__Usual);
    __Usual nRec = default(__Usual), lRest = default(__Usual), cDriver = default(__Usual), aRDD = default(__Usual), aStruct = default(__Usual);
    if (args != null && args.Length > 0) {
        cFile = args[0];
        if (args.Length > 1) {
            aFields = args[1];
            if (args.Length > 2) {
                uCobFor = args[2];
                if (args.Length > 3) {
                    uCobWhile = args[3];
                    if (args.Length > 4) {
                        nNext = args[4];
                        if (args.Length > 5) {
                            nRec = args[5];
                            if (args.Length > 6) {
                                lRest = args[6];
                                if (args.Length > 7) {
                                    cDriver = args[7];
                                    if (args.Length > 8) {
                                        aRDD = args[8];
                                        if (args.Length > 9) {
                                            aStruct = args[9];
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    __Usual oldErrorBlock;
    __Usual caughtError = default(__Usual);
    Boolean failed = false;
    UInt32 currentArea = SytarixRTFuncs.Functions.VODBGetSelect();
    UInt32 newArea = 0;
    Boolean success;
    // The handle copy needs all of these together: an empty field list, no FOR, WHILE, NEXT or
    // RECORD, an empty lRest, no driver, the area's ANSI flag equal to the global one, a zero
    // fast-copy check and no active order. Any one failing sends the copy down the record path.
    if (SytarixRTFuncs.Functions.Empty(aFields) && SytarixRTFuncs.Functions.IsNil(uCobFor) && SytarixRTFuncs.Functions.IsNil(uCobWhile) && SytarixRTFuncs.Functions.IsNil(nNext) && SytarixRTFuncs.Functions.IsNil(nRec) && SytarixRTFuncs.Functions.Empty(lRest) && SytarixRTFuncs.Functions.IsNil(cDriver) && __DBSDBINFO(DbInfoIsAnsi, __Usual._NIL, 1u) == (__Usual)SytarixRTFuncs.Functions.SetAnsi() && __DBSDBINFO(DbInfoFastCopyCheck, __Usual._NIL, 1u) == (__Usual)0 && __DBSDBOrderInfo(OrderInfoActiveOrder, "", __Usual._NIL, __Usual._NIL, 1u) == (__Usual)0) {
        // DBFileCopy receives the data file handle, the target name and the memo handle, all taken
        // from __DBSDBINFO.
        success = SytarixRTFuncs.Functions.DBFileCopy(new __Usual[] { __DBSDBINFO(DbInfoFileHandle, __Usual._NIL, 1u), cFile, __DBSDBINFO(DbInfoMemoHandle, __Usual._NIL, 1u) });
    }
    else
    {
        Boolean oldAnsi;
        oldAnsi = SytarixRTFuncs.Functions.SetAnsi();
        aStruct = (__Usual)SytarixRTFuncs.Functions.__DBFLEDIT((__Array)aStruct, (__Array)aFields, null);
        if (SytarixRTFuncs.Functions.Empty(aStruct)) {
            throw new DbError(new __Usual[] { __Usual._NIL, (__Usual)new __Symbol("COPYDB"), (__Usual)1, (__Usual)SytarixRTFuncs.Functions.__CavoStr(MessageParameterArray), aFields, (__Usual)"aFields" });
        }
        // A NIL driver becomes an empty string before it is combined with aRDD into the driver
        // list.
        if (SytarixRTFuncs.Functions.IsNil(cDriver)) {
            cDriver = (__Usual)"";
        }
        __Array rddList;
        rddList = SytarixRTFuncs.Functions.__RddList(cDriver, aRDD);
        _RDDLIST rddNames;
        rddNames = SytarixRTFuncs.Functions.__AllocRddList(rddList);
        // The target is created first and then opened separately with VODBUseArea, using the same
        // driver list and alias source.
        success = SytarixRTFuncs.Functions.VODBCreate((String)cFile, (__Array)aStruct, rddNames, true, SytarixRTFuncs.Functions.__UniqueAlias((String)cFile), "", false, false);
        if (!success) {
            throw SytarixRTFuncs.Functions.ErrorBuild(SytarixRTFuncs.Functions._VODBErrInfoPtr());
        }
        if (oldAnsi && (Boolean)__DBSDBINFO(DbInfoIsAnsi, __Usual._NIL, 1u)) { // Set Ansi to Ansi with RDD
            SytarixRTFuncs.Functions.SetAnsi(true);
        }
        // The fifth argument is the inverse of SetExclusive(), so the open follows the global
        // exclusive setting.
        success = SytarixRTFuncs.Functions.VODBUseArea(true, rddNames, (String)cFile, SytarixRTFuncs.Functions.__UniqueAlias((String)cFile), SytarixRTFuncs.Functions.SetExclusive() ? false : true, false);
        if (!success) {
            throw SytarixRTFuncs.Functions.ErrorBuild(SytarixRTFuncs.Functions._VODBErrInfoPtr());
        }
        // VODBSelect returns to the caller's area and keeps the newly opened target's number in
        // newArea as DBTrans's destination.
        SytarixRTFuncs.Functions.VODBSelect(currentArea, ref newArea);
        oldErrorBlock = SytarixRTFuncs.Functions.ErrorBlock(new Codeblocks.BreakBlockFour());
        try {
            CompilerServices.EnterBeginSequence();
            try {
                success = SytarixRTFuncs.Functions.DBTrans(new __Usual[] { (__Usual)newArea, aStruct, uCobFor, uCobWhile, nNext, nRec, lRest });
            } finally {
                CompilerServices.ExitBeginSequence();
            }
        } catch (Exception ex) {
            object rawError = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
            if (rawError is SytarixWrappedException) {
                rawError = ((SytarixWrappedException)rawError).value;
            } else if (!(rawError is Sytarix.Error) && rawError is Exception) {
                rawError = Sytarix.Error._WrapRawException((Exception)rawError);
            }
            caughtError = new __Usual(rawError);
            SytarixRTFuncs.Functions.ErrorBlock((Codeblock)oldErrorBlock);
            failed = true;
        }
        SytarixRTFuncs.Functions.ErrorBlock((Codeblock)oldErrorBlock);
        // The target is closed only when a nonzero area number was recorded.
        if (newArea != 0) {
            SytarixRTFuncs.Functions.VODBSetSelect((Int32)newArea);
            SytarixRTFuncs.Functions.VODBCloseArea();
        }
        SytarixRTFuncs.Functions.VODBSetSelect((Int32)currentArea);
        SytarixRTFuncs.Functions.SetAnsi(oldAnsi);
        if (failed) {
            object thrownError = __Usual.ToObject(caughtError);
            if (!(thrownError is Exception)) {
                thrownError = new SytarixWrappedException(thrownError);
            }
            throw (Exception)thrownError;
        }
    }
    result = success;
    return result;
}

/// <summary>
/// Builds an alias symbol that is not yet in use. It takes the file name up to its first dot,
/// uppercased, then tries suffixes _1, _2 and so on until VODBSymSelect finds no area with that
/// alias. "Cust.dbf" gives CUST, or CUST_1 if CUST is taken, or CUST_2 if both are, and an empty
/// name becomes NOFILENAME.
/// </summary>
public static __Symbol __ConstructUniqueAlias(String cFileName) {
    __Symbol result;
    String alias = "";
    UInt32 position;
    if (cFileName.Length == 0) {
        cFileName = "NOFILENAME";
    }
    else {
        position = SytarixRTFuncs.Functions.At(".", cFileName);
        if (position != 0) {
            // SubStr keeps characters 1 to position-1, i.e. everything before the first dot.
            cFileName = SytarixRTFuncs.Functions.SubStr(new __Usual[] { (__Usual)cFileName, (__Usual)1, (__Usual)(position - 1) });
        }
    }
    position = 1;
    alias = SytarixRTFuncs.Functions.Upper(cFileName);
    while (true) {
        // A result of 0 is taken to mean no area uses this alias, which ends the search.
        if (SytarixRTFuncs.Functions.VODBSymSelect(SytarixRTFuncs.Functions.String2Symbol(alias)) == 0) {
            break;
        }
        String baseName;
        baseName = SytarixRTFuncs.Functions.Upper(cFileName);
        String separator;
        separator = "_";
        __Usual[] strArgs = new __Usual[1];
        UInt32 counter;
        // counter takes the suffix before position is bumped, so the first retry uses 1.
        counter = position;
        position = position + 1;
        strArgs[0] = (__Usual)counter;
        // AllTrim removes any padding Str adds around the number, so the alias reads CUST_1 with
        // no blanks.
        alias = baseName + separator + SytarixRTFuncs.Functions.AllTrim(SytarixRTFuncs.Functions.Str(strArgs));
    }
    result = SytarixRTFuncs.Functions.String2Symbol(alias);
    return result;
}

/// <summary>
/// Calls VODBInfo up to nTries times and returns whatever it leaves in xNewVal, which is passed by
/// ref. Any failure is retried; if all tries fail, or nTries is 0, an error built from the last RDD
/// error info is thrown instead.
/// </summary>
public static __Usual __DBSDBINFO(UInt32 nOrdinal, [DefaultParameterValue(null, 1)] __Usual xNewVal, [DefaultParameterValue(1, 0)] UInt32 nTries) {
    __Usual result;
    Boolean success = default(Boolean);
    while (true) {
        if (nTries == 0) {
            break;
        }
        if (SytarixRTFuncs.Functions.VODBInfo(nOrdinal, ref xNewVal)) {
            success = true;
            break;
        }
        nTries -= 1;
    }
    if (!success) {
        throw SytarixRTFuncs.Functions.ErrorBuild(SytarixRTFuncs.Functions._VODBErrInfoPtr());
    }
    result = xNewVal;
    return result;
}

/// <summary>
/// Writes one record per run of consecutive source records with the same bKey value into a new
/// table, summing the fields named in aFields over each run. Runs are found by comparing keys as
/// the source is walked, so the source needs to be in key order for each key to come out once.
/// </summary>
[ClipperCallingConvention(new string[] { "cFile", "bKey", "aFields", "uCobFor", "uCobWhile", "nNext", "nRec", "lRest", "aStruct", "cRDD" })]
public static Boolean __DBSDBTOTAL(params __Usual[] args) {
    __Usual cFile = default(__Usual), bKey = default(__Usual), aFields = default(__Usual), uCobFor = default(__Usual), uCobWhile = default(__Usual);
    __Usual nNext = default(__Usual), nRec = default(__Usual), lRest = default(__Usual), aStruct = default(__Usual), cRDD = default(__Usual);
    __Usual caughtError = default(__Usual);
    Boolean failed = false;
    UInt32 targetArea = 0;
    UInt32 memoFieldCount = 0;
    Boolean result;
    if (args != null && args.Length > 0) {
        cFile = args[0];
        if (args.Length > 1) {
            bKey = args[1];
            if (args.Length > 2) {
                aFields = args[2];
                if (args.Length > 3) {
                    uCobFor = args[3];
                    if (args.Length > 4) {
                        uCobWhile = args[4];
                        if (args.Length > 5) {
                            nNext = args[5];
                            if (args.Length > 6) {
                                nRec = args[6];
                                if (args.Length > 7) {
                                    lRest = args[7];
                                    if (args.Length > 8) {
                                        aStruct = args[8];
                                        if (args.Length > 9) {
                                            cRDD = args[9];
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    // Without lRest the scan starts at the first record; with it, at the current record.
    if (!lRest) {
        if (!SytarixRTFuncs.Functions.VODBGoTop()) {
            throw SytarixRTFuncs.Functions.ErrorBuild(SytarixRTFuncs.Functions._VODBErrInfoPtr());
        }
    }
    UInt32 currentArea;
    UInt32 index;
    UInt32 count;
    __Array fieldPositions = new __Array(new __Usual[0]);
    // Field names are trimmed and turned into source positions once, so the inner loop can read
    // fields by number.
    count = SytarixRTFuncs.Functions.Len(aFields);
    for (index = 1; index <= count; index++) {
        SytarixRTFuncs.Functions.AAdd(fieldPositions, (__Usual)SytarixRTFuncs.Functions.FieldPos(SytarixRTFuncs.Functions.AllTrim((String)((__Array)aFields).__GetElement((Int32)index - 1))));
    }
    // totals has one slot per entry in aFields and is reset to zeros at the start of each group.
    __Array totals = SytarixRTFuncs.Functions.ArrayNew(new __Usual[] { (__Usual)count });
    currentArea = SytarixRTFuncs.Functions.VODBGetSelect();
    // Memo rows are dropped from the target structure. Walking backwards keeps indexes valid as
    // ADel shifts later rows up, and ASize then cuts the emptied tail; e.g. 5 rows with 2 memos
    // leaves 3.
    count = SytarixRTFuncs.Functions.ALen((__Array)aStruct);
    for (index = count; index >= 1; index--) {
        if (__Usual.__InexactEquals(((__Array)aStruct).__GetElement(new Int32[] { (Int32)index - 1, 1 }), "M")) { // delete this fields
            memoFieldCount++;
            SytarixRTFuncs.Functions.ADel((__Array)aStruct, index);
        }
    }
    SytarixRTFuncs.Functions.ASize((__Array)aStruct, SytarixRTFuncs.Functions.ALen((__Array)aStruct) - memoFieldCount);
    if (SytarixRTFuncs.Functions.Empty(aStruct)) {
        throw new DbError(new __Usual[] { __Usual._NIL, (__Usual)new __Symbol("TOTAL"), (__Usual)1, (__Usual)SytarixRTFuncs.Functions.__CavoStr(MessageFieldList), aFields, (__Usual)"aFields" });
    }
    Boolean recordAdded;
    __Usual groupKey;
    Boolean success;
    // fieldNames is built from the memo-free structure and tells VODBTransRec which fields to
    // copy; it is released after the loop, even when an error was caught.
    _FIELDNAMES fieldNames = SytarixRTFuncs.Functions._allocFieldNames((__Array)aStruct);
    __Array rddList = SytarixRTFuncs.Functions.__RddList(cRDD);
    _RDDLIST rddNames = SytarixRTFuncs.Functions.__AllocRddList(rddList);
    // The target is created with an empty alias, and VODBSelect returns to the source while
    // keeping the target's number in targetArea.
    success = SytarixRTFuncs.Functions.VODBCreate((String)cFile, (__Array)aStruct, rddNames, true, "", "", true, false);
    if (!success) {
        throw SytarixRTFuncs.Functions.ErrorBuild(SytarixRTFuncs.Functions._VODBErrInfoPtr());
    }
    SytarixRTFuncs.Functions.VODBSelect(currentArea, ref targetArea);
    count = SytarixRTFuncs.Functions.Len(fieldPositions);
    try {
        CompilerServices.EnterBeginSequence();
        try {
            while (true) {
                // Outer loop, one pass per group, while not at EOF, the NEXT count is not used up
                // and the WHILE block holds.
                if (!(!SytarixRTFuncs.Functions.VODBEof() && nNext != (__Usual)0 && (Boolean)SytarixRTFuncs.Functions.Eval(uCobWhile, new __Usual[0]))) {
                    break;
                }
                recordAdded = false;
                SytarixRTFuncs.Functions.AFill(new __Usual[] { (__Usual)totals, (__Usual)0 });
                // The group key comes from the first record of the group.
                groupKey = SytarixRTFuncs.Functions.Eval(bKey, new __Usual[0]);
                while (true) {
                    // nNext is counted down on every pass of the inner loop, and the test below
                    // uses the value from before the decrement.
                    __Usual remaining = nNext;
                    nNext--;
                    if (!(!SytarixRTFuncs.Functions.VODBEof() && remaining != (__Usual)0 && (Boolean)SytarixRTFuncs.Functions.Eval(uCobWhile, new __Usual[0]))) {
                        break;
                    }
                    // A key change ends the group without skipping, so that record stays current
                    // and opens the next group.
                    if (__Usual.__InexactNotEquals(groupKey, SytarixRTFuncs.Functions.Eval(bKey, new __Usual[0]))) {
                        break;
                    }
                    // Only records passing FOR count; the first one creates the target record with
                    // VODBTransRec, copying the fields listed in fieldNames.
                    if ((Boolean)SytarixRTFuncs.Functions.Eval(uCobFor, new __Usual[0])) {
                        if (!recordAdded) {
                            success = SytarixRTFuncs.Functions.VODBTransRec(targetArea, fieldNames);
                            if (!success) {
                                throw SytarixRTFuncs.Functions.ErrorBuild(SytarixRTFuncs.Functions._VODBErrInfoPtr());
                            }
                            recordAdded = true;
                        }
                        // Each listed field of the current source record is added to its running
                        // total.
                        for (index = 1; index <= count; index++) {
                            totals.__SetElement(totals.__GetElement((Int32)index - 1) + __DBSFieldGet((UInt32)fieldPositions.__GetElement((Int32)index - 1)), (Int32)index - 1);
                        }
                    }
                    SytarixRTFuncs.Functions.VODBSkip(1);
                    // Once the group has a target record, the running totals are written into it
                    // after every step, so it holds the sums up to the current source record.
                    if (recordAdded) {
                        SytarixRTFuncs.Functions.VODBSetSelect((Int32)targetArea);
                        for (index = 1; index <= count; index++) {
                            // Positions are looked up again by name while the target is selected,
                            // because dropping memo fields can shift field numbers there.
                            if (!SytarixRTFuncs.Functions.VODBFieldPut(SytarixRTFuncs.Functions.FieldPos((String)((__Array)aFields).__GetElement((Int32)index - 1)), totals.__GetElement((Int32)index - 1))) {
                                throw SytarixRTFuncs.Functions.ErrorBuild(SytarixRTFuncs.Functions._VODBErrInfoPtr());
                            }
                        }
                        SytarixRTFuncs.Functions.VODBSetSelect((Int32)currentArea);
                    }
                }
            }
        } finally {
            CompilerServices.ExitBeginSequence();
        }
    } catch (Exception ex) {
        object rawError = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
        if (rawError is SytarixWrappedException) {
            rawError = ((SytarixWrappedException)rawError).value;
        } else if (!(rawError is Sytarix.Error) && rawError is Exception) {
            rawError = Sytarix.Error._WrapRawException((Exception)rawError);
        }
        caughtError = new __Usual(rawError);
        failed = true;
    }
    // The name buffer is released and the target closed before the caller's area is reselected,
    // whether or not the loop threw.
    SytarixRTFuncs.Functions._freeFieldNames(fieldNames);
    if (targetArea != 0) {
        SytarixRTFuncs.Functions.VODBSetSelect((Int32)targetArea);
        SytarixRTFuncs.Functions.VODBCloseArea();
    }
    SytarixRTFuncs.Functions.VODBSetSelect((Int32)currentArea);
    if (failed) {
        object thrownError = __Usual.ToObject(caughtError);
        if (!(thrownError is Exception)) {
            thrownError = new SytarixWrappedException(thrownError);
        }
        throw (Exception)thrownError;
    }
    // success holds the result of the create or of the last VODBTransRec.
    result = success;
    return result;
}

/// <summary>
/// Reads or sets order information through VODBOrderInfo, retrying on any failure and throwing once
/// the tries run out. An empty string order is treated as NIL.
/// </summary>
public static __Usual __DBSDBOrderInfo(UInt32 nOrdinal, [DefaultParameterValue("", 0)] String cBagName, [DefaultParameterValue(null, 1)] __Usual uOrder, [DefaultParameterValue(null, 1)] __Usual xNewVal, [DefaultParameterValue(1, 0)] UInt32 nTries) {
    if (SytarixRTFuncs.Functions.IsString(uOrder)) {
        if (SytarixRTFuncs.Functions.Len(uOrder) == 0) {
            uOrder = __Usual._NIL;
        }
    }
    __Usual result;
    Boolean evaluateKey = default(Boolean);
    // A key-value request is served by fetching the order's expression; afterwards the expression
    // text is run through Evaluate, and an empty expression yields NIL.
    if (nOrdinal == OrderInfoKeyValue) {
        evaluateKey = true;
        nOrdinal = OrderInfoExpression;
    }
    while (true) {
        if (nTries == 0) {
            break;
        }
        if (SytarixRTFuncs.Functions.VODBOrderInfo(nOrdinal, cBagName, uOrder, ref xNewVal)) {
            break;
        }
        nTries -= 1;
    }
    if (nTries == 0) {
        throw SytarixRTFuncs.Functions.ErrorBuild(SytarixRTFuncs.Functions._VODBErrInfoPtr());
    }
    if (evaluateKey) {
        if (SytarixRTFuncs.Functions.IsString(xNewVal)) {
            if (SytarixRTFuncs.Functions.Len(xNewVal) == 0) {
                xNewVal = __Usual._NIL;
            }
            else
            {
                xNewVal = SytarixRTFuncs.Functions.Evaluate((String)xNewVal);
            }
        }
    }
    result = xNewVal;
    return result;
}

/// <summary>
/// Assigns values to the current record. Element i of aFields, a symbol, names the field, and
/// element i of acbExpression gives the value, evaluated first when __CanEval accepts it and used
/// as is otherwise. The first failed put throws, and puts already made stay.
/// </summary>
public static void __IterateForFieldAssign(__Array acbExpression, __Array aFields) {
    UInt32 index;
    UInt32 count;
    count = SytarixRTFuncs.Functions.ALen(acbExpression);
    for (index = 1; index <= count; index++) {
        __Usual value;
        UInt32 fieldPosition = SytarixRTFuncs.Functions.FieldPosSym((__Symbol)aFields.__GetElement((Int32)index - 1));
        if (SytarixRTFuncs.Functions.__CanEval(acbExpression.__GetElement((Int32)index - 1))) {
            value = SytarixRTFuncs.Functions.Eval(acbExpression.__GetElement((Int32)index - 1), new __Usual[0]);
        }
        else
        {
            value = acbExpression.__GetElement((Int32)index - 1);
        }
        if (!SytarixRTFuncs.Functions.VODBFieldPut(fieldPosition, value)) {
            throw SytarixRTFuncs.Functions.ErrorBuild(SytarixRTFuncs.Functions._VODBErrInfoPtr());
        }
    }
}

/// <summary>
/// Writes a sorted copy of the current area into a new table by handing the scope, the FOR and
/// WHILE blocks and the sort keys to VODBSort. A failure is first stored as an error object; the
/// buffers are freed and the target closed before it is thrown.
/// </summary>
[ClipperCallingConvention(new string[] { "cFile", "aFields", "uCobFor", "uCobWhile", "nNext", "nRec", "lRest", "aStruct", "cRDD" })]
public static Boolean __DBSDBSORT(params __Usual[] args) {
    Boolean result;
    __Usual cFile = default(__Usual), aFields = default(__Usual), uCobFor = default(__Usual), uCobWhile = default(__Usual), nNext = default(__Usual);
    __Usual nRec = default(__Usual), lRest = default(__Usual), aStruct = default(__Usual), cRDD = default(__Usual);
    if (args != null && args.Length > 0) {
        cFile = args[0];
        if (args.Length > 1) {
            aFields = args[1];
            if (args.Length > 2) {
                uCobFor = args[2];
                if (args.Length > 3) {
                    uCobWhile = args[3];
                    if (args.Length > 4) {
                        nNext = args[4];
                        if (args.Length > 5) {
                            nRec = args[5];
                            if (args.Length > 6) {
                                lRest = args[6];
                                if (args.Length > 7) {
                                    aStruct = args[7];
                                    if (args.Length > 8) {
                                        cRDD = args[8];
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    // A non-logical lRest, including NIL, is replaced by false before it is cast for VODBSort.
    if (!SytarixRTFuncs.Functions.IsLogic(lRest)) {
        lRest = (__Usual)false;
    }
    UInt32 currentArea = SytarixRTFuncs.Functions.VODBGetSelect();
    UInt32 targetArea = 0;
    // structNames lists the target fields and sortNames, built from aFields, the sort keys; both
    // are released with _freeFieldNames after the sort.
    _FIELDNAMES structNames = SytarixRTFuncs.Functions._allocFieldNames((__Array)aStruct);
    if (SytarixRTFuncs.Functions.Empty(aFields)) {
        throw new DbError(new __Usual[] { __Usual._NIL, (__Usual)new __Symbol("SORT"), (__Usual)1, (__Usual)SytarixRTFuncs.Functions.__CavoStr(MessageFieldList), aFields, (__Usual)"aFields" });
    }
    _FIELDNAMES sortNames = SytarixRTFuncs.Functions.__allocNames((__Array)aFields);
    __Array rddList = SytarixRTFuncs.Functions.__RddList(cRDD);
    _RDDLIST rddNames = SytarixRTFuncs.Functions.__AllocRddList(rddList);
    Boolean success = SytarixRTFuncs.Functions.VODBCreate((String)cFile, (__Array)aStruct, rddNames, true, "", "", true, false);
    if (!success) {
        throw SytarixRTFuncs.Functions.ErrorBuild(SytarixRTFuncs.Functions._VODBErrInfoPtr());
    }
    // VODBSelect returns to the source area and keeps the new table's number in targetArea as the
    // sort destination.
    SytarixRTFuncs.Functions.VODBSelect(currentArea, ref targetArea);
    success = SytarixRTFuncs.Functions.VODBSort(targetArea, structNames, uCobFor, uCobWhile, nNext, nRec, (Boolean)lRest, sortNames);
    __Usual sortError = default(__Usual);
    if (!success) {
        sortError = new __Usual((object)SytarixRTFuncs.Functions.ErrorBuild(SytarixRTFuncs.Functions._VODBErrInfoPtr()));
    }
    SytarixRTFuncs.Functions._freeFieldNames(structNames);
    SytarixRTFuncs.Functions._freeFieldNames(sortNames);
    if (targetArea != 0) {
        SytarixRTFuncs.Functions.VODBSetSelect((Int32)targetArea);
        SytarixRTFuncs.Functions.VODBCloseArea();
    }
    SytarixRTFuncs.Functions.VODBSetSelect((Int32)currentArea);
    if (!success) {
        object thrownError = __Usual.ToObject(sortError);
        if (!(thrownError is Exception)) {
            thrownError = new SytarixWrappedException(thrownError);
        }
        throw (Exception)thrownError;
    }
    // Reaching this line means the sort succeeded, so true is returned directly.
    result = true;
    return result;
}

/// <summary>
/// Updates records of the current area from the area named by cAlias. For each source record the
/// key block is evaluated there, a matching record is looked for in the caller's area, and bReplace
/// is evaluated with that area selected. With lRand the match is found by seek; without it both
/// areas are walked forward together.
/// </summary>
[ClipperCallingConvention(new string[] { "cAlias", "uCobKey", "lRand", "bReplace" })]
public static Boolean __DBSDBUPDATE(params __Usual[] args) {
    Boolean result;
    __Usual cAlias = default(__Usual), uCobKey = default(__Usual), lRand = default(__Usual), bReplace = default(__Usual);
    if (args != null && args.Length > 0) {
        cAlias = args[0];
        if (args.Length > 1) {
            uCobKey = args[1];
            if (args.Length > 2) {
                lRand = args[2];
                if (args.Length > 3) {
                    bReplace = args[3];
                }
            }
        }
    }
    UInt32 currentArea;
    UInt32 sourceArea;
    __Usual key;
    Boolean success = true;
    // The caller's area is put at its first record before the source is selected.
    SytarixRTFuncs.Functions.VODBGoTop();
    currentArea = SytarixRTFuncs.Functions.VODBGetSelect();
    // Select makes the alias area current and returns its number, which is used to come back after
    // each lookup.
    sourceArea = SytarixRTFuncs.Functions.Select(new __Usual[] { cAlias });
    SytarixRTFuncs.Functions.VODBGoTop();
    while (true) {
        if (SytarixRTFuncs.Functions.VODBEof()) {
            break;
        }
        // The key is taken from the source record before switching to the caller's area.
        key = SytarixRTFuncs.Functions.Eval(uCobKey, new __Usual[0]);
        SytarixRTFuncs.Functions.VODBSetSelect((Int32)currentArea);
        if ((Boolean)lRand) {
            // The seek uses the global soft-seek setting; bReplace runs only when VODBFound
            // reports a hit.
            SytarixRTFuncs.Functions.VODBSeek(key, SytarixRTFuncs.Functions.SetSoftSeek(), false);
            if (SytarixRTFuncs.Functions.VODBFound()) {
                SytarixRTFuncs.Functions.Eval(bReplace, new __Usual[0]);
            }
        }
        else
        {
            while (true) {
                // Sequential mode skips the caller's area forward while its key is below the
                // source key and never moves it back, so with both in ascending key order each
                // match is found in a single pass.
                if (!((SytarixRTFuncs.Functions.Eval(uCobKey, new __Usual[0]) < key) && !SytarixRTFuncs.Functions.VODBEof())) {
                    break;
                }
                SytarixRTFuncs.Functions.VODBSkip(1);
            }
            if ((SytarixRTFuncs.Functions.Eval(uCobKey, new __Usual[0]) == key) && !SytarixRTFuncs.Functions.VODBEof()) {
                SytarixRTFuncs.Functions.Eval(bReplace, new __Usual[0]);
            }
        }
        // Back to the source for the next record; the caller's area keeps its position for the
        // next comparison.
        SytarixRTFuncs.Functions.VODBSetSelect((Int32)sourceArea);
        SytarixRTFuncs.Functions.VODBSkip(1);
    }
    SytarixRTFuncs.Functions.VODBSetSelect((Int32)currentArea);
    // success is never changed, so the result is true whenever the loop finishes.
    result = success;
    return result;
}

/// <summary>
/// Locks the file with the NetErr-driven retries of __DBSCommit; failure comes back as false, not
/// as an error.
/// </summary>
public static Boolean __DBSFLock([DefaultParameterValue(1, 0)] UInt32 nTries) {
    Boolean result;
    Boolean success = default(Boolean);
    while (true) {
        if (nTries == 0) {
            break;
        }
        SytarixRTFuncs.Functions.NetErr(false);
        if (SytarixRTFuncs.Functions.VODBFLock()) {
            success = true;
            break;
        }
        else if (SytarixRTFuncs.Functions.NetErr()) {
            nTries -= 1;
        }
        else
        {
            break;
        }
    }
    result = success;
    return result;
}

/// <summary>
/// Goes to the first record, retrying on NetErr; a failure left after the loop, including nTries of
/// 0, is thrown.
/// </summary>
public static Boolean __DBSGoTop([DefaultParameterValue(1, 0)] UInt32 nTries) {
    Boolean result;
    Boolean success = default(Boolean);
    while (true) {
        if (nTries == 0) {
            break;
        }
        SytarixRTFuncs.Functions.NetErr(false);
        if (SytarixRTFuncs.Functions.VODBGoTop()) {
            success = true;
            break;
        }
        else if (SytarixRTFuncs.Functions.NetErr()) {
            nTries -= 1;
        }
        else
        {
            break;
        }
    }
    if (!success) {
        throw SytarixRTFuncs.Functions.ErrorBuild(SytarixRTFuncs.Functions._VODBErrInfoPtr());
    }
    result = success;
    return result;
}

/// <summary>
/// Goes to the last record with the same retry rule as __DBSGoTop and throws when no try succeeds.
/// </summary>
public static Boolean __DBSGoBottom([DefaultParameterValue(1, 0)] UInt32 nTries) {
    Boolean result;
    Boolean success = default(Boolean);
    while (true) {
        if (nTries == 0) {
            break;
        }
        SytarixRTFuncs.Functions.NetErr(false);
        if (SytarixRTFuncs.Functions.VODBGoBottom()) {
            success = true;
            break;
        }
        else if (SytarixRTFuncs.Functions.NetErr()) {
            nTries -= 1;
        }
        else
        {
            break;
        }
    }
    if (!success) {
        throw SytarixRTFuncs.Functions.ErrorBuild(SytarixRTFuncs.Functions._VODBErrInfoPtr());
    }
    result = success;
    return result;
}

/// <summary>
/// Calls VODBOrdListAdd for cBag and xOrder with NetErr-driven retries and throws when no try
/// succeeds.
/// </summary>
public static Boolean __DBSOrdListAdd(String cBag, __Usual xOrder, [DefaultParameterValue(1, 0)] UInt32 nTries) {
    Boolean result;
    Boolean success = default(Boolean);
    while (true) {
        if (nTries == 0) {
            break;
        }
        SytarixRTFuncs.Functions.NetErr(false);
        if (SytarixRTFuncs.Functions.VODBOrdListAdd(cBag, xOrder)) {
            success = true;
            break;
        }
        else if (SytarixRTFuncs.Functions.NetErr()) {
            nTries -= 1;
        }
        else
        {
            break;
        }
    }
    if (!success) {
        throw SytarixRTFuncs.Functions.ErrorBuild(SytarixRTFuncs.Functions._VODBErrInfoPtr());
    }
    result = success;
    return result;
}

/// <summary>
/// Calls VODBOrdListClear with the same retry rule and throws when no try succeeds.
/// </summary>
public static Boolean __DBSOrdListClear(String cBag, __Usual xOrder, [DefaultParameterValue(1, 0)] UInt32 nTries) {
    Boolean result;
    Boolean success = default(Boolean);
    while (true) {
        if (nTries == 0) {
            break;
        }
        SytarixRTFuncs.Functions.NetErr(false);
        if (SytarixRTFuncs.Functions.VODBOrdListClear(cBag, xOrder)) {
            success = true;
            break;
        }
        else if (SytarixRTFuncs.Functions.NetErr()) {
            nTries -= 1;
        }
        else
        {
            break;
        }
    }
    if (!success) {
        throw SytarixRTFuncs.Functions.ErrorBuild(SytarixRTFuncs.Functions._VODBErrInfoPtr());
    }
    result = success;
    return result;
}

/// <summary>
/// Locks record n through VODBRLock with NetErr-driven retries; false means no lock was taken, and
/// nothing is thrown.
/// </summary>
public static Boolean __DBSRLock(__Usual n, [DefaultParameterValue(1, 0)] UInt32 nTries) {
    Boolean result;
    Boolean success = default(Boolean);
    while (true) {
        if (nTries == 0) {
            break;
        }
        SytarixRTFuncs.Functions.NetErr(false);
        if (SytarixRTFuncs.Functions.VODBRLock(n)) {
            success = true;
            break;
        }
        else if (SytarixRTFuncs.Functions.NetErr()) {
            nTries -= 1;
        }
        else
        {
            break;
        }
    }
    result = success;
    return result;
}

/// <summary>
/// Selects dwNew only when RestoreWorkarea is on and returns what VODBSetSelect returns; otherwise
/// no area changes and dwNew itself comes back.
/// </summary>
public static UInt32 __DBSSetSelect(UInt32 dwNew) {
    UInt32 result;
    if (Functions.RestoreWorkarea) {
        result = SytarixRTFuncs.Functions.VODBSetSelect((Int32)dwNew);
    }
    else
    {
        result = dwNew;
    }
    return result;
}

/// <summary>
/// True when field nField reports a non-NIL blob type; a failed query also gives false.
/// </summary>
public static Boolean __IsBlob(Int32 nField) {
    Boolean result;
    Boolean isBlob = default(Boolean);
    __Usual blobType = default(__Usual);
    if (SytarixRTFuncs.Functions.VODBFieldInfo(FieldInfoBlobType, (UInt32)nField, ref blobType)) {
        isBlob = SytarixRTFuncs.Functions.IsNil(blobType) ? false : true;
    }
    result = isBlob;
    return result;
}

/// <summary>
/// Builds an error object from the last RDD error info; a non-NIL nTries is stored in its Tries
/// property, so __MakeErrObj(3) yields an error whose Tries is 3.
/// </summary>
[ClipperCallingConvention(new string[] { "nTries" })]
public static __Usual __MakeErrObj(params __Usual[] args) {
    __Usual result;
    __Usual nTries = default(__Usual);
    if (args != null && args.Length > 0) {
        nTries = args[0];
    }
    object error;
    error = SytarixRTFuncs.Functions.ErrorBuild(SytarixRTFuncs.Functions._VODBErrInfoPtr());
    if (SytarixRTFuncs.Functions.IsNil(nTries) ? false : true) {
        SytarixRTFuncs.Functions.IVarPut(error, "Tries", nTries);
    }
    result = new __Usual(error);
    return result;
}

/// <summary>
/// Joins the non-empty parts with ", ", cuts text over 250 characters to 250 plus "...", adds a
/// carriage return and sends it to _DebOut32. Because separators are added whenever a later part is
/// present, p1 "" and p2 "x" give ", x".
/// </summary>
public static Boolean DBFDebug([DefaultParameterValue("", 0)] String p1, [DefaultParameterValue("", 0)] String p2, [DefaultParameterValue("", 0)] String p3, [DefaultParameterValue("", 0)] String p4) {
    List<IntPtr> pszList = null;
    Boolean result;
    try {
        pszList = new List<IntPtr>();
        String message;
        message = "";
        if (p1.Length != 0) {
            message = p1;
        }
        if (p2.Length != 0) {
            message = message + ", " + p2;
        }
        if (p3.Length != 0) {
            message = message + ", " + p3;
        }
        if (p4.Length != 0) {
            message = message + ", " + p4;
        }
        if ((UInt32)message.Length > 250) {
            message = SytarixRTFuncs.Functions.Left(message, 250u) + "...";
        }
        message = message + "\r";
        SytarixRTFuncs.Functions._DebOut32(new __Psz(CompilerServices.String2Psz(message, pszList)));
        result = true;
    }
    finally {
        // The conversion buffers gathered in pszList are released even when the output call
        // throws.
        CompilerServices.String2PszRelease(pszList);
    }
    return result;
}

/// <summary>
/// Returns the old flag and sets a new one only when lEnable is logical, so a call with NIL just
/// reads it.
/// </summary>
public static Boolean DbSetRestoreWorkarea([DefaultParameterValue(null, 1)] __Usual lEnable) {
    Boolean result;
    Boolean oldValue;
    oldValue = Functions.RestoreWorkarea;
    if (SytarixRTFuncs.Functions.IsLogic(lEnable)) {
        Functions.RestoreWorkarea = (Boolean)lEnable;
    }
    result = oldValue;
    return result;
}

/// <summary>
/// Checks uValue against one structure row aField, whose elements 1, 2 and 3 (zero-based) hold
/// type, length and decimals. The type codes map to STRING, DATE, NUMERIC and LOGIC as in the error
/// texts below, and code 77 accepts any value. On failure uError receives an array with a code, a
/// message id and a detail text.
/// </summary>
public static Boolean __CheckFieldType(ref __Usual uValue, __Array aField, ref __Usual uError) {
    Boolean result;
    UInt32 fieldType;
    String typeName;
    typeName = "";
    // The type is taken as the character code of the first character of element 1.
    fieldType = SytarixRTFuncs.Functions.Asc((String)aField.__GetElement(1));
    Boolean valid = false;
    if (fieldType == 67) {
        valid = SytarixRTFuncs.Functions.IsString(uValue);
    }
    else if (fieldType == 68) {
        valid = SytarixRTFuncs.Functions.IsDate(uValue);
    }
    else if (fieldType == 78) {
        valid = SytarixRTFuncs.Functions.IsNumeric(uValue);
    }
    else if (fieldType == 76) {
        valid = SytarixRTFuncs.Functions.IsLogic(uValue);
    }
    else if (fieldType == 77) {
        valid = true;
    }
    if (valid) {
        if (fieldType == 67) {
            // A string whose length differs from the field length is passed through PadR to that
            // length, e.g. "ab" for length 4 becomes "ab  "; the change reaches the caller through
            // ref.
            if ((__Usual)(UInt32)((String)uValue).Length != aField.__GetElement(2)) {
                uValue = (__Usual)SytarixRTFuncs.Functions.PadR(__Usual.ToObject(uValue), aField.__GetElement(2));
            }
        }
        else if (fieldType == 78) {
            // A number is rejected when its Str3 text at the field's length and decimals contains
            // an asterisk; uError then carries the width and decimals as text.
            if (SytarixRTFuncs.Functions.InStr("*", SytarixRTFuncs.Functions.Str3((__VOFloat)uValue, (UInt32)aField.__GetElement(2), (UInt32)aField.__GetElement(3)))) {
                valid = false;
                uError = (__Usual)new __Array(new __Usual[] { (__Usual)34, (__Usual)MessageDataWidth, (__Usual)(SytarixRTFuncs.Functions.NTrim(aField.__GetElement(2)) + "(decimals " + SytarixRTFuncs.Functions.NTrim(aField.__GetElement(3)) + ")") });
            }
        }
    }
    else
    {
        // Type mismatch: uError names the expected type. Code 77 never reaches this branch, and an
        // unknown code leaves typeName empty.
        if (fieldType == 67) {
            typeName = "STRING";
        }
        else if (fieldType == 68) {
            typeName = "DATE";
        }
        else if (fieldType == 78) {
            typeName = "NUMERIC";
        }
        else if (fieldType == 76) {
            typeName = "LOGIC";
        }
        uError = (__Usual)new __Array(new __Usual[] { (__Usual)33, (__Usual)MessageDataType, (__Usual)typeName });
    }
    result = valid;
    return result;
}

/// <summary>
/// Installs a new error block and returns the one it replaced, so the caller can restore it later.
/// </summary>
[ClipperCallingConvention(new string[] { })]
public static __Usual __DBSErrorBlock(params __Usual[] args) {
    __Usual result;
    result = SytarixRTFuncs.Functions.ErrorBlock(new Codeblocks.BreakBlockSeven());
    return result;
}

/// <summary>
/// Goes to record n with NetErr-driven retries and throws when no try succeeds, including nTries of
/// 0.
/// </summary>
public static Boolean __DBSGoTo(Int32 n, [DefaultParameterValue(1, 0)] UInt32 nTries) {
    Boolean result;
    Boolean success = default(Boolean);
    while (true) {
        if (nTries == 0) {
            break;
        }
        SytarixRTFuncs.Functions.NetErr(false);
        if (SytarixRTFuncs.Functions.VODBGoTo((__Usual)n)) {
            success = true;
            break;
        }
        else if (SytarixRTFuncs.Functions.NetErr()) {
            nTries -= 1;
        }
        else
        {
            break;
        }
    }
    if (!success) {
        throw SytarixRTFuncs.Functions.ErrorBuild(SytarixRTFuncs.Functions._VODBErrInfoPtr());
    }
    result = success;
    return result;
}

/// <summary>
/// Skips n records with NetErr-driven retries and throws when no try succeeds, including nTries of
/// 0.
/// </summary>
public static Boolean __DBSSkip(Int32 n, [DefaultParameterValue(1, 0)] UInt32 nTries) {
    Boolean result;
    Boolean success = default(Boolean);
    while (true) {
        if (nTries == 0) {
            break;
        }
        SytarixRTFuncs.Functions.NetErr(false);
        if (SytarixRTFuncs.Functions.VODBSkip(n)) {
            success = true;
            break;
        }
        else if (SytarixRTFuncs.Functions.NetErr()) {
            nTries -= 1;
        }
        else
        {
            break;
        }
    }
    if (!success) {
        throw SytarixRTFuncs.Functions.ErrorBuild(SytarixRTFuncs.Functions._VODBErrInfoPtr());
    }
    result = success;
    return result;
}

/// <summary>
/// Reads the shared default lock mode set through DbSetDefaultLockMode; it is 1 until changed.
/// </summary>
public static UInt32 DbGetDefaultLockMode() {
    UInt32 result;
    result = Functions.DefaultLockMode;
    return result;
}
}

#pragma warning restore 1591
}
