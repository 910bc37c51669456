/*
 * Wraps an array of metric result surrogates for protobuf serialization. Each direction maps the
 * array element by element and builds the new metric objects directly from name, result type and
 * value, without going through SavePointMetricResultSurrogate's operators. Null input returns
 * null.
 */
using ProtoBuf;
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
	[ProtoContract]
	public class SavePointMetricResultsSurrogate
	{
		public SavePointMetricResultsSurrogate()
		{
		}

		public SavePointMetricResultsSurrogate(SavePointMetricResultSurrogate[] results)
		{
			Results = results;
		}

		[ProtoMember(1)]
		public SavePointMetricResultSurrogate[] Results { get; set; } = Array.Empty<SavePointMetricResultSurrogate>();

		public static implicit operator SavePointMetricResultsSurrogate(SavePointMetricResults results)
		{
			if (results is null)
			{
				return null;
			}

			return
				new SavePointMetricResultsSurrogate(
					results.Results.Select(
							r =>
								new SavePointMetricResultSurrogate(
									r.MetricName,
									r.ResultType,
									r.Result))
						.ToArray()
				);
		}

		public static implicit operator SavePointMetricResults(SavePointMetricResultsSurrogate results)
		{
			if (results is null)
			{
				return null;
			}

			return new
				SavePointMetricResults(
					results.Results.Select(
						r =>
							new SavePointMetricResult(
								r.MetricName,
								r.ResultType,
								r.Result))
					.ToArray()
				);
		}
	}
}
