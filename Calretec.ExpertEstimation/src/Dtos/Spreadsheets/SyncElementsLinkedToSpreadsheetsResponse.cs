/*
 * The response to a spreadsheet sync. It carries the project id, the eleven element lists under
 * the same tags 2 to 12 as the request, and a flag for updated managed defines. Plain-string
 * Errors and Warnings sit beside the ResponseBase message lists. Success and HasWarnings are
 * computed from those string lists; with ProtoIgnore and no DataMember, neither serializer writes
 * them. Tags need not follow declaration order: ManagedDefinesWereUpdated takes 15, after Errors
 * and Warnings at 13 and 14.
 */
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Spreadsheets
{
    [ProtoContract]
    [DataContract]
    public class SyncElementsLinkedToSpreadsheetsResponse : ResponseBase
    {

        [ProtoMember(1)]
        [DataMember]
        public Guid ProjectId { get; set; }

        [ProtoMember(15)]
        [DataMember]
        public bool ManagedDefinesWereUpdated { get; set; }

        /// <summary>
        /// True only when Errors passes IsNullOrEmpty and base.Success is also true. A populated
        /// Errors list makes it false even when the base reports success. It is recomputed on each
        /// read.
        /// </summary>
        [ProtoIgnore]
        public bool Success => Errors.IsNullOrEmpty() && base.Success;

        /// <summary>
        /// The negation of IsNullOrEmpty on Warnings. Warnings do not feed into Success.
        /// </summary>
        [ProtoIgnore]
        public bool HasWarnings => !Warnings.IsNullOrEmpty();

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

        [ProtoMember(12)]
        [DataMember]
        public List<ResourceCalculationSheetElement> ResourceCalculationSheetElements { get; set; } = new List<ResourceCalculationSheetElement>();

        /// <summary>
        /// Plain-string errors, separate from ResponseBase's ErrorMessages. Success reads this list
        /// through IsNullOrEmpty.
        /// </summary>
        [ProtoMember(13)]
        [DataMember]
        public List<string> Errors { get; set; } = new List<string>();

        [ProtoMember(14)]
        [DataMember]
        public List<string> Warnings { get; set; } = new List<string>();

        #region hide general error logic

        /// <summary>
        /// The same override pattern as GetSpreadGroupsResponse. Tags 1000 and 1001 keep the base
        /// message lists apart from payload tags 1 to 15.
        /// </summary>
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();

        #endregion

    }
}
