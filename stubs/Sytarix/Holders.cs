// Stands in for the Sytarix compiler's closure records: the state that DbServer methods share with
// the codeblocks they build (026 Codeblocks), one class per shape of captured locals.
using Sytarix;

namespace Sytarix.VO
{
    /// <summary>Rows collected by GetArray: the result array, the field position and the key block and value.</summary>
    public sealed class PositionedResult
    {
        public __Array aResult;
        public uint wPos;
        public __Usual uValue;
        public __Usual cbKey;
    }

    /// <summary>Rows of two fields collected per record, with the key block and value.</summary>
    public sealed class ResultWithFields
    {
        public __Array aResult;
        public __Usual uField1;
        public __Usual uField2;
        public __Usual uValue;
        public __Usual cbKey;
    }

    /// <summary>Sums of expression blocks over a scope, with a record count.</summary>
    public sealed class CountedExpressionSet
    {
        public int iCount;
        public __Array acbExpr;
        public __Array aResults;
        public __Usual uValue;
        public __Usual cbKey;
    }

    /// <summary>Sums over a scope bounded by a key value, with a record count.</summary>
    public sealed class CountedResultSet
    {
        public int iCount;
        public __Array acbExpr;
        public __Array aResults;
        public __Usual uValue;
        public __Usual cbKey;
    }

    /// <summary>Field assignments: blocks giving the values and the field names they go to.</summary>
    public sealed class FieldNameSet
    {
        public __Array acbExpr;
        public __Array aFieldNames;
    }

    public sealed class KeyValueSlot { public __Usual uValue; public __Usual cbKey; }
    public sealed class KeyValueHolder { public __Usual uValue; public __Usual cbKey; }
    public sealed class KeyValueEntry { public __Usual uValue; public __Usual cbKey; }
    public sealed class KeyValueBox { public __Usual uValue; public __Usual cbKey; }
    public sealed class KeyValueCell { public __Usual uValue; public __Usual cbKey; }
}
