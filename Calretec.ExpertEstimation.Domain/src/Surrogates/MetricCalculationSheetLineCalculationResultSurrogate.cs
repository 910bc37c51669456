/*
 * Converts the calculated result of one metric calculation sheet line to a protobuf-net contract
 * and back. Besides the id, line number and nullable total, it carries a string-keyed map of
 * referenced defines and four flags about the line's role. Both operators map null to null and
 * treat a null define map as empty. Each define is converted through ReferenceDefineSurrogate,
 * keeping its key.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities.MetricCalculationResultsAggregate;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Serialization.Surrogates;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class MetricCalculationSheetLineCalculationResultSurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public int LineNumber { get; }

        [ProtoMember(3)]
        public decimal? Total { get; }

        /// <summary>
        /// Each value is a ReferenceDefineSurrogate, converted to and from ReferencedDefine by that
        /// type's own operators.
        /// </summary>
        [ProtoMember(4)]
        public Dictionary<string, ReferenceDefineSurrogate> ReferencedDefines { get; }

        /// <summary>
        /// The four flags are copied as they are in both directions. Their tags 5 to 8 fix which
        /// flag each stored value restores.
        /// </summary>
        [ProtoMember(5)]
        public bool IsSummationLine { get; }

        [ProtoMember(6)]
        public bool LineIsExcludedFromFormulas { get; }

        [ProtoMember(7)]
        public bool IsContributingLine { get; }

        [ProtoMember(8)]
        public bool IsValidFormula { get; }

        /// <summary>
        /// Parameterless constructor for deserialization. The empty map keeps ReferencedDefines
        /// non-null when a message has no defines.
        /// </summary>
        public MetricCalculationSheetLineCalculationResultSurrogate()
        {
            ReferencedDefines = new Dictionary<string, ReferenceDefineSurrogate>();
        }

        public MetricCalculationSheetLineCalculationResultSurrogate(Guid id, int lineNumber, decimal? total,
            Dictionary<string, ReferenceDefineSurrogate> referencedDefines, bool isSummationLine,
            bool lineIsExcludedFromFormulas, bool isContributingLine, bool isValidFormula)
        {
            Id = id;
            LineNumber = lineNumber;
            Total = total;
            ReferencedDefines = referencedDefines;
            IsSummationLine = isSummationLine;
            LineIsExcludedFromFormulas = lineIsExcludedFromFormulas;
            IsContributingLine = isContributingLine;
            IsValidFormula = isValidFormula;
        }

        public static implicit operator MetricCalculationSheetLineCalculationResultSurrogate(MetricCalculationSheetLineCalculationResult value)
        {
            // Example: a line whose ReferencedDefines is null is stored with an empty map, so
            // reading it back gives an empty map, not null.
            return value == null ? null : new MetricCalculationSheetLineCalculationResultSurrogate(
                value.Id,
                value.LineNumber,
                value.Total,
                (value.ReferencedDefines ?? new Dictionary<string, ReferencedDefine>())
                    .ToDictionaryWithCapacity(i => i.Key, i => (ReferenceDefineSurrogate)i.Value),
                value.IsSummationLine,
                value.LineIsExcludedFromFormulas,
                value.IsContributingLine,
                value.IsValidFormula);
        }

        public static implicit operator MetricCalculationSheetLineCalculationResult(MetricCalculationSheetLineCalculationResultSurrogate value)
        {
            // Each pair keeps its key and has its value converted back to ReferencedDefine. The
            // flags are passed in the same order the surrogate constructor takes them.
            return value == null ? null : new MetricCalculationSheetLineCalculationResult(
                value.Id,
                value.LineNumber,
                value.Total,
                (value.ReferencedDefines ?? new Dictionary<string, ReferenceDefineSurrogate>())
                    .ToDictionaryWithCapacity(i => i.Key, i => (ReferencedDefine)i.Value),
                value.IsSummationLine,
                value.LineIsExcludedFromFormulas,
                value.IsContributingLine,
                value.IsValidFormula);
        }
    }
}
