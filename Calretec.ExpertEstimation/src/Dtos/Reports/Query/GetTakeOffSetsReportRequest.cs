using Newtonsoft.Json;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.Query
{
    /// <summary>
    /// Query to generate a report with the requested take off sets.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetTakeOffSetsReportRequest : ReportRequestBase
    {
        /// <summary>
        /// Take off set ids.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public List<Guid> TakeOffSetIds { get; set; } = new List<Guid>();
    }
}
