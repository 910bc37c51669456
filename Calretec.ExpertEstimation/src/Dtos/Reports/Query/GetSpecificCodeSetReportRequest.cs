using Newtonsoft.Json;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.Query
{
    /// <summary>
    /// Query to get a report based on a specific code set.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetSpecificCodeSetReportRequest : ReportRequestBase
    {
        /// <summary>
        /// Code set id
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid? CodeSetId { get; set; }
    }
}
