/*
 * Defines the serialized cost-flow row, which holds one activity and period number, an optional
 * code, a nullable total and quantities keyed by unit. It also defines a separate, non-serialized
 * calculation model with the same fields. In that model the identity fields are fixed when it is
 * constructed, and only the total and the unit quantities change afterwards.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Analysis.CostFlow
{
    [ProtoContract]
    [DataContract]
    public class CostFlowResultDto
    {
        [ProtoMember(1)]
        [DataMember]
        public int PeriodNumber { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid ActivityId { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public Guid? CodeId { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public string ActivityName { get; set; }

        /// <summary>
        /// Nullable here, whereas the calculation model's TotalCost is a plain decimal that starts
        /// at 0.
        /// </summary>
        [ProtoMember(5)]
        [DataMember]
        public decimal? TotalCost { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public DateTime PeriodEndDate { get; set; }

        [ProtoMember(7)]
        [DataMember]
        public Dictionary<string, decimal> UnitQuantities { get; set; } = new Dictionary<string, decimal>();
    }

    /// <summary>
    /// Carries no contract attributes, so neither serializer treats it as a contract type. Its
    /// identity properties have no setters and can only be assigned in the constructor.
    /// </summary>
    public class CostFlowDailyResultCalculationModel
    {
        public DateTime PeriodEndDate { get; }

        public Dictionary<string, decimal> UnitQuantities { get; } = new Dictionary<string, decimal>();

        public Guid? CodeId { get; }

        public int PeriodNumber { get; }

        public Guid ActivityId { get; }

        public string ActivityName { get; }

        public decimal TotalCost { get; set; }

        /// <summary>
        /// Leaves every identity field at its default: Guid.Empty for ActivityId, null for
        /// ActivityName and CodeId, 0 for PeriodNumber and DateTime.MinValue for PeriodEndDate.
        /// </summary>
        public CostFlowDailyResultCalculationModel()
        {
        }

        public CostFlowDailyResultCalculationModel(Guid activityId, string activityName, int periodNumber, DateTime periodEndDate, Guid? codeId)
        {
            this.ActivityId = activityId;
            this.ActivityName = activityName;
            this.PeriodNumber = periodNumber;
            this.PeriodEndDate = periodEndDate;
            this.CodeId = codeId;
            this.TotalCost = 0;
        }

        /// <summary>
        /// Adds value to the running quantity for unit, treating a unit not yet present as 0. For
        /// example, adding 2.5 and then 1.5 for "m" leaves 4.0. The dictionary uses the default
        /// string comparer, so "m" and "M" are kept as separate entries, and a null unit throws
        /// from TryGetValue.
        /// </summary>
        public void AddUnitQuantities(string unit, decimal value)
        {
            decimal existing;

            if (!this.UnitQuantities.TryGetValue(unit, out existing))
            {
                existing = 0;
            }


            // The indexer assignment inserts the key if it is new and overwrites it if it already
            // exists.
            this.UnitQuantities[unit] = existing + value;
        }
    }
}
