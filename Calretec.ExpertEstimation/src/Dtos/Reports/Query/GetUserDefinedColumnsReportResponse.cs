/*
 * Response for the user defined columns report, pairing the report DTO at tag 1 with the
 * ResponseBase error and info message lists overridden at tags 1000 and 1001.
 */
using Calretec.ExpertEstimation.Dtos.Reports.UserColumns;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.Query
{
    [ProtoContract]
    [DataContract]
    public class GetUserDefinedColumnsReportResponse : ResponseBase
    {
        [ProtoMember(1)]
        [DataMember]
        public UserDefinedColumnsReportDto ReportDto { get; set; }

        /// <summary>
        /// Empty lists by default, so callers can read them without a null check.
        /// </summary>
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
