/*
 * Describes an identifiable metric with name and description text, nullable decimal bounds, a
 * MetricResultType and a nullable decimal result.
 */
using Calretec.ExpertEstimation.Enums.Metrics;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels.Metrics
{
	public interface IMetricViewModel : IIdentifiable
	{
		string Name { get; }
		
		string Description { get; }

		decimal? Minimum { get; }

		decimal? Maximum { get; }

		MetricResultType ResultType { get; }
		
		decimal? Result { get; }
	}
}
