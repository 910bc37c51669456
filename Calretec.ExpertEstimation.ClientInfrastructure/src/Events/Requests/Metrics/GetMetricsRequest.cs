/*
 * Unscoped request holding an IMetricModel array, null until assigned.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.Metrics;

public class GetMetricsRequest : ClientRequestBase
{
    public IMetricModel[] Metrics { get; set; }
}
