/*
 * Response envelope for the spread allocations report: a base type holding the report DTO and
 * message lists, and two subtypes that protobuf-net writes as included types. Neither subtype adds
 * members beyond re-declaring the message lists.
 */
using Calretec.ExpertEstimation.Dtos.Reports.Spread.SpreadAllocations;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.Query
{
    [ProtoContract]
    [DataContract]
    [ProtoInclude(10001, typeof(GetDirectFocusSpreadAllocationsReportResponse))]
    [ProtoInclude(10002, typeof(GetAllocatedItemFocusSpreadAllocationsReportResponse))]
    public class GetSpreadAllocationReportResponse : ResponseBase
    {
        [ProtoMember(1)]
        [DataMember]
        public SpreadAllocationsReportDto ReportDto { get; set; }

        /// <summary>
        /// OverwriteList makes deserialization replace the initialized empty list rather than
        /// append to it.
        /// </summary>
        [ProtoMember(1000, OverwriteList = true)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001, OverwriteList = true)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }

    [ProtoContract]
    [DataContract]
    public class GetDirectFocusSpreadAllocationsReportResponse : GetSpreadAllocationReportResponse
    {
        /// <summary>
        /// As overrides of auto-properties, reads and writes through either type reach this class's
        /// own backing field and initializer.
        /// </summary>
        [ProtoMember(1000, OverwriteList = true)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001, OverwriteList = true)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }

    [ProtoContract]
    [DataContract]
    public class GetAllocatedItemFocusSpreadAllocationsReportResponse : GetSpreadAllocationReportResponse
    {
        [ProtoMember(1000, OverwriteList = true)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001, OverwriteList = true)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
