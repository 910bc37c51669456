/*
 * Holds in one reply the managed defines tied to the requested spreadsheets, split into eight
 * lists by the kind of object that owns each define, plus ResponseBase's error and info messages.
 * Each list starts empty on construction, so a freshly built response has an empty list, not null,
 * for a kind with no matches. Every one of the eight define types carries the spreadsheet id,
 * named cell and value. That lets a caller match entries back to the spreadsheets it asked about,
 * whatever the owner kind.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.ProjectAttachments.ManagedDefinesLinkedToSpreadsheetDtos
{
    /// <summary>
    /// The managed defines, by kind of owner, that take their values from the given spreadsheets.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class SpreadsheetLinkedManagedDefinesResponse : ResponseBase
    {
        /// <summary>
        /// Direct and overhead cost entries are the only kinds here with a LineNumber. The other
        /// six identify their owner by ids and names instead.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public List<DirectCostManagedDefineDto> DirectCostManagedDefines { get; set; } = new List<DirectCostManagedDefineDto>();

        [DataMember]
        [ProtoMember(2)]
        public List<OverheadCostManagedDefineDto> OverheadCostManagedDefines { get; set; } = new List<OverheadCostManagedDefineDto>();

        [DataMember]
        [ProtoMember(3)]
        public List<GroupResourceManagedDefineDto> GroupResourceManagedDefines { get; set; } = new List<GroupResourceManagedDefineDto>();

        [DataMember]
        [ProtoMember(4)]
        public List<QuotationComparisonManagedDefineDto> QuotationComparisonManagedDefines { get; set; } = new List<QuotationComparisonManagedDefineDto>();

        [DataMember]
        [ProtoMember(5)]
        public List<SubcontractorIndependentManagedDefineDto> SubcontractorIndependentManagedDefines { get; set; } = new List<SubcontractorIndependentManagedDefineDto>();

        [DataMember]
        [ProtoMember(6)]
        public List<SubcontractorItemManagedDefineDto> SubcontractorItemManagedDefines { get; set; } = new List<SubcontractorItemManagedDefineDto>();

        [DataMember]
        [ProtoMember(7)]
        public List<MatrixItemManagedDefineDto> MatrixItemManagedDefines { get; set; } = new List<MatrixItemManagedDefineDto>();

        [DataMember]
        [ProtoMember(8)]
        public List<ResourceCalculationSheetManagedDefineDto> ResourceCalculationSheetManagedDefines { get; set; } = new List<ResourceCalculationSheetManagedDefineDto>();

        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
