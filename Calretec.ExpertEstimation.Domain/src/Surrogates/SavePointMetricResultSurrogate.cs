/*
 * Serializes one named metric result, with its MetricResultType and decimal value, and converts to
 * and from SavePointMetricResult by copying those three values. Null converts to null.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate;
using Calretec.ExpertEstimation.Enums.Metrics;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
	[ProtoContract]
	public class SavePointMetricResultSurrogate
	{
		public SavePointMetricResultSurrogate()
		{
		}

		public SavePointMetricResultSurrogate(string metricName, MetricResultType resultType, decimal result)
		{
			MetricName = metricName;
			ResultType = resultType;
			Result = result;
		}

		/// <summary>
		/// These properties have public setters, so they can be assigned after the parameterless
		/// constructor.
		/// </summary>
		[ProtoMember(1)]
		public string MetricName { get; set; }
		[ProtoMember(2)]
		public MetricResultType ResultType { get; set; }
		/// <summary>
		/// Result is a non-nullable decimal, so if the field is missing on read it comes back as 0.
		/// </summary>
		[ProtoMember(3)]
		public decimal Result { get; set; }

		public static implicit operator SavePointMetricResultSurrogate(SavePointMetricResult result)
		{
			if (result is null)
			{
				return null;
			}

			return
				new SavePointMetricResultSurrogate(
					result.MetricName,
					result.ResultType,
					result.Result
				);
		}

		public static implicit
			operator SavePointMetricResult(SavePointMetricResultSurrogate result)
		{
			if (result is null)
			{
				return null;
			}

			return
				new SavePointMetricResult(
					result.MetricName,
					result.ResultType,
					result.Result
				);
		}
	}
}
