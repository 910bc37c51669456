/*
 * Returns the Ids of the reinserted metrics, together with the error and info message lists it
 * overrides from ResponseBase.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.WebServices.Metrics
{
	[DataContract, ProtoContract]
	public class ReinsertMetricsResponse : ResponseBase
	{
        public ReinsertMetricsResponse()
        {
        }

        /// <summary>
        /// System.Guid here is the same type as Guid on the property; a null argument replaces the
        /// empty default array.
        /// </summary>
        public ReinsertMetricsResponse(System.Guid[] reinsertedMetricIds)
        {
            ReinsertedMetricIds = reinsertedMetricIds;
        }

        [DataMember, ProtoBuf.ProtoMember(1)]
        public Guid[] ReinsertedMetricIds { get; set; } = Array.Empty<Guid>();

        [DataMember, ProtoBuf.ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [DataMember, ProtoBuf.ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
