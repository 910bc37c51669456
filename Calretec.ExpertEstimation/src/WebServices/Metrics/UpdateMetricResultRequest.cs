/*
 * Sets the result of a single metric; Result is nullable, so the request can also be sent with no
 * value.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.Metrics
{
	[DataContract, ProtoBuf.ProtoContract]
	public class UpdateMetricResultRequest : IRequest, IRequestResponse
	{
		public UpdateMetricResultRequest()
		{
		}

		public UpdateMetricResultRequest(Guid metricId, decimal? result)
		{
			MetricId = metricId;
			Result = result;
		}

		[DataMember, ProtoBuf.ProtoMember(1)]
		public Guid MetricId { get; set; }

		/// <summary>
		/// A null Result is left out of the protobuf message and reads back as null.
		/// </summary>
		[DataMember, ProtoBuf.ProtoMember(2)]
		public decimal? Result { get; set; }
	}
}
