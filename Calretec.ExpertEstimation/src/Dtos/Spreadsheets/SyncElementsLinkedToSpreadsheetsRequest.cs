/*
 * A request listing a project's locks and eleven kinds of spreadsheet-linked elements, each in its
 * own list that starts empty. Tags 2 to 12 hold the same element types in the same order as
 * SyncElementsLinkedToSpreadsheetsResponse, whose tag 1 is ProjectId instead of the locks. The
 * class has no logic and serves protobuf-net and DataContractSerializer alike.
 */
using Calretec.ExpertEstimation.Dtos.Locks;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Spreadsheets
{
    [ProtoContract]
    [DataContract]
    public class SyncElementsLinkedToSpreadsheetsRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Gets or sets the project locks.
        /// </summary>
        /// <value>
        /// The project locks.
        /// </value>
        [ProtoMember(1)]
        [DataMember]
        public List<LockDto> ProjectLocks { get; set; } = new List<LockDto>();

        /// <summary>
        /// Each element list from here through tag 12 has a counterpart on the response with the
        /// same type and the same tag.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public List<GlobalDefineElement> GlobalDefineElements { get; set; } = new List<GlobalDefineElement>();

        [ProtoMember(3)]
        [DataMember]
        public List<BaseResourceBaseRateElement> BaseResourceBaseRateElements { get; set; } = new List<BaseResourceBaseRateElement>();

        [ProtoMember(4)]
        [DataMember]
        public List<BaseResourceSellRateElement> BaseResourceSellRateElements { get; set; } = new List<BaseResourceSellRateElement>();

        [ProtoMember(5)]
        [DataMember]
        public List<GroupResourceElement> GroupResourceElements { get; set; } = new List<GroupResourceElement>();

        [ProtoMember(6)]
        [DataMember]
        public List<DirectCostItemElement> DirectCostItemElements { get; set; } = new List<DirectCostItemElement>();

        [ProtoMember(7)]
        [DataMember]
        public List<OverheadCostItemElement> OverheadCostItemElements { get; set; } = new List<OverheadCostItemElement>();

        [ProtoMember(8)]
        [DataMember]
        public List<QuotationComparisonCostEstimateElement> QuotationComparisonCostEstimateElements { get; set; } = new List<QuotationComparisonCostEstimateElement>();

        [ProtoMember(9)]
        [DataMember]
        public List<SubcontractorItemCostEstimateElement> SubcontractorItemCostEstimateElements { get; set; } = new List<SubcontractorItemCostEstimateElement>();

        [ProtoMember(10)]
        [DataMember]
        public List<SubcontractorIndependentCostEstimateElement> SubcontractorIndependentCostEstimateElements { get; set; } = new List<SubcontractorIndependentCostEstimateElement>();

        [ProtoMember(11)]
        [DataMember]
        public List<MatrixItemTemplateElement> MatrixItemTemplateElements { get; set; } = new List<MatrixItemTemplateElement>();

        /// <summary>
        /// The last tag in use is 12. A new member needs an unused tag, since protobuf-net
        /// identifies fields on the wire by number, not by name.
        /// </summary>
        [ProtoMember(12)]
        [DataMember]
        public List<ResourceCalculationSheetElement> ResourceCalculationSheetElements { get; set; } = new List<ResourceCalculationSheetElement>();
    }
}
