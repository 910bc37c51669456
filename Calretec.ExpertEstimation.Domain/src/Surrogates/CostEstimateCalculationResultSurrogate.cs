/*
 * Converts a CostEstimateCalculationResult to and from a protobuf contract type through a pair of
 * implicit operators. Going out, Id, the two usage objects and both totals are passed to the
 * surrogate constructor, and each line result goes through
 * CostEstimateLineCalculationResultSurrogate's own operators. Coming back, the same members go to
 * the domain constructor, and Id is set afterwards. A null on either side converts to null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Serialization.Surrogates;
using Calretec.ExpertEstimation.Domain.Entities;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    /// <summary>
    /// The ProtoMember tags 1 to 6 identify the fields in stored data, so renumbering one makes
    /// earlier data read into the wrong member.
    /// </summary>
    [ProtoContract]
    public class CostEstimateCalculationResultSurrogate
    {
        /// <summary>
        /// Starts LineResults as an empty list, so a message with no line results reads back as an
        /// empty list rather than null, and the conversion at 66 can enumerate it.
        /// </summary>
        public CostEstimateCalculationResultSurrogate()
        {
            LineResults = new List<CostEstimateLineCalculationResultSurrogate>();
        }

        /// <summary>
        /// The list is stored as given, not copied, and a null lineResults leaves LineResults null.
        /// </summary>
        public CostEstimateCalculationResultSurrogate(Guid id, ResourceUsageSurrogate resourceUsage, MatrixItemUsageSurrogate matrixItemUsage, decimal total,
            decimal totalExcludingResourcesWithSellRates, List<CostEstimateLineCalculationResultSurrogate> lineResults)
        {
            Id = id;
            ResourceUsage = resourceUsage;
            MatrixItemUsage = matrixItemUsage;
            Total = total;
            TotalExcludingResourcesWithSellRates = totalExcludingResourcesWithSellRates;
            LineResults = lineResults;
        }

        [ProtoMember(1)]
        public Guid Id { get; set; }

        [ProtoMember(2)]
        public ResourceUsageSurrogate ResourceUsage { get; set; }

        [ProtoMember(3)]
        public MatrixItemUsageSurrogate MatrixItemUsage { get; set; }

        [ProtoMember(4)]
        public decimal Total { get; set; }

        [ProtoMember(5)]
        public decimal TotalExcludingResourcesWithSellRates { get; set; }

        [ProtoMember(6)]
        public List<CostEstimateLineCalculationResultSurrogate> LineResults { get; set; }

        /// <summary>
        /// For each element, the inner cast fixes the static type that selects the line conversion
        /// operator. An element that is not a CostEstimateLineCalculationResult makes that cast
        /// throw InvalidCastException, and a null LineResults makes Select throw
        /// ArgumentNullException.
        /// </summary>
        public static implicit operator CostEstimateCalculationResultSurrogate(CostEstimateCalculationResult value)
        {
            if (value != null)
            {
                return new CostEstimateCalculationResultSurrogate(
                    value.Id,
                    value.ResourceUsage,
                    value.MatrixItemUsage,
                    value.Total,
                    value.TotalExcludingResourcesWithSellRates,
                    value.LineResults.Select(i => (CostEstimateLineCalculationResultSurrogate) (CostEstimateLineCalculationResult) i).ToList()
                );
            }

            return null;
        }

        /// <summary>
        /// Id is not a constructor argument of the domain type, so it is assigned in the
        /// initializer. Note that Total and TotalExcludingResourcesWithSellRates follow the line
        /// list in that constructor's argument order.
        /// </summary>
        public static implicit operator CostEstimateCalculationResult(CostEstimateCalculationResultSurrogate value)
        {
            if (value != null)
            {
                return new CostEstimateCalculationResult(
                        value.ResourceUsage,
                        value.MatrixItemUsage,
                        value.LineResults.Select(i => (CostEstimateLineCalculationResult)i).ToList(),
                        value.Total,
                        value.TotalExcludingResourcesWithSellRates
                    )
                {
                    Id = value.Id
                };
            }

            return null;
        }
    }
}
