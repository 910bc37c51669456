/*
 * Wraps a single MetricDto for an add-metric call so that both DataContract and protobuf-net can
 * serialize it; the parameterless constructor leaves NewMetric null.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.Metrics
{
	[DataContract, ProtoBuf.ProtoContract]
	public class AddMetricRequest : IRequest, IRequestResponse
	{
		public AddMetricRequest()
		{
		}

		public AddMetricRequest(MetricDto newMetric)
		{
			NewMetric = newMetric;
		}

		[DataMember, ProtoBuf.ProtoMember(1)]
		public MetricDto NewMetric { get; set; }
	}
}
