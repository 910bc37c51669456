/*
 * Forms the root of the project export. It holds the project's text fields, its GST and margin
 * settings, and one flag per weekday for working days. It also holds arrays of global defines,
 * resources, cost codes, direct and overhead schedule items, cash flow, risk lines, and pre- and
 * post-adjustment lines. Serializing one instance writes the whole project tree in a single pass.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ImportExport.ExpertProject
{
    /// <summary>
    /// No member sets an explicit Order, so members serialize in alphabetical order; renaming a
    /// property also moves its element in the output.
    /// </summary>
    [DataContract(Name = "Project")]
    public class ExpertProjectExportModel
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string ProjectNameForReporting { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Client { get; set; }

        [DataMember]
        public string TermsAndConditions { get; set; }

        /// <summary>
        /// The two GST flags and GstAmount are independent fields; nothing here checks that the
        /// amount is zero when GST is off.
        /// </summary>
        [DataMember]
        public bool ApplyGst { get; set; }

        [DataMember]
        public bool IncludeGstInSellingRates { get; set; }

        [DataMember]
        public decimal GstAmount { get; set; }

        [DataMember]
        public decimal OverallMargin { get; set; }

        [DataMember]
        public decimal CorporateMargin { get; set; }

        [DataMember]
        public bool WorkdaysSunday { get; set; }

        [DataMember]
        public bool WorkdaysMonday { get; set; }

        [DataMember]
        public bool WorkdaysTuesday { get; set; }

        [DataMember]
        public bool WorkdaysWednesday { get; set; }

        [DataMember]
        public bool WorkdaysThursday { get; set; }

        [DataMember]
        public bool WorkdaysFriday { get; set; }

        [DataMember]
        public bool WorkdaysSaturday { get; set; }

        [DataMember]
        public GlobalDefineExportModel[] GlobalDefines { get; set; }

        [DataMember]
        public ResourceExportModel[] Resources { get; set; }

        [DataMember]
        public CostCodeExportModel[] CostCodes { get; set; }

        [DataMember]
        public CostScheduleItemExportModel[] DirectCostItems { get; set; }

        [DataMember]
        public CostScheduleItemExportModel[] OverheadCostItems { get; set; }

        [DataMember]
        public CashFlowExportModel[] CashFlow { get; set; }

        [DataMember]
        public RiskOpportunityItem[] RiskOpportunityItems { get; set; }

        [DataMember]
        public PreAdjustmentItem[] PreAdjustmentItems { get; set; }

        [DataMember]
        public PostAdjustmentItem[] PostAdjustmentItems { get; set; }
    }
}
