/*
 * Returns full MetricDto objects for the removed metrics, not just their Ids, along with the error
 * and info message lists it overrides from ResponseBase.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos;

namespace Calretec.ExpertEstimation.WebServices.Metrics
{
	/// <summary>
	/// Contains the metrics that were removed.
	/// </summary>
	[DataContract, ProtoContract]
	public class RemoveMetricsResponse : ResponseBase
	{
		/// <summary>
		/// Declaring this property above the constructors has no effect on serialization, because
		/// tag 1 alone fixes its place in the protobuf encoding.
		/// </summary>
		[DataMember, ProtoBuf.ProtoMember(1, OverwriteList = true)]
		public MetricDto[] RemovedMetrics { get; set; } = new MetricDto[0];

        public RemoveMetricsResponse()
        {
        }

        /// <summary>
        /// A null argument replaces the empty default array.
        /// </summary>
        public RemoveMetricsResponse(MetricDto[] removedMetrics)
        {
            RemovedMetrics = removedMetrics;
        }

        [DataMember, ProtoBuf.ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [DataMember, ProtoBuf.ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
