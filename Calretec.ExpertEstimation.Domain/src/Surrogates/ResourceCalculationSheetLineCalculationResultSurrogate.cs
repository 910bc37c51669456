/*
 * Converts one line's calculation result (its totals, formula output, flags and the named defines
 * it referenced) to and from a protobuf-tagged surrogate. The referenced defines form a
 * string-keyed dictionary. Its values are converted one by one between ReferencedDefine and
 * ReferenceDefineSurrogate, and the keys stay the same in both directions.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Serialization.Surrogates;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class ResourceCalculationSheetLineCalculationResultSurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }
        [ProtoMember(2)]
        public int LineNumber { get; }
        /// <summary>
        /// Total, Value and FormulaResult are nullable, so a line without a computed number keeps
        /// null rather than zero after a round trip.
        /// </summary>
        [ProtoMember(3)]
        public decimal? Total { get; }
        [ProtoMember(4)]
        public decimal? Value { get; }
        [ProtoMember(5)]
        public decimal? FormulaResult { get; }
        /// <summary>
        /// Keys are carried unchanged; each value is a nested message.
        /// </summary>
        [ProtoMember(6)]
        public Dictionary<string, ReferenceDefineSurrogate> ReferencedDefines { get; }
        /// <summary>
        /// The three flags are independent booleans that are copied as they are in both directions.
        /// </summary>
        [ProtoMember(7)]
        public bool IsSummationLine { get; }
        [ProtoMember(8)]
        public bool LineIsExcludedFromFormulas { get; }
        [ProtoMember(9)]
        public bool IsContributingLine { get; }

        /// <summary>
        /// The empty dictionary lets the reverse conversion enumerate ReferencedDefines on an
        /// instance created this way.
        /// </summary>
        public ResourceCalculationSheetLineCalculationResultSurrogate()
        {
            ReferencedDefines = new Dictionary<string, ReferenceDefineSurrogate>();
        }

        public ResourceCalculationSheetLineCalculationResultSurrogate(Guid id, int lineNumber, decimal? total, decimal? value, 
            decimal? formulaResult, Dictionary<string, ReferenceDefineSurrogate> referencedDefines, bool isSummationLine,
            bool lineIsExcludedFromFormulas, bool isContributingLine)
        {
            Id = id;
            LineNumber = lineNumber;
            Total = total;
            Value = value;
            FormulaResult = formulaResult;
            ReferencedDefines = referencedDefines;
            IsSummationLine = isSummationLine;
            LineIsExcludedFromFormulas = lineIsExcludedFromFormulas;
            IsContributingLine = isContributingLine;
        }
        
        /// <summary>
        /// Each entry's value is cast to ReferencedDefine and then converted to
        /// ReferenceDefineSurrogate, and each key is copied as it is; a value of another runtime
        /// type would throw InvalidCastException.
        /// </summary>
        public static implicit operator ResourceCalculationSheetLineCalculationResultSurrogate(ResourceCalculationSheetLineCalculationResult value)
        {
            return value == null
                ? null
                : new ResourceCalculationSheetLineCalculationResultSurrogate(value.Id, value.LineNumber, value.Total, value.Value, 
                    value.FormulaResult, 
                    value.ReferencedDefines.ToDictionaryWithCapacity(i => i.Key, i=> (ReferenceDefineSurrogate)(Calculations.CalculatedEntities.ReferencedDefine)i.Value), 
                    value.IsSummationLine, value.LineIsExcludedFromFormulas, value.IsContributingLine);
        }
        
        /// <summary>
        /// Each surrogate value is converted back to a ReferencedDefine and then typed as
        /// IReferenceDefine, so the new dictionary has the interface as its value type.
        /// </summary>
        public static implicit operator ResourceCalculationSheetLineCalculationResult(ResourceCalculationSheetLineCalculationResultSurrogate value)
        {
            return value == null
                ? null
                : new ResourceCalculationSheetLineCalculationResult(value.Id, value.LineNumber, value.Total, value.Value, 
                    value.FormulaResult,
                    value.ReferencedDefines.ToDictionaryWithCapacity(i => i.Key, i=> (global::Calretec.ExpertEstimation.Interfaces.IReferenceDefine)(Calculations.CalculatedEntities.ReferencedDefine)i.Value),
                    value.IsSummationLine, value.LineIsExcludedFromFormulas, value.IsContributingLine);
        }
    }
}
