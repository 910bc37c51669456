/*
 * Report request that takes an optional comparison id and a list of quoter ids.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.Query
{
    [DataContract]
    [ProtoContract]
    public class GetQuotationComparisonQuoteDetailsReportRequest : ReportRequestBase
    {
        /// <summary>
        /// Nullable, so the comparison can be left unset.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid? SelectedComparisonId { get; set; }

        /// <summary>
        /// Starts as an empty list rather than null, so callers can add ids straight away; protobuf
        /// writes no entries for an empty list.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public List<Guid> SelectedQuoterIds { get; set; } = new List<Guid>();
    }
}
