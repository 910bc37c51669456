/*
 * Returns the added MetricDto together with the error and info message lists that it overrides
 * from ResponseBase, in a form both DataContract and protobuf-net can serialize.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.WebServices.Metrics
{
	[DataContract, ProtoContract]
	public class AddMetricResponse: ResponseBase
	{
		public AddMetricResponse()
		{
		}

		public AddMetricResponse(MetricDto newMetric)
		{
			NewMetric = newMetric;
		}

		[DataMember, ProtoBuf.ProtoMember(1)]
		public MetricDto NewMetric { get; set; }

        /// <summary>
        /// Tags 1000 and 1001 stay clear of the payload's tag 1, so later payload members can take
        /// low tags without colliding.
        /// </summary>
        [DataMember, ProtoBuf.ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [DataMember, ProtoBuf.ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
