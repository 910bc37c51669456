/*
 * Carries the MetricDto array to reinsert, which is empty by default.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Metrics
{
	[DataContract, ProtoContract]
	public class ReinsertMetricsRequest : IRequest, IRequestResponse
	{
        public ReinsertMetricsRequest()
        {
        }

        /// <summary>
        /// A null argument replaces the empty default, so MetricsToReinsert can then be null; the
        /// array reference is kept as passed.
        /// </summary>
        public ReinsertMetricsRequest(MetricDto[] metricsToReinsert)
        {
            MetricsToReinsert = metricsToReinsert;
        }

        [DataMember]
		[ProtoMember(1, OverwriteList = true)]
        public MetricDto[] MetricsToReinsert { get; set; } = new MetricDto[0];
	}
}
