/*
 * Immutable calculation result for a whole subcontractor comparison: totals, rank, percentage
 * difference and one SubcontractorCalculatedDto per subcontractor. The From factory copies the
 * scalar figures from an ISubcontractorComparisonCalculationResult. It takes the subcontractor
 * results as a separately built list, so callers convert each subcontractor first and then
 * assemble the comparison. Protobuf-net creates instances through the private constructor and
 * fills the private setters.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.SubcontractorComparison
{
    [DataContract]
    [ProtoContract]
    public class SubcontractorComparisonCalculatedDto
    {
        /// <summary>
        /// This constructor is only for protobuf-net; other code goes through the public
        /// constructor or From.
        /// </summary>
        private SubcontractorComparisonCalculatedDto() // ProtoBuf needs this
        { }

        public SubcontractorComparisonCalculatedDto(Guid id, decimal? quotedTotal, decimal? selfPerformingTotal, decimal? independentCostEstimateTotal, decimal total, int? rank, decimal? percentDifference, SubcontractorCalculatedDto[] subcontractors)
        {
            Id = id;
            QuotedTotal = quotedTotal;
            SelfPerformingTotal = selfPerformingTotal;
            IndependentCostEstimateTotal = independentCostEstimateTotal;
            Total = total;
            Rank = rank;
            PercentDifference = percentDifference;
            Subcontractors = subcontractors;
        }

        /// <summary>
        /// A unique identifier which represents a <see cref="SubcontractorComparison"/> object.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; private set; }

        [DataMember]
        [ProtoMember(2)]
        public decimal? QuotedTotal { get; private set; }

        [DataMember]
        [ProtoMember(3)]
        public decimal? SelfPerformingTotal { get; private set; }

        [DataMember]
        [ProtoMember(4)]
        public decimal? IndependentCostEstimateTotal { get; private set; }

        [DataMember]
        [ProtoMember(5)]
        public decimal Total { get; private set; }

        [DataMember]
        [ProtoMember(6)]
        public int? Rank { get; private set; }

        [DataMember]
        [ProtoMember(7)]
        public decimal? PercentDifference { get; private set; }

        /// <summary>
        /// Defaults to empty, but the public constructor stores whatever array it is given,
        /// including null.
        /// </summary>
        [DataMember]
        [ProtoMember(8, OverwriteList = true)]
        public SubcontractorCalculatedDto[] Subcontractors { get; private set; } = Array.Empty<SubcontractorCalculatedDto>();

        /// <summary>
        /// List.ToArray copies the list into a new array, so later adds or removals on
        /// calculatedResults do not reach the DTO. A null comparisonResult or a null list throws
        /// NullReferenceException.
        /// </summary>
        public static SubcontractorComparisonCalculatedDto From(ISubcontractorComparisonCalculationResult comparisonResult, List<SubcontractorCalculatedDto> calculatedResults)
        {
            return new SubcontractorComparisonCalculatedDto(
                  comparisonResult.Id
                , comparisonResult.QuotedTotal
                , comparisonResult.SelfPerformingTotal
                , comparisonResult.IndependentCostEstimateTotal
                , comparisonResult.Total
                , comparisonResult.Rank
                , comparisonResult.PercentDifference
                , calculatedResults.ToArray()
            );
        }
    }
}
