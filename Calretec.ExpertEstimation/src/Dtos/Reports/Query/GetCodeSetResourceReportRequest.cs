using Newtonsoft.Json;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.Query
{
    /// <summary>
    /// Query to get a report based on a specific code set and the resources used by the items within that code set.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetCodeSetResourceReportRequest : ReportRequestBase
    {
        /// <summary>
        /// Code set id
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid? CodeSetId { get; set; }
    }
}
