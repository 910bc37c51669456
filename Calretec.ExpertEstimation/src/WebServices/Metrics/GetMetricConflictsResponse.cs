/*
 * Returns an array of MetricsConflictDto plus the shared error and info message lists; every
 * collection starts empty, so a new response with nothing added reports no conflicts and no
 * messages.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Metrics;
using Calretec.ExpertEstimation.WebServices.Metrics;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.Metrics
{
    [DataContract, ProtoBuf.ProtoContract]
    public class GetMetricConflictsResponse : ResponseBase
    {
        [DataMember, ProtoBuf.ProtoMember(1, OverwriteList = true)]
        public MetricsConflictDto[] Conflicts { get; set; } = new MetricsConflictDto[0];

        /// <summary>
        /// Overriding the ResponseBase lists here lets this class attach its own DataMember and
        /// protobuf tags to them.
        /// </summary>
        [DataMember, ProtoBuf.ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [DataMember, ProtoBuf.ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
