using Newtonsoft.Json;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.Query
{
    /// <summary>
    /// Response for ExportCostScheduleEstimateReportAsCsvRequest.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class ExportCostScheduleEstimateReportAsCsvResponse : ResponseBase
    {
        /// <summary>
        /// Translated report data.
        /// </summary>
        [DataMember]
        [ProtoMember(1000, OverwriteList = true)]
        public byte[] ReportData { get; set; } = Array.Empty<byte>();

        /// <summary>
        /// List of error messages
        /// </summary>
        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        /// <summary>
        /// List of informational messages
        /// </summary>
        [DataMember]
        [ProtoMember(1002)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
