/*
 * Describes a metric with a get-only Guid id, an editable name and description, a nullable
 * minimum, maximum and result, and a result type.
 */
using System;
using Calretec.ExpertEstimation.Enums.Metrics;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces
{
	public interface IMetricModel
	{
		Guid Id { get; }
		string Name { get; set; }
		string Description { get; set; }
		decimal? Minimum { get; set; }
		decimal? Maximum { get; set; }
		MetricResultType ResultType { get; set; }
		decimal? Result { get; set; }
	}
}
