/*
 * Transfers a cash-flow scenario as a protobuf-net and DataContract message. The converting
 * constructor first passes the scenario to the ActivitiesDto base. It then copies the scalar
 * settings and rebuilds the nested options as a new CashFlowScenarioOptionsDto, turning each
 * element of every child collection into its own DTO type. ScenarioOptions has a private setter,
 * so apart from serializers only that constructor fills it. An instance made with the
 * parameterless constructor has it null.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.CashFlowScenarios
{
    [ProtoContract]
    [DataContract]
    public class CashFlowScenarioDto : Activities.ActivitiesDto
    {
        /// <summary>
        /// Lets serializers create an empty instance; every property keeps its default, so
        /// ScenarioOptions stays null until deserialization fills it.
        /// </summary>
        public CashFlowScenarioDto()
        {
        }

        /// <summary>
        /// Requires scenario, its ScenarioOptions and each of the five child collections to be
        /// non-null; a null collection makes the LINQ Select call throw ArgumentNullException
        /// partway through building the options.
        /// </summary>
        public CashFlowScenarioDto(ICashFlowScenario scenario)
            : base(scenario)
        {
            Name = scenario.Name;
            Description = scenario.Description;
            IsActive = scenario.IsActive;

            ActivitySource = scenario.ActivitySource;
            CodeSetId = scenario.CodeSetId;
            StartDate = scenario.StartDate;
            FinishDate = scenario.FinishDate;
            PeriodLength = scenario.PeriodLength;

            CalculationMethod = scenario.CalculationMethod;

            // Each ToList runs its projection at once, so the DTO holds concrete lists of newly
            // built element DTOs rather than deferred queries over the source collections. An
            // empty source collection yields an empty list, not null.
            ScenarioOptions = new CashFlowScenarioOptionsDto
            {
                CalendarId = scenario.ScenarioOptions.CalendarId,
                IncomeDelay = scenario.ScenarioOptions.IncomeDelay,
                ProgressClaimFrequency = scenario.ScenarioOptions.ProgressClaimFrequency,

                ProgressClaimDates = scenario.ScenarioOptions.ProgressClaimDates.Select(pcd => new ProgressClaimDateDto(pcd)).ToList(),
                AdvancedDeferredCosts = scenario.ScenarioOptions.AdvancedDeferredCosts.Select(adc => new AdvancedDeferredCostsDto(adc.Id, adc.Date, adc.Description, adc.Value)).ToList(),
                AdvancedDeferredIncome = scenario.ScenarioOptions.AdvancedDeferredIncome.Select(adc => new AdvancedDeferredIncomeDto(adc.Id, adc.Date, adc.Description, adc.Value, adc.CalculationMethod, adc.PercentageOfContractValue, adc.CumulativeValue)).ToList(),
                AdvancedDeferredIncomeProcessingMethod = scenario.ScenarioOptions.AdvancedDeferredIncomeProcessingMethod,
                CostPaymentProcessingItems = scenario.ScenarioOptions.CostPaymentProcessingItems.Select(cpp => new CostPaymentProcessingItemDto(cpp.Id, cpp.AccrualType, cpp.Days, cpp.Reference, cpp.Period, cpp.StartDate, cpp.IsInheriting)).ToList(),
                CostPaymentLagItems = scenario.ScenarioOptions.CostPaymentLagItems.Select(cpl => new CostPaymentLagItemDto(cpl.Id, cpl.IsInheriting, cpl.CostDelay)).ToList(),
                EscalationOptions = new CashFlowScenarioEscalationOptionsDto(scenario.ScenarioOptions.EscalationOptions),
            };
        }


        /// <summary>
        /// ProtoMember numbers are the protobuf wire tags; renumbering or reusing one makes data
        /// written under the old numbers land in the wrong property or be dropped.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public ActivitySource ActivitySource { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string Name { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string Description { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public Guid? CodeSetId { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public bool IsActive { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public CashFlowCalculationMethod CalculationMethod { get; set; }

        [ProtoMember(7)]
        [DataMember]
        public DateTime? StartDate { get; set; }

        [ProtoMember(8)]
        [DataMember]
        public DateTime? FinishDate { get; set; }

        [ProtoMember(9)]
        [DataMember]
        public CashFlowPeriodLength? PeriodLength { get; set; }

        /// <summary>
        /// Callers can read the options object and change its members, but cannot replace the
        /// object itself.
        /// </summary>
        [ProtoMember(10)]
        [DataMember]
        public CashFlowScenarioOptionsDto ScenarioOptions { get; private set; }
    }

    /// <summary>
    /// Holds the scenario's calendar, income, claim and payment settings; each collection starts as
    /// an empty list, so an instance created with new never has null lists.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class CashFlowScenarioOptionsDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid CalendarId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public int IncomeDelay { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public CashFlowScenarioProgressClaimFrequency ProgressClaimFrequency { get; set; }

        /// <summary>
        /// OverwriteList makes protobuf-net replace the list's contents on deserialization instead
        /// of appending to the items already present from the initializer.
        /// </summary>
        [ProtoMember(4, OverwriteList = true)]
        [DataMember]
        public List<ProgressClaimDateDto> ProgressClaimDates { get; set; } = new List<ProgressClaimDateDto>();

        [ProtoMember(5, OverwriteList = true)]
        [DataMember]
        public List<AdvancedDeferredCostsDto> AdvancedDeferredCosts { get; set; } = new List<AdvancedDeferredCostsDto>();

        [ProtoMember(6, OverwriteList = true)]
        [DataMember]
        public List<AdvancedDeferredIncomeDto> AdvancedDeferredIncome { get; set; } = new List<AdvancedDeferredIncomeDto>();

        [ProtoMember(7, OverwriteList = true)]
        [DataMember]
        public List<CostPaymentProcessingItemDto> CostPaymentProcessingItems { get; set; } = new List<CostPaymentProcessingItemDto>();

        [ProtoMember(8, OverwriteList = true)]
        [DataMember]
        public List<CostPaymentLagItemDto> CostPaymentLagItems { get; set; } = new List<CostPaymentLagItemDto>();

        [ProtoMember(9)]
        [DataMember]
        public AdvancedDeferredIncomeProcessingMethod AdvancedDeferredIncomeProcessingMethod { get; set; }

        /// <summary>
        /// Has no initializer, so it stays null unless it is set explicitly or present in the
        /// serialized data.
        /// </summary>
        [ProtoMember(10)]
        [DataMember]
        public CashFlowScenarioEscalationOptionsDto EscalationOptions { get; set; }
    }
}
