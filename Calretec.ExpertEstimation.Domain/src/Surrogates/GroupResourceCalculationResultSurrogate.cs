/*
 * Converts a group resource calculation result to and from a protobuf-net contract. The contract
 * holds the resource's quantity, identity, unit, type, folder, rate, rate change time, usage,
 * carbon factor usage and a nested cost estimate result. Each implicit operator returns null for a
 * null input. The nested result is cast to the domain CostEstimateCalculationResult in both
 * directions; when building the surrogate, it is then converted on to
 * CostEstimateCalculationResultSurrogate to fit the constructor parameter.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Serialization.Surrogates;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class GroupResourceCalculationResultSurrogate
    {
        /// <summary>
        /// Starts CarbonFactorUsage as an empty dictionary; all other members keep their defaults.
        /// </summary>
        public GroupResourceCalculationResultSurrogate()
        {
            CarbonFactorUsage = new Dictionary<Guid, decimal>();
        }

        public GroupResourceCalculationResultSurrogate(decimal baseQuantity,
            CostEstimateCalculationResultSurrogate costEstimateCalculationResult, Guid id,
            string name, string unit, ResourceType resourceType, Guid folderId, decimal calculatedRate,
            NullableDateTimeOffsetSurrogate rateLastChanged, ResourceUsageSurrogate resourceUsage, Dictionary<Guid, decimal> carbonFactorUsage)
        {
            BaseQuantity = baseQuantity;
            CostEstimateCalculationResult = costEstimateCalculationResult;
            Id = id;
            Name = name;
            Unit = unit;
            ResourceType = resourceType;
            FolderId = folderId;
            CalculatedRate = calculatedRate;
            RateLastChanged = rateLastChanged;
            ResourceUsage = resourceUsage;
            // The given dictionary is stored itself, not copied, so later changes to it show
            // through this property.
            CarbonFactorUsage = carbonFactorUsage;
        }

        /// <summary>
        /// BaseQuantity, CostEstimateCalculationResult and RateLastChanged have public setters and
        /// can be changed after construction. The other members are set only by the constructor.
        /// </summary>
        [ProtoMember(1)]
        public decimal BaseQuantity { get; set; }

        [ProtoMember(2)]
        public CostEstimateCalculationResultSurrogate CostEstimateCalculationResult { get; set; }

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

        [ProtoMember (11)]
        public Dictionary<Guid, decimal> CarbonFactorUsage { get; private set; }

        public static implicit operator GroupResourceCalculationResultSurrogate(GroupResourceCalculationResult value)
        {
            if (value != null)
            {
                return new GroupResourceCalculationResultSurrogate(value.BaseQuantity,
                    (CostEstimateCalculationResult)value.CostEstimateCalculationResult, value.Id, value.Name,
                    value.Unit, value.ResourceType, value.FolderId, value.CalculatedRate, 
                    value.RateLastChanged, value.ResourceUsage, value.CarbonFactorUsage);
            }
            return null;
        }

        public static implicit operator GroupResourceCalculationResult(GroupResourceCalculationResultSurrogate value)
        {
            if (value != null)
            {
                // The domain constructor takes its values in a different order from this class's
                // constructor, starting with Id and ending with FolderId, and ResourceType is not
                // among them.
                return new GroupResourceCalculationResult(value.Id, value.Name, value.Unit, value.CalculatedRate, value.RateLastChanged, value.ResourceUsage, 
                    value.CarbonFactorUsage, value.BaseQuantity, (CostEstimateCalculationResult)value.CostEstimateCalculationResult, value.FolderId);
            }
            return null;
        }
    }
}
