/*
 * Carries a cash-flow scenario's escalation settings as a data contract: a root object with two
 * switches holds per-resource-node option sets, each a dated list of percent changes, plus
 * per-code-set allocation choices. The types only hold data and call nothing; a serializer walks
 * them from the root down, so each nested array becomes a repeated element under its parent.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [DataContract(Name = "CashFlowScenarioEscalationOptions", Namespace = Constants.EXPORT_NAMESPACE)]
    public class CashFlowScenarioEscalationOptionsExportModel
    {
        [DataMember]
        public bool IsEscalationEnabled { get; set; }

        [DataMember]
        public bool IsEscalationIncludedInSellValues { get; set; }

        [DataMember]
        public CashFlowScenarioEscalationOptionsResourceNodeExportModel[] ResourceNodeOptions { get; set; }

        [DataMember]
        public CashFlowScenarioCodeSetEscalationOptionExportModel[] CodeSetEscalationOptions { get; set; }
    }

    [DataContract(Name = "CashFlowScenarioEscalationOptionsResourceNode", Namespace = Constants.EXPORT_NAMESPACE)]
    public class CashFlowScenarioEscalationOptionsResourceNodeExportModel
    {
        [DataMember]
        public Guid ResourceNodeId { get; set; }

        /// <summary>
        /// Stored independently of EscalationValues; nothing here ties this flag to whether that
        /// array is empty or null.
        /// </summary>
        [DataMember]
        public bool IsInheritingOptions { get; set; }

        [DataMember]
        public CashFlowScenarioResourceNodeEscalationOptionExportModel[] EscalationValues { get; set; }
    }

    [DataContract(Name = "CashFlowScenarioResourceNodeEscalationOption", Namespace = Constants.EXPORT_NAMESPACE)]
    public class CashFlowScenarioResourceNodeEscalationOptionExportModel
    {
        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public decimal PercentChange { get; set; }

        [DataMember]
        public string Comment { get; set; }
    }

    [DataContract(Name = "CashFlowScenarioCodeSetEscalationOption", Namespace = Constants.EXPORT_NAMESPACE)]
    public class CashFlowScenarioCodeSetEscalationOptionExportModel
    {
        [DataMember]
        public Guid CodeSetId { get; set; }

        [DataMember]
        public Enums.CodeSetEscalationAllocationType EscalationAllocationType { get; set; }

        /// <summary>
        /// Nullable, so having no allocated code is written as absent rather than as Guid.Empty.
        /// </summary>
        [DataMember]
        public Guid? AllocatedToCodeId { get; set; }
    }
}
