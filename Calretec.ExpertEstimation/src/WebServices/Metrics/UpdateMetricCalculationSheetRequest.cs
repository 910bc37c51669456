/*
 * Pairs one metric Id with the MetricCalculationSheetDto to store for it; unlike the batch update
 * requests, it targets a single metric.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.Metrics
{
	[DataContract, ProtoBuf.ProtoContract]
	public class UpdateMetricCalculationSheetRequest : IRequest, IRequestResponse
	{
		public UpdateMetricCalculationSheetRequest()
		{
		}

		public UpdateMetricCalculationSheetRequest(Guid metricId, MetricCalculationSheetDto metricCalculationSheet)
		{
			MetricId = metricId;
			MetricCalculationSheet = metricCalculationSheet;
		}

		/// <summary>
		/// MetricId stays Guid.Empty when the parameterless constructor is used and no value is
		/// set.
		/// </summary>
		[DataMember, ProtoBuf.ProtoMember(1)]
		public Guid MetricId { get; set; }

		[DataMember, ProtoBuf.ProtoMember(2)]
		public MetricCalculationSheetDto MetricCalculationSheet { get; set; }
	}
}
