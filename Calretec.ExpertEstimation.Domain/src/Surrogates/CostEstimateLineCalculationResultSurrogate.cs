/*
 * Mirrors one cost-estimate line's calculation result as a protobuf contract, with implicit
 * conversions both ways. Each conversion passes all nineteen values positionally to the other
 * type's constructor, so both argument lists must stay in the same order. The two dictionaries are
 * rebuilt rather than shared. Their keys are copied unchanged, while the values are converted
 * between ReferencedDefine and ReferenceDefineSurrogate and between ResourceUsage and
 * ResourceUsageSurrogate. A null on either side converts to null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Serialization.Surrogates;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    /// <summary>
    /// Members carry tags 1 to 9 and 11 to 20. Tags identify fields on the wire, so changing one
    /// makes earlier stored data read into the wrong member or be dropped.
    /// </summary>
    [ProtoContract]
    public class CostEstimateLineCalculationResultSurrogate
    {
        /// <summary>
        /// Starts both dictionaries empty, so a message with no referenced defines or line usages
        /// reads back with empty dictionaries rather than null ones. The conversion at 219
        /// enumerates both of them.
        /// </summary>
        public CostEstimateLineCalculationResultSurrogate()
        {
            ReferencedDefines = new Dictionary<string, ReferenceDefineSurrogate>();
            ReferencedLineResourceUsage = new Dictionary<Guid, ResourceUsageSurrogate>();
        }

        /// <summary>
        /// The dictionaries are stored by reference. The conversion at 187 always passes freshly
        /// built ones, so a surrogate made there shares no dictionary with its domain object.
        /// </summary>
        public CostEstimateLineCalculationResultSurrogate(Guid id, Int32 lineNumber, Decimal? calculatedQuantity, Decimal? calculatedProduction, Decimal? calculatedNumber, Decimal? resourceQuantity, Decimal? resourceRate, Decimal? total, Decimal? contributionRate, Boolean isExcluded, ResourceUsageSurrogate resourceUsage, MatrixItemUsageSurrogate matrixItemUsage, Dictionary<string, ReferenceDefineSurrogate> referencedDefines, Dictionary<Guid, ResourceUsageSurrogate> referencedLineResourceUsage, bool isSummationLine, bool isDefineLine, bool lineIsExcludedFromFormulas, bool isContributingLine, bool isValidFormula)
        {
            Id = id;
            LineNumber = lineNumber;
            CalculatedQuantity = calculatedQuantity;
            CalculatedProduction = calculatedProduction;
            CalculatedNumber = calculatedNumber;
            ResourceQuantity = resourceQuantity;
            ResourceRate = resourceRate;
            Total = total;
            ContributionRate = contributionRate;
            IsExcluded = isExcluded;
            ResourceUsage = resourceUsage;
            MatrixItemUsage = matrixItemUsage;
            ReferencedDefines = referencedDefines;
            ReferencedLineResourceUsage = referencedLineResourceUsage;
            IsSummationLine = isSummationLine;
            IsDefineLine = isDefineLine;
            LineIsExcludedFromFormulas = lineIsExcludedFromFormulas;
            IsContributingLine = isContributingLine;
            IsValidFormula = isValidFormula;
        }

        [ProtoMember(1)]
        public Guid Id { get; set; }

        [ProtoMember(2)]
        public Int32 LineNumber { get; set; }

        [ProtoMember(3)]
        public Decimal? CalculatedQuantity { get; set; }

        [ProtoMember(4)]
        public Decimal? CalculatedProduction { get; set; }

        [ProtoMember(5)]
        public Decimal? CalculatedNumber { get; set; }

        [ProtoMember(6)]
        public Decimal? ResourceQuantity { get; set; }

        [ProtoMember(7)]
        public Decimal? ResourceRate { get; set; }

        [ProtoMember(8)]
        public Decimal? Total { get; set; }

        [ProtoMember(9)]
        public Decimal? ContributionRate { get; set; }

        [ProtoMember(11)]
        public Boolean IsExcluded { get; set; }

        /// <summary>
        /// In the code here, ResourceUsage, MatrixItemUsage and ReferencedDefines are assigned only
        /// by the constructors, because their setters are private.
        /// </summary>
        [ProtoMember(12)]
        public ResourceUsageSurrogate ResourceUsage { get; private set; }

        [ProtoMember(13)]
        public MatrixItemUsageSurrogate MatrixItemUsage { get; private set; }

        [ProtoMember(14)]
        public Dictionary<string, ReferenceDefineSurrogate> ReferencedDefines { get; private set; }

        [ProtoMember(15)]
        public Dictionary<Guid, ResourceUsageSurrogate> ReferencedLineResourceUsage { get; set; }

        [ProtoMember(16)]
        public Boolean IsSummationLine { get; set; }

        [ProtoMember(17)]
        public Boolean IsDefineLine { get; set; }

        [ProtoMember(18)]
        public Boolean LineIsExcludedFromFormulas { get; set; }

        [ProtoMember(19)]
        public Boolean IsContributingLine { get; set; }

        /// <summary>
        /// This property has no setter, so in the code here it is assigned only by the full
        /// constructor.
        /// </summary>
        [ProtoMember(20)]
        public Boolean IsValidFormula { get; }

        /// <summary>
        /// ResourceUsage and MatrixItemUsage are passed straight to the surrogate-typed parameters.
        /// For each ReferencedDefines value, the inner cast to ReferencedDefine fixes the static
        /// type for the surrogate conversion, so a value of another implementation throws
        /// InvalidCastException. The usage dictionary converts each ResourceUsage value to
        /// ResourceUsageSurrogate under the same key.
        /// </summary>
        public static implicit operator CostEstimateLineCalculationResultSurrogate(CostEstimateLineCalculationResult value)
        {
            if (value != null)
            {
                return new CostEstimateLineCalculationResultSurrogate(
                    value.Id,
                    value.LineNumber,
                    value.CalculatedQuantity,
                    value.CalculatedProduction,
                    value.CalculatedNumber,
                    value.ResourceQuantity,
                    value.ResourceRate,
                    value.Total,
                    value.ContributionRate,
                    value.IsExcluded,
                    value.ResourceUsage,
                    value.MatrixItemUsage,
                    value.ReferencedDefines
                        .ToDictionaryWithCapacity(i => i.Key, i => (ReferenceDefineSurrogate) (ReferencedDefine) i.Value),
                    value.ReferencedLineResourceUsage
                        .ToDictionaryWithCapacity(i => i.Key, i => (ResourceUsageSurrogate) i.Value),
                    value.IsSummationLine,
                    value.IsDefineLine,
                    value.LineIsExcludedFromFormulas,
                    value.IsContributingLine,
                    value.IsValidFormula
                );
            }

            // A null line result maps to a null surrogate, so an absent line stays absent through
            // serialization.
            return null;
        }

        /// <summary>
        /// Each ReferencedDefines value is converted from its surrogate to ReferencedDefine and
        /// then typed as IReferenceDefine, the value type the domain constructor takes. Each usage
        /// surrogate is converted back to ResourceUsage, and the keys are copied unchanged.
        /// </summary>
        public static implicit operator CostEstimateLineCalculationResult(CostEstimateLineCalculationResultSurrogate value)
        {
            if (value != null)
            {
                return new CostEstimateLineCalculationResult(
                    value.Id,
                    value.LineNumber,
                    value.CalculatedQuantity,
                    value.CalculatedProduction,
                    value.CalculatedNumber,
                    value.ResourceQuantity,
                    value.ResourceRate,
                    value.Total,
                    value.ContributionRate,
                    value.IsExcluded,
                    value.ResourceUsage,
                    value.MatrixItemUsage,
                    value.ReferencedDefines
                        .ToDictionaryWithCapacity(i => i.Key, i => (IReferenceDefine) (ReferencedDefine) i.Value),
                    value.ReferencedLineResourceUsage
                        .ToDictionaryWithCapacity(i => i.Key, i => (ResourceUsage) i.Value),
                    value.IsSummationLine,
                    value.IsDefineLine,
                    value.LineIsExcludedFromFormulas,
                    value.IsContributingLine,
                    value.IsValidFormula
                );
            }

            // A null surrogate yields a null domain line result.
            return null;
        }
    }
}
