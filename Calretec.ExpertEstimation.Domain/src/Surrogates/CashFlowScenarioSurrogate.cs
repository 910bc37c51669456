/*
 * Carries a whole cash flow scenario, with its settings, options and activity list, between the
 * domain CashFlowScenario and this protobuf-net contract. Options and activities are nested
 * surrogates, so converting a scenario also converts each of them through their own casts. The
 * implicit operators map null to null. The ProtoMember numbers are wire tags, and renumbering or
 * reusing one makes previously serialized scenarios read into the wrong property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class CashFlowScenarioSurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public int NextUniqueActivityId { get; }

        [ProtoMember(3)]
        public string Name { get; }

        [ProtoMember(4)]
        public string Description { get; }

        [ProtoMember(5)]
        public bool IsActive { get; }

        [ProtoMember(6)]
        public CashFlowScenarioOptionsSurrogate ScenarioOptions { get; }

        [ProtoMember(7)]
        public List<ActivitySurrogate> Activities { get; }

        /// <summary>
        /// ActivitySource, CalculationMethod and PeriodLength are stored by numeric value, so
        /// renumbering their enum members changes how stored scenarios read back.
        /// </summary>
        [ProtoMember(8)]
        public ActivitySource ActivitySource { get; }

        [ProtoMember(9)]
        public Guid? CodeSetId { get; }

        [ProtoMember(10)]
        public CashFlowCalculationMethod CalculationMethod { get; }

        /// <summary>
        /// The nullable dates and period length stay null when absent from the stream instead of
        /// taking a default value.
        /// </summary>
        [ProtoMember(11)]
        public DateTime? StartDate { get; }

        [ProtoMember(12)]
        public DateTime? FinishDate { get; }

        [ProtoMember(13)]
        public CashFlowPeriodLength? PeriodLength { get; }

        /// <summary>
        /// Parameterless constructor for deserialization. Activities starts empty because an empty
        /// list is written as nothing, which keeps the Select in the conversion to CashFlowScenario
        /// from receiving null.
        /// </summary>
        public CashFlowScenarioSurrogate()
        {
            Activities = new List<ActivitySurrogate>();
        }

        public CashFlowScenarioSurrogate(
            Guid id,
            int nextUniqueActivityId,
            string name,
            string description,
            bool isActive,
            CashFlowScenarioOptionsSurrogate scenarioOptions,
            List<ActivitySurrogate> activities,
            ActivitySource activitySource,
            Guid? codeSetId,
            CashFlowCalculationMethod calculationMethod,
            DateTime? startDate,
            DateTime? finishDate,
            CashFlowPeriodLength? periodLength)
        {
            Id = id;
            NextUniqueActivityId = nextUniqueActivityId;
            Name = name;
            Description = description;
            IsActive = isActive;
            ScenarioOptions = scenarioOptions;
            Activities = activities;
            ActivitySource = activitySource;
            CodeSetId = codeSetId;
            CalculationMethod = calculationMethod;
            StartDate = startDate;
            FinishDate = finishDate;
            PeriodLength = periodLength;
        }

        public static implicit operator CashFlowScenarioSurrogate(CashFlowScenario value)
        {
            // The options and each activity are first cast to their domain types and then to their
            // surrogates, so every nested object goes through the conversion defined on its own
            // surrogate.
            return value == null ? null : new CashFlowScenarioSurrogate(
                value.Id,
                value.NextUniqueActivityId,
                value.Name,
                value.Description,
                value.IsActive,
                (CashFlowScenarioOptionsSurrogate)(CashFlowScenarioOptions)value.ScenarioOptions,
                value.Activities.Select(i => (ActivitySurrogate)(Activity)i).ToList(),
                value.ActivitySource,
                value.CodeSetId,
                value.CalculationMethod,
                value.StartDate,
                value.FinishDate,
                value.PeriodLength);
        }

        public static implicit operator CashFlowScenario(CashFlowScenarioSurrogate value)
        {
            // The domain constructor takes no id, so Id is set in the object initializer. The
            // initializer runs after the constructor and replaces whatever id the constructor
            // assigned with the stored one.
            return value == null ? null : new CashFlowScenario(
                    value.NextUniqueActivityId,
                    value.Name,
                    value.Description,
                    value.IsActive,
                    (CashFlowScenarioOptions)value.ScenarioOptions,
                    value.Activities.Select(i => (Activity)i).ToList(),
                    value.ActivitySource,
                    value.CodeSetId,
                    value.CalculationMethod,
                    value.StartDate,
                    value.FinishDate,
                    value.PeriodLength)
                { Id = value.Id };
        }
    }
}
