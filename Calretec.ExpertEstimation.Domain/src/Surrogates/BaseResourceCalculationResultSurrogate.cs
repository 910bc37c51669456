/*
 * Converts a resource's calculation result to and from a protobuf-serializable form: its identity,
 * unit, type, folder, calculated rate, margin and result figures, last rate change, usage and
 * per-carbon-factor amounts. Nested values go through NullableDateTimeOffsetSurrogate and
 * ResourceUsageSurrogate by their own implicit conversions. Going out, the carbon dictionary is
 * rebuilt into a new one; coming back, the surrogate's dictionary is handed to the entity as is.
 * Null converts to null in both directions.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Serialization.Surrogates;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class BaseResourceCalculationResultSurrogate
    {
        /// <summary>
        /// The parameterless constructor starts CarbonFactorUsage empty, so an instance with no
        /// carbon data still holds a dictionary instead of null.
        /// </summary>
        public BaseResourceCalculationResultSurrogate()
        {
            CarbonFactorUsage = new Dictionary<Guid, decimal>();
        }
        public BaseResourceCalculationResultSurrogate(decimal? marginPerUnitIfUsingSellRate, decimal? resourceCalculationResult, Guid id, string name, string unit, ResourceType resourceType, Guid folderId, decimal calculatedRate, NullableDateTimeOffsetSurrogate rateLastChanged, ResourceUsageSurrogate resourceUsage, Dictionary<Guid, decimal> carbonFactorUsage)
        {
            MarginPerUnitIfUsingSellRate = marginPerUnitIfUsingSellRate;
            ResourceCalculationResult = resourceCalculationResult;
            Id = id;
            Name = name;
            Unit = unit;
            ResourceType = resourceType;
            FolderId = folderId;
            CalculatedRate = calculatedRate;
            RateLastChanged = rateLastChanged;
            ResourceUsage = resourceUsage;
            CarbonFactorUsage = carbonFactorUsage;
        }
        /// <summary>
        /// Margin and result are publicly settable, unlike the identity and rate members whose
        /// setters are private, so they can be changed after a surrogate is built.
        /// </summary>
        [ProtoMember(1)]
        public decimal? MarginPerUnitIfUsingSellRate { get; set; }
        [ProtoMember(2)]
        public decimal? ResourceCalculationResult { get; set; }
        [ProtoMember(3)]
        public Guid Id { get; private set; }

        [ProtoMember(4)]
        public string Name { get; private set; }

        [ProtoMember(5)]
        public string Unit { get; private set; }

        [ProtoMember(6)]
        public ResourceType ResourceType { get; private set; }

        [ProtoMember(7)]
        public Guid FolderId { get; private set; }

        [ProtoMember(8)]
        public decimal CalculatedRate { get; private set; }

        [ProtoMember(9)]
        public NullableDateTimeOffsetSurrogate RateLastChanged { get; set; }

        [ProtoMember(10)]
        public ResourceUsageSurrogate ResourceUsage { get; private set; }
        [ProtoMember(11)]
        public Dictionary<Guid, decimal> CarbonFactorUsage { get; private set; }

        public static implicit operator BaseResourceCalculationResultSurrogate(BaseResourceCalculationResult value)
        {
            if (value == null)
                return null;

            // Entries are copied into a fresh dictionary with the same keys and values, so later
            // edits to the entity's dictionary do not reach the surrogate.
            return new BaseResourceCalculationResultSurrogate(
                value.MarginPerUnitIfUsingSellRate,
                value.ResourceCalculationResult,
                value.Id,
                value.Name,
                value.Unit,
                value.ResourceType,
                value.FolderId,
                value.CalculatedRate,
                value.RateLastChanged,
                value.ResourceUsage,
                value.CarbonFactorUsage.ToDictionaryWithCapacity(item => item.Key, item => item.Value));
        }

        public static implicit operator BaseResourceCalculationResult(BaseResourceCalculationResultSurrogate value)
        {
            if (value == null)
                return null;

            // The entity constructor expects Id first and margin, result, carbon usage and
            // FolderId last, an order unlike the surrogate's. Because Guid and decimal? parameters
            // sit side by side, a misordering such as swapping margin and result compiles
            // silently.
            return new BaseResourceCalculationResult(
                value.Id,
                value.Name,
                value.Unit,
                value.ResourceType,
                value.CalculatedRate,
                value.RateLastChanged,
                value.ResourceUsage,
                value.MarginPerUnitIfUsingSellRate,
                value.ResourceCalculationResult,
                value.CarbonFactorUsage,
                value.FolderId);
        }
    }
}
