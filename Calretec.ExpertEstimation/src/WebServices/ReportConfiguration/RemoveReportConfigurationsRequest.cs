/*
 * Request listing the ids of the report configurations to remove.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.ReportConfiguration
{
    [ProtoContract]
    [DataContract]
    public class RemoveReportConfigurationsRequest : IRequest
    {
        /// <summary>
        /// The list starts empty, so a request with no ids decodes under protobuf-net as an empty
        /// list rather than null.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<Guid> ConfigurationIdsToRemove { get; set; } = new();
    }
}
