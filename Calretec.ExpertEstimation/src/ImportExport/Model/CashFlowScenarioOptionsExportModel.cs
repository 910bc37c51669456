/*
 * Data contract holding a scenario's calendar id, income delay, progress claim settings, deferred
 * cost and income entries, cost payment items and escalation options. It declares the same
 * contract name, CashFlowScenario, and the same namespace as CashFlowScenarioExportModel.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    /// <summary>
    /// Exports a <see cref="CashFlowScenario"/>.
    /// </summary>
    [DataContract(Name = "CashFlowScenario", Namespace = "http://estimation.example/ExpertEstimation")]
    public class CashFlowScenarioOptionsExportModel
    {
        [DataMember]
        public Guid CalendarId { get; set; }

        [DataMember]
        public int IncomeDelay { get; set; }

        [DataMember]
        public CashFlowScenarioProgressClaimFrequency? ProgressClaimFrequency { get; set; }

        [DataMember]
        public ProgressClaimDateExportModel[] ProgressClaimDates { get; set; }

        [DataMember] 
        public AdvancedDeferredCostExportModel[] AdvancedDeferredCosts { get; set; }

        [DataMember]
        public AdvancedDeferredIncomeExportModel[] AdvancedDeferredIncome { get; set; }

        [DataMember]
        public AdvancedDeferredIncomeProcessingMethod AdvancedDeferredIncomeProcessingMethod { get; set; }

        [DataMember]
        public CostPaymentProcessingItemExportModel[] CostPaymentProcessingItems { get; set; }

        [DataMember]
        public CostPaymentLagItemExportModel[] CostPaymentLagItems { get; set; }

        [DataMember]
        public CashFlowScenarioEscalationOptionsExportModel EscalationOptions { get; set; }
    }
}
