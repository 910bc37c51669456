using Newtonsoft.Json;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.Query
{
    /// <summary>
    /// Query to get the user defined columns report.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetUserDefinedColumnsReportRequest : ReportRequestBase
    {
        /// <summary>
        /// Id of the user defined column to report on. It is nullable, so an unset value is omitted
        /// rather than sent as an empty Guid.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid? UserDefinedColumnId { get; set; }
    }
}
